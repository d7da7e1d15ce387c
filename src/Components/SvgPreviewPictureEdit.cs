/*
 * Provides a picture editor whose SVG images are painted with IconPalettes.Default. The editor
 * creates its own repository item and attaches itself as that item's owner, and the item creates
 * the view info that supplies the palette.
 */
using DevExpress.Utils.Design;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using SvgIconBuilder.Utils;

namespace SvgIconBuilder.Components {
    public class SvgPreviewPictureEdit : PictureEdit {
   
        protected override void CreateRepositoryItem() {
            RepositoryItemSvgPreviewPictureEdit p = new RepositoryItemSvgPreviewPictureEdit();
            p.SetOwnerEdit(this);
            fProperties = p;
        }
    }

    public class RepositoryItemSvgPreviewPictureEdit : RepositoryItemPictureEdit {
        
        public override BaseEditViewInfo CreateViewInfo() { return new SvgPreviewPictureEditViewInfo(this); }

        internal void SetOwnerEdit(BaseEdit edit) {
            // Exposes the protected base SetOwnerEdit to the editor above.
            base.SetOwnerEdit(edit);
        }
    }


    public class SvgPreviewPictureEditViewInfo : PictureEditViewInfo {
        public SvgPreviewPictureEditViewInfo(RepositoryItem item) : base(item) {  }

        protected override ISvgPaletteProvider GetSvgPalette() {
            return IconPalettes.Default;
        }
    }

}
