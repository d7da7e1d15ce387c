/*
 * Layout label item whose SVG image is colored with a palette picked by its Tag string.
 * CreateViewInfo installs a view info whose label appearance overrides how the image is resolved:
 * it asks the owning item for a palette through GetSvgPalette and renders the SVG with it, and
 * when no palette comes back it renders with the current skin instead.
 */
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraLayout.ViewInfo;
using DevExpress.Utils.Design;
using SvgIconBuilder.Utils;

namespace SvgIconBuilder.Components {
    public class PreviewItem : SimpleLabelItem {
        internal ISvgPaletteProvider GetSvgPalette() {
            // Only a string Tag serves as a palette key; any other Tag, including null, gives no
            // palette.
            if(!(base.Tag is string)) return null;
            return IconPalettes.Get(base.Tag as string);
        }
        sealed class PreviewItemViewInfo : EmptySpaceItemViewInfo {
            public PreviewItemViewInfo(PreviewItem owner)
                : base(owner) {
            }

            protected override LabelControlAppearanceObject CreateLabelAppearance() {
                return new PreviewItemAppearanceObject((PreviewItem)Owner);
            }
            sealed class PreviewItemAppearanceObject : LayoutControlItemViewInfo.LayoutControlItemLabelAppearanceObject {
                PreviewItem labelItem;
                public PreviewItemAppearanceObject(PreviewItem owner)
                    : base(owner) {
                    this.labelItem = owner;
                }
                protected override Image GetImageOptionsImage(DevExpress.Utils.Drawing.ObjectState state, Image image, object images, int index) {
                    ImageOptions imageOptions = GetImageOptions();
                    // With no image options, or an image equal to the options' own Image, the
                    // passed image is returned unchanged and no SVG is rendered.
                    if(imageOptions == null || image != null && imageOptions.Image == image) return image;
                    ISvgPaletteProvider provider = labelItem?.GetSvgPalette();
                    return provider == null
                        ? imageOptions.GetSvgOrImageUriImage(GetImageOptionsSkin(), state, images, index)
                        : imageOptions.GetSvgOrImageUriImage(provider, images, index);
                }
            }
        }
        protected override BaseLayoutItemViewInfo CreateViewInfo() {
            return new PreviewItemViewInfo(this);
        }
    }
}
