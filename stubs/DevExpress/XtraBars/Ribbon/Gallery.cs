// Stand-in for the DevExpress ribbon galleries, written from this program's calls only; not the vendor's code.
using System;
using System.Drawing;
using DevExpress.Utils;

namespace DevExpress.XtraBars.Ribbon {
    public class GalleryItemImageOptions : ImageOptions {
        internal GalleryItem Owner { get; set; }
        /// <summary>A new image repaints the item in its gallery.</summary>
        public new DevExpress.Utils.Svg.SvgImage SvgImage {
            get { return base.SvgImage; }
            set {
                if(base.SvgImage == value)
                    return;
                base.SvgImage = value;
                Owner?.OnImageChanged();
            }
        }
        public new Image Image {
            get { return base.Image; }
            set {
                if(base.Image == value)
                    return;
                base.Image = value;
                Owner?.OnImageChanged();
            }
        }
    }

    /// <summary>
    /// A gallery cell: an image (raster or SVG) with caption, description, hint and tag, that can
    /// be checked and hidden. It belongs to the group whose Items hold it.
    /// </summary>
    public class GalleryItem {
        bool checkedCore;
        bool visible = true;

        public GalleryItem() {
            ImageOptions = new GalleryItemImageOptions { Owner = this };
        }
        public GalleryItem(GalleryItem source) : this() {
            Assign(source);
        }
        public GalleryItem(Image image, string caption, string description) : this() {
            ImageOptions.Image = image;
            Caption = caption;
            Description = description;
        }
        public GalleryItem(Image image, Image hoverImage, string caption, string description, int imageIndex, int hoverImageIndex, object tag, string hint)
            : this(image, caption, description) {
            HoverImage = hoverImage;
            ImageIndex = imageIndex;
            HoverImageIndex = hoverImageIndex;
            Tag = tag;
            Hint = hint;
        }
        public GalleryItem(Image image, Image hoverImage, string caption, string description, int imageIndex, int hoverImageIndex, object tag, string hint, bool itemChecked)
            : this(image, hoverImage, caption, description, imageIndex, hoverImageIndex, tag, hint) {
            checkedCore = itemChecked;
        }
        public GalleryItem(Image image, Image hoverImage, string caption, string description, int imageIndex, int hoverImageIndex, object tag, string hint, bool visible, bool itemChecked)
            : this(image, hoverImage, caption, description, imageIndex, hoverImageIndex, tag, hint, itemChecked) {
            this.visible = visible;
        }

        public GalleryItemImageOptions ImageOptions { get; private set; }
        public string Caption { get; set; }
        internal string Description { get; set; }
        public string Hint { get; set; }
        public object Tag { get; set; }
        internal Image HoverImage { get; set; }
        internal int ImageIndex { get; set; }
        internal int HoverImageIndex { get; set; }
        internal GalleryItemGroup Group { get; set; }

        /// <summary>The gallery of the group that holds the item; null outside a gallery.</summary>
        public BaseGallery Gallery { get { return Group != null ? Group.Gallery : null; } }

        public bool Visible {
            get { return visible; }
            set {
                if(visible == value)
                    return;
                visible = value;
                OnPropertiesChanged(nameof(Visible), true);
            }
        }
        /// <summary>Setting a new value lets the gallery apply its check mode and raise ItemCheckedChanged.</summary>
        public bool Checked {
            get { return checkedCore; }
            set {
                if(!SetCheckedCore(value))
                    return;
                Gallery?.OnItemCheckedChanged(this);
            }
        }
        // Sets the check without notifying the gallery; true when it changed.
        internal bool SetCheckedCore(bool value) {
            if(checkedCore == value)
                return false;
            checkedCore = value;
            OnPropertiesChanged(nameof(Checked), false);
            return true;
        }

        /// <summary>Makes an empty item of the same type; copies are made through it.</summary>
        protected virtual GalleryItem CreateItem() {
            return new GalleryItem();
        }
        internal GalleryItem Clone() {
            GalleryItem item = CreateItem();
            item.Assign(this);
            return item;
        }
        void Assign(GalleryItem source) {
            if(source == null)
                return;
            ImageOptions.Image = source.ImageOptions.Image;
            ImageOptions.SvgImage = source.ImageOptions.SvgImage;
            ImageOptions.SvgImageSize = source.ImageOptions.SvgImageSize;
            Caption = source.Caption;
            Description = source.Description;
            Hint = source.Hint;
            Tag = source.Tag;
            HoverImage = source.HoverImage;
            ImageIndex = source.ImageIndex;
            HoverImageIndex = source.HoverImageIndex;
            visible = source.visible;
            checkedCore = source.checkedCore;
        }
        internal void OnImageChanged() {
            OnPropertiesChanged(nameof(ImageOptions), false);
        }
        protected void OnPropertiesChanged(string propName) {
            OnPropertiesChanged(propName, true);
        }
        /// <summary>A property changed; updateLayout asks the gallery to lay its items out again.</summary>
        protected virtual void OnPropertiesChanged(string propName, bool updateLayout) {
            if(updateLayout)
                Group?.Items.OnItemChanged();
            Gallery?.OnItemChanged(this, updateLayout);
        }
    }
}
