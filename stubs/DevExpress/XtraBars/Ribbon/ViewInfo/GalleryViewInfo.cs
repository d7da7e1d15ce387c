// Stand-in for DevExpress.XtraBars.Ribbon.ViewInfo, written from this program's calls only; not the vendor's code.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Design;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Svg;

namespace DevExpress.XtraBars.Ribbon.ViewInfo {
    /// <summary>What is under a point of a gallery.</summary>
    public class RibbonHitInfo {
        /// <summary>
        /// This stub keeps only the item under the point, while the DevExpress hit info also gives
        /// the kind of hit, the gallery and the group.
        /// </summary>
        public GalleryItem GalleryItem { get; internal set; }
    }

    /// <summary>
    /// The layout of a gallery: groups top to bottom, each with its caption control and its shown
    /// items (Visible and passing the group's filter) in wrapped rows. Bounds are in content
    /// coordinates; TranslateRect moves them to the scrolled client area. Rendered item images are
    /// kept across layouts while the item's image and size stay the same.
    /// </summary>
    public class BaseGalleryViewInfo {
        const int ItemPadding = 3;
        readonly List<GalleryItemGroupViewInfo> groups = new List<GalleryItemGroupViewInfo>();
        readonly RibbonHitInfo hitInfo = new RibbonHitInfo();
        readonly Dictionary<GalleryItem, RenderedImage> renderedImages = new Dictionary<GalleryItem, RenderedImage>();

        public BaseGalleryViewInfo(BaseGallery gallery) {
            Gallery = gallery;
        }

        public BaseGallery Gallery { get; private set; }
        protected RibbonHitInfo HitInfo { get { return hitInfo; } }
        internal RibbonHitInfo HitInfoCore { get { return hitInfo; } }
        internal bool IsReady { get; set; }
        internal int LayoutWidth { get; private set; }
        internal int ContentHeight { get; private set; }
        internal Point ScrollOffset { get; set; }
        internal IEnumerable<GalleryItemGroupViewInfo> Groups { get { return groups; } }

        protected virtual GalleryItemGroupViewInfo CreateGroupInfo(BaseGalleryViewInfo galleryInfo, GalleryItemGroup group) {
            return new GalleryItemGroupViewInfo(galleryInfo, group);
        }
        /// <summary>A content rectangle in the coordinates of the scrolled client area.</summary>
        protected Rectangle TranslateRect(Rectangle rect) {
            rect.Offset(ScrollOffset);
            return rect;
        }

