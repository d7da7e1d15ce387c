/*
 * Extends the DevExpress gallery control so items can be checked from code without raising the
 * item-checked event, and so item SVG images are painted with IconPalettes.Default. Each class
 * overrides one factory method: the control creates the gallery, the gallery creates its view
 * info, that view info creates group view infos, and those create item view infos.
 * SvgIconGalleryControl plugs its own gallery into this chain and asks it to fill the icon group
 * once the control's handle exists.
 */
using DevExpress.Utils.Design;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Ribbon.Gallery;
using DevExpress.XtraBars.Ribbon.ViewInfo;
using System;
using System.ComponentModel;

namespace SvgIconBuilder.Components {
    public class GalleryControlEx : GalleryControl {
        public GalleryControlEx() : base() {

        }

        protected override GalleryControlGallery CreateGallery() {
            return new GalleryControlGalleryEx(this);
        }
    }

    public class GalleryControlGalleryEx : GalleryControlGallery {
        /// <summary>
        /// Nesting depth of SetItemCheckInternal calls; OnCheckedChanged raises the item-checked
        /// event only while this is zero.
        /// </summary>
        int inSetItemCheckInternal = 0;
        public GalleryControlGalleryEx() : base() {
        }
        public GalleryControlGalleryEx(GalleryControlEx galleryControl) : base(galleryControl) { }
        protected override BaseGalleryViewInfo CreateViewInfo() { return new GalleryControlGalleryExViewInfo(this); }
        /// <summary>
        /// Raises the counter around the base SetItemCheck, so any OnCheckedChanged it triggers
        /// updates and repaints the item without raising the event.
        /// </summary>
        public void SetItemCheckInternal(GalleryItem item, bool newValue) {
            inSetItemCheckInternal++;
            this.SetItemCheck(item, newValue, false, true);
            inSetItemCheckInternal--;
        }
        protected override void OnCheckedChanged(GalleryItem item, bool forceSetItemCheck) {
            this.SetItemCheck(item, item.Checked, false, forceSetItemCheck);
            if(inSetItemCheckInternal == 0)
                RaiseItemCheckedChangedEvent(item);
            // The item is repainted whether or not the event was raised.
            Invalidate(item);
        }
    }

    public class GalleryControlGalleryExViewInfo : GalleryControlGalleryViewInfo {
        public GalleryControlGalleryExViewInfo(GalleryControlGalleryEx galleryControlGallery) : base(galleryControlGallery) { }
        protected override GalleryItemGroupViewInfo CreateGroupInfo(BaseGalleryViewInfo galleryInfo, GalleryItemGroup group) { return new ExGalleryItemGroupViewInfo(galleryInfo, group); }
    }

    public class ExGalleryItemGroupViewInfo : GalleryItemGroupViewInfo {
        public ExGalleryItemGroupViewInfo(BaseGalleryViewInfo viewInfo, GalleryItemGroup group) : base(viewInfo, group) {}

        protected override GalleryItemViewInfo CreateItemViewInfo(GalleryItemGroupViewInfo groupInfo, GalleryItem item) {
            return new ExGalleryItemViewInfo(groupInfo, item);
        }
    }

    public class ExGalleryItemViewInfo : GalleryItemViewInfo {
        public ExGalleryItemViewInfo(GalleryItemGroupViewInfo itemGroupViewInfo, GalleryItem item) : base(itemGroupViewInfo, item) { }

        /// <summary>
        /// Every SVG image drawn through this item view info uses this palette.
        /// </summary>
        protected override ISvgPaletteProvider GetSvgPalette() {
            return Utils.IconPalettes.Default;
        }
    }


    public class SvgIconGalleryControl : GalleryControlEx {

        protected override GalleryControlGallery CreateGallery() {
            return new SvgIconGalleryControlGallery(this);
        }

        internal new GalleryControlClient Client {
            get { return base.Client; }
        }

        [DevExpress.XtraEditors.DXCategory("Behavior")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new SvgIconGalleryControlGallery Gallery {
            get {
                return base.Gallery as SvgIconGalleryControlGallery;
            }
        }
        protected override void OnHandleCreated(EventArgs e) {
            base.OnHandleCreated(e);
            System.Windows.Forms.Form frm = this.FindForm();
            // Skipped when the control is not on a form, or when the form has a Site, as it does
            // when a designer hosts it.
            if(frm == null || frm.Site != null) return;
            Gallery.InitializeIconGroup();
        }
    }
}
