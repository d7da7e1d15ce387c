// Stand-in for DevExpress.XtraBars.Ribbon.ViewInfo, written from this program's calls only; not the vendor's code.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Design;
using DevExpress.Utils.Drawing;

namespace DevExpress.XtraBars.Ribbon.ViewInfo {
    /// <summary>What is under a point of a gallery.</summary>
    public class RibbonHitInfo {
        public GalleryItem GalleryItem { get; internal set; }
    }

    /// <summary>
    /// The layout of a gallery: groups top to bottom, each with its caption control and its
    /// visible items in wrapped rows. Bounds are in content coordinates; TranslateRect moves them
    /// to the scrolled client area.
    /// </summary>
    public class BaseGalleryViewInfo {
        const int ItemPadding = 4;
        readonly List<GalleryItemGroupViewInfo> groups = new List<GalleryItemGroupViewInfo>();
        readonly RibbonHitInfo hitInfo = new RibbonHitInfo();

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
            foreach(GalleryItemGroup group in Gallery.Groups) {
                GalleryItemGroupViewInfo groupInfo = CreateGroupInfo(this, group);
                if(Gallery.ShowGroupCaption && group.CaptionControl != null) {
                    int captionWidth = group.CaptionAlignment == GalleryItemGroupCaptionAlignment.Stretch ? width : Math.Min(width, group.CaptionControlSize.Width);
                    groupInfo.CaptionBounds = new Rectangle(0, y, captionWidth, group.CaptionControlSize.Height);
                    y += group.CaptionControlSize.Height;
                }
                y = LayoutItems(groupInfo, y, width);
                groups.Add(groupInfo);
            }
            LayoutWidth = width;
            ContentHeight = y;
            IsReady = true;
        }
        int LayoutItems(GalleryItemGroupViewInfo groupInfo, int top, int width) {
            var row = new List<GalleryItemViewInfo>();
            int x = 0, y = top, rowHeight = 0;
            foreach(GalleryItem item in groupInfo.Group.Items.Where(i => i.Visible)) {
                GalleryItemViewInfo itemInfo = groupInfo.CreateItemInfo(item);
                Size cell = GetItemImageSize(item) + new Size(ItemPadding * 2, ItemPadding * 2);
                if(x > 0 && x + cell.Width > width) {
                    AlignRow(row, x, width);
                    row.Clear();
                    x = 0;
                    y += rowHeight;
                    rowHeight = 0;
                }
                itemInfo.Bounds = new Rectangle(x, y, cell.Width, cell.Height);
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
        internal void Draw(GraphicsCache cache) {
            foreach(GalleryItemViewInfo itemInfo in groups.SelectMany(g => g.Items))
                DrawItem(cache.Graphics, itemInfo);
        }
        void DrawItem(Graphics g, GalleryItemViewInfo itemInfo) {
            Rectangle bounds = TranslateRect(itemInfo.Bounds);
            if(Gallery.DrawImageBackground)
                g.FillRectangle(SystemBrushes.ControlLight, bounds);
            if(itemInfo.Item.Checked) {
                using(var brush = new SolidBrush(Color.FromArgb(96, SystemColors.Highlight)))
                    g.FillRectangle(brush, bounds);
            }
            if(itemInfo.Item == hitInfo.GalleryItem)
                g.DrawRectangle(SystemPens.Highlight, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
            Image image = itemInfo.GetImage();
            if(image == null)
                return;
            Rectangle imageBounds = Rectangle.Inflate(bounds, -ItemPadding, -ItemPadding);
            if(Gallery.ItemImageLayout != ImageLayoutMode.Stretch)
                imageBounds = PlacementHelper.Arrange(new Size(Math.Min(image.Width, imageBounds.Width), Math.Min(image.Height, imageBounds.Height)), imageBounds, ContentAlignment.MiddleCenter);
            g.DrawImage(image, imageBounds);
        }
    }

    public class GalleryControlGalleryViewInfo : BaseGalleryViewInfo {
        public GalleryControlGalleryViewInfo(GalleryControlGallery gallery) : base(gallery) {
        }
    }

    /// <summary>The layout of one group: its caption bounds and its visible items.</summary>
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

    /// <summary>The layout of one item; its image is drawn with the palette GetSvgPalette gives.</summary>
    public class GalleryItemViewInfo {
        Image image;

        public GalleryItemViewInfo(GalleryItemGroupViewInfo itemGroupViewInfo, GalleryItem item) {
            GroupInfo = itemGroupViewInfo;
            Item = item;
        }
        internal GalleryItemGroupViewInfo GroupInfo { get; private set; }
        internal GalleryItem Item { get; private set; }
        internal Rectangle Bounds { get; set; }

        /// <summary>The palette the item's SVG image is drawn with; null means the skin's colours.</summary>
        protected virtual ISvgPaletteProvider GetSvgPalette() {
            return null;
        }
        internal Image GetImage() {
            if(image == null)
                image = Item.ImageOptions.GetSvgOrImageUriImage(GetSvgPalette(), null, -1);
            return image;
        }
    }
}