        internal void CalcViewInfo(int width) {
            groups.Clear();
            int y = 0;
            Size maxImageSize = Gallery.UseMaxImageSize ? GetMaxImageSize() : Size.Empty;
            foreach(GalleryItemGroup group in Gallery.Groups) {
                GalleryItemGroupViewInfo groupInfo = CreateGroupInfo(this, group);
                if(Gallery.ShowGroupCaption && group.CaptionControl != null) {
                    int captionWidth = group.CaptionAlignment == GalleryItemGroupCaptionAlignment.Stretch ? width : Math.Min(width, group.CaptionControlSize.Width);
                    groupInfo.CaptionBounds = new Rectangle(0, y, captionWidth, group.CaptionControlSize.Height);
                    y += group.CaptionControlSize.Height;
                }
                y = LayoutItems(groupInfo, y, width, maxImageSize);
                groups.Add(groupInfo);
            }
            DropUnusedImages();
            LayoutWidth = width;
            ContentHeight = y;
            IsReady = true;
        }
        int LayoutItems(GalleryItemGroupViewInfo groupInfo, int top, int width, Size maxImageSize) {
            var row = new List<GalleryItemViewInfo>();
            int x = 0, y = top, rowHeight = 0;
            foreach(GalleryItem item in groupInfo.Group.Items.GetVisibleItems()) {
                GalleryItemViewInfo itemInfo = groupInfo.CreateItemInfo(item);
                Size imageSize = maxImageSize.IsEmpty ? GetItemImageSize(item) : maxImageSize;
                Size cell = imageSize + new Size(ItemPadding * 2, ItemPadding * 2);
                if(x > 0 && x + cell.Width > width) {
                    AlignRow(row, x, width);
                    row.Clear();
                    x = 0;
                    y += rowHeight;
                    rowHeight = 0;
                }
                itemInfo.Bounds = new Rectangle(x, y, cell.Width, cell.Height);
                itemInfo.ImageSize = imageSize;
                row.Add(itemInfo);
                groupInfo.Items.Add(itemInfo);
                x += cell.Width;
                rowHeight = Math.Max(rowHeight, cell.Height);
            }
            AlignRow(row, x, width);
            return y + rowHeight;
        }
        void AlignRow(List<GalleryItemViewInfo> row, int rowWidth, int width) {
            if(Gallery.ContentHorzAlignment != HorzAlignment.Center || rowWidth >= width)
                return;
            int shift = (width - rowWidth) / 2;
            foreach(GalleryItemViewInfo itemInfo in row) {
                Rectangle r = itemInfo.Bounds;
                r.Offset(shift, 0);
                itemInfo.Bounds = r;
            }
        }
        /// <summary>The largest image size of the shown items, for a gallery that gives every item that size.</summary>
        Size GetMaxImageSize() {
            Size max = Size.Empty;
            foreach(GalleryItem item in Gallery.Groups.SelectMany(g => g.Items.GetVisibleItems())) {
                Size size = GetItemImageSize(item);
                max = new Size(Math.Max(max.Width, size.Width), Math.Max(max.Height, size.Height));
            }
            return max;
        }
        Size GetItemImageSize(GalleryItem item) {
            Size size = Gallery.ImageSize;
            if(!Gallery.FixedImageSize) {
                if(item.ImageOptions.SvgImage != null && !item.ImageOptions.SvgImageSize.IsEmpty)
                    size = item.ImageOptions.SvgImageSize;
                else if(item.ImageOptions.Image != null)
                    size = item.ImageOptions.Image.Size;
            }
            if(Gallery.ScaleImages == DefaultBoolean.True) {
                float factor = DevExpress.Skins.DpiProvider.Default.DpiScaleFactor;
                size = new Size((int)(size.Width * factor + 0.5f), (int)(size.Height * factor + 0.5f));
            }
            return size;
        }
        internal void PlaceCaptionControls(Control client) {
            foreach(GalleryItemGroupViewInfo groupInfo in groups) {
                Control caption = groupInfo.Group.CaptionControl;
                if(caption == null)
                    continue;
                if(caption.Parent != client)
                    client.Controls.Add(caption);
                caption.Visible = !groupInfo.CaptionBounds.IsEmpty;
                caption.Bounds = TranslateRect(groupInfo.CaptionBounds);
            }
        }
        /// <summary>Updates the hit info for a client point; true when the hot item changed.</summary>
        internal bool UpdateHitInfo(Point clientPoint) {
            GalleryItem old = hitInfo.GalleryItem;
            hitInfo.GalleryItem = groups.SelectMany(g => g.Items).Where(i => TranslateRect(i.Bounds).Contains(clientPoint)).Select(i => i.Item).FirstOrDefault();
            return old != hitInfo.GalleryItem;
        }
        /// <summary>The client bounds of a shown item; empty when it is not shown.</summary>
        internal Rectangle GetItemBounds(GalleryItem item) {
            GalleryItemViewInfo info = groups.SelectMany(g => g.Items).FirstOrDefault(i => i.Item == item);
            return info == null ? Rectangle.Empty : TranslateRect(info.Bounds);
        }
        internal void Draw(GraphicsCache cache, Rectangle clip) {
            foreach(GalleryItemViewInfo itemInfo in groups.SelectMany(g => g.Items)) {
                if(TranslateRect(itemInfo.Bounds).IntersectsWith(clip))
                    DrawItem(cache.Graphics, itemInfo);
            }
        }
        /// <summary>
        /// A cell: an optional background, the checked item filled and the hot item framed in the
        /// highlight colour, the image centred (or stretched over the cell's image area).
        /// </summary>
        void DrawItem(Graphics g, GalleryItemViewInfo itemInfo) {
            // This stub draws cells with system colours, while DevExpress paints gallery items
            // with the current skin.
            Rectangle bounds = TranslateRect(itemInfo.Bounds);
            bool hot = itemInfo.Item == hitInfo.GalleryItem;
            if(Gallery.DrawImageBackground)
                g.FillRectangle(SystemBrushes.ControlLight, bounds);
            if(itemInfo.Item.Checked || hot) {
                using(var brush = new SolidBrush(Color.FromArgb(itemInfo.Item.Checked ? 110 : 45, SystemColors.Highlight)))
                    g.FillRectangle(brush, bounds);
            }
            if(hot || itemInfo.Item.Checked) {
                using(var pen = new Pen(itemInfo.Item.Checked ? SystemColors.Highlight : Color.FromArgb(160, SystemColors.Highlight)))
                    g.DrawRectangle(pen, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
            }
            Image image = GetItemImage(itemInfo);
            if(image == null)
                return;
            Rectangle imageBounds = Rectangle.Inflate(bounds, -ItemPadding, -ItemPadding);
            if(Gallery.ItemImageLayout != ImageLayoutMode.Stretch)
                imageBounds = PlacementHelper.Arrange(new Size(Math.Min(image.Width, imageBounds.Width), Math.Min(image.Height, imageBounds.Height)), imageBounds, ContentAlignment.MiddleCenter);
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;
            g.DrawImage(image, imageBounds);
        }
        /// <summary>
        /// The item's image: a raster image as it is, an SVG image rendered at the cell's image size
        /// in the item's palette. A rendering is reused while the item's image and size stay the same.
        /// </summary>
        Image GetItemImage(GalleryItemViewInfo itemInfo) {
            GalleryItem item = itemInfo.Item;
            SvgImage svgImage = item.ImageOptions.SvgImage;
            if(svgImage == null)
                return item.ImageOptions.GetSvgOrImageUriImage((ISvgPaletteProvider)null, null, -1);
            Size size = itemInfo.ImageSize;
            if(size.Width <= 0 || size.Height <= 0)
                size = new Size(16, 16);
            ISvgPaletteProvider palette = itemInfo.SvgPalette;
            RenderedImage rendered;
            if(renderedImages.TryGetValue(item, out rendered)) {
                if(rendered.Source == svgImage && rendered.Size == size && rendered.Palette == palette)
                    return rendered.Image;
                rendered.Image.Dispose();
                renderedImages.Remove(item);
            }
            rendered = new RenderedImage { Source = svgImage, Size = size, Palette = palette, Image = svgImage.Render(size, palette) };
            renderedImages.Add(item, rendered);
            return rendered.Image;
        }
        void DropUnusedImages() {
            var shown = new HashSet<GalleryItem>(groups.SelectMany(g => g.Items).Select(i => i.Item));
            foreach(GalleryItem item in renderedImages.Keys.Where(i => !shown.Contains(i) && i.Gallery != Gallery).ToList()) {
                renderedImages[item].Image.Dispose();
                renderedImages.Remove(item);
            }
        }
        internal void ClearImages() {
            foreach(RenderedImage rendered in renderedImages.Values)
                rendered.Image.Dispose();
            renderedImages.Clear();
        }

        sealed class RenderedImage {
            public SvgImage Source;
            public Size Size;
            public ISvgPaletteProvider Palette;
            public Image Image;
        }
    }

