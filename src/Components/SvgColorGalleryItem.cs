/*
 * Gallery item types for the color gallery: a plain swatch item, and a custom-color item that
 * remembers a color and takes its image from the owning SvgColorGallery's cell cache. Both
 * override CreateItem so that items created through it keep the subclass type. The custom item
 * marks its image stale whenever its color changes and redraws only while attached to an
 * SvgColorGallery, so a color set before attachment is drawn by a later UpdateColorImage call.
 * Unchecking the custom item resets its color to Color.Empty, which shows the bare custom cell.
 */
using System.Drawing;
using DevExpress.Skins;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Ribbon.Gallery;
using SvgIconBuilder.Utils;

namespace SvgIconBuilder.Components {
    public class SvgColorGalleryItem : DevExpress.XtraBars.Ribbon.GalleryItem {
        public SvgColorGalleryItem() { }
        public SvgColorGalleryItem(GalleryItem source) : base(source) { }
        public SvgColorGalleryItem(Image image, string caption, string description) : base(image, caption, description) { }
        public SvgColorGalleryItem(Image image, Image hoverImage, string caption, string description, int imageIndex, int hoverImageIndex, object tag, string hint)
            : base(image, hoverImage, caption, description, imageIndex, hoverImageIndex, tag, hint) { }
        public SvgColorGalleryItem(Image image, Image hoverImage, string caption, string description, int imageIndex, int hoverImageIndex, object tag, string hint, bool itemChecked)
            : base(image, hoverImage, caption, description, imageIndex, hoverImageIndex, tag, hint, itemChecked) { }
        public SvgColorGalleryItem(Image image, Image hoverImage, string caption, string description, int imageIndex, int hoverImageIndex, object tag, string hint, bool visible, bool itemChecked)
            : base(image, hoverImage, caption, description, imageIndex, hoverImageIndex, tag, hint, visible, itemChecked) { }
        protected override GalleryItem CreateItem() {
            return new SvgColorGalleryItem();
        }
    }
    public class SvgCustomColorGalleryItem : SvgColorGalleryItem {
        Color colorCore;
        /// <summary>
        /// True from a color change until an image has been fetched from the cache.
        /// </summary>
        bool needUpdateImage;
        public SvgCustomColorGalleryItem() { }
        public SvgCustomColorGalleryItem(GalleryItem source) : base(source) { }
        public SvgCustomColorGalleryItem(Image image, string caption, string description) : base(image, caption, description) { }
        public SvgCustomColorGalleryItem(Image image, Image hoverImage, string caption, string description, int imageIndex, int hoverImageIndex, object tag, string hint)
            : base(image, hoverImage, caption, description, imageIndex, hoverImageIndex, tag, hint) { }
        public SvgCustomColorGalleryItem(Image image, Image hoverImage, string caption, string description, int imageIndex, int hoverImageIndex, object tag, string hint, bool itemChecked)
            : base(image, hoverImage, caption, description, imageIndex, hoverImageIndex, tag, hint, itemChecked) { }
        public SvgCustomColorGalleryItem(Image image, Image hoverImage, string caption, string description, int imageIndex, int hoverImageIndex, object tag, string hint, bool visible, bool itemChecked)
            : base(image, hoverImage, caption, description, imageIndex, hoverImageIndex, tag, hint, visible, itemChecked) { }
        protected override GalleryItem CreateItem() {
            return new SvgCustomColorGalleryItem();
        }
        public Color Color {
            get { return colorCore; }
            set {
                // Setting the same color does nothing, so no image is fetched.
                if(colorCore == value)
                    return;
                SetColorCore(value);
                UpdateColorImage();
            }
        }
        /// <summary>
        /// Null when the item is not in a gallery or the gallery is not an SvgColorGallery.
        /// </summary>
        public SvgColorGallery Gallery { get { return base.Gallery as SvgColorGallery; } }
        /// <summary>
        /// Stores the color without redrawing; UpdateColorImage must follow for it to show.
        /// </summary>
        internal void SetColorCore(Color color) {
            this.colorCore = color;
            this.needUpdateImage = true;
        }
        internal void UpdateColorImage() {
            // Without a gallery the flag stays set, so a later call still applies the new color.
            if(Gallery == null || !needUpdateImage)
                return;
            // The cache returns the same Image instance for the same color and keeps ownership of
            // it.
            this.ImageOptions.Image = Gallery.CellImageCache.GetCustomColorImage(Color);
            this.needUpdateImage = false;
        }
        protected override void OnPropertiesChanged(string propName, bool updateLayout) {
            base.OnPropertiesChanged(propName, updateLayout);
            if(propName == nameof(Checked)) {
                // An unchecked custom item goes back to Color.Empty, whose swatch has no fill and
                // shows only the custom cell SVG.
                if(!this.Checked)
                    this.Color = Color.Empty;
            }
        }
    }
}