    public class GalleryControlGalleryViewInfo : BaseGalleryViewInfo {
        public GalleryControlGalleryViewInfo(GalleryControlGallery gallery) : base(gallery) {
        }
    }

    /// <summary>The layout of one group: its caption bounds and its shown items.</summary>
    public class GalleryItemGroupViewInfo {
        public GalleryItemGroupViewInfo(BaseGalleryViewInfo viewInfo, GalleryItemGroup group) {
            GalleryInfo = viewInfo;
            Group = group;
            Items = new List<GalleryItemViewInfo>();
        }
        public BaseGalleryViewInfo GalleryInfo { get; private set; }
        public BaseGallery Gallery { get { return GalleryInfo.Gallery; } }
        internal GalleryItemGroup Group { get; private set; }
        internal Rectangle CaptionBounds { get; set; }
        internal List<GalleryItemViewInfo> Items { get; private set; }

        protected virtual GalleryItemViewInfo CreateItemViewInfo(GalleryItemGroupViewInfo groupInfo, GalleryItem item) {
            return new GalleryItemViewInfo(groupInfo, item);
        }
        internal GalleryItemViewInfo CreateItemInfo(GalleryItem item) {
            return CreateItemViewInfo(this, item);
        }
    }

    /// <summary>The layout of one item; its SVG image is drawn with the palette GetSvgPalette gives.</summary>
    public class GalleryItemViewInfo {
        public GalleryItemViewInfo(GalleryItemGroupViewInfo itemGroupViewInfo, GalleryItem item) {
            GroupInfo = itemGroupViewInfo;
            Item = item;
        }
        internal GalleryItemGroupViewInfo GroupInfo { get; private set; }
        internal GalleryItem Item { get; private set; }
        internal Rectangle Bounds { get; set; }
        internal Size ImageSize { get; set; }

        /// <summary>The palette the item's SVG image is drawn with; null means the default colours.</summary>
        protected virtual ISvgPaletteProvider GetSvgPalette() {
            return null;
        }
        internal ISvgPaletteProvider SvgPalette { get { return GetSvgPalette(); } }
    }
}
