// Stand-in for DevExpress.Utils image options, written from this program's calls only; not the vendor's code.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Skins;
using DevExpress.Utils.Design;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Svg;

namespace DevExpress.Utils {
    /// <summary>
    /// The image of an element: a raster Image, or an SvgImage drawn at SvgImageSize.
    /// </summary>
    public class ImageOptions : IDisposable {
        public Image Image { get; set; }
        public SvgImage SvgImage { get; set; }
        public Size SvgImageSize { get; set; }

        /// <summary>
        /// The image to draw: SvgImage rendered with the skin's colours, else Image, else entry
        /// index of an ImageList.
        /// </summary>
        public Image GetSvgOrImageUriImage(ISkinProvider skinProvider, ObjectState state, object images, int index) {
            return GetSvgOrImageUriImage((ISvgPaletteProvider)null, images, index);
        }
        /// <summary>
        /// The image to draw: SvgImage rendered with the palette (null: default colours) at
        /// SvgImageSize (or its own size), else Image, else entry index of an ImageList.
        /// </summary>
        public Image GetSvgOrImageUriImage(ISvgPaletteProvider palette, object images, int index) {
            if(SvgImage != null) {
                Size size = SvgImageSize.IsEmpty ? new Size((int)Math.Ceiling(SvgImage.Width), (int)Math.Ceiling(SvgImage.Height)) : SvgImageSize;
                if(size.Width <= 0 || size.Height <= 0)
                    size = new Size(16, 16);
                return SvgImage.Render(size, palette);
            }
            if(Image != null)
                return Image;
            ImageList list = images as ImageList;
            return list != null && index >= 0 && index < list.Images.Count ? list.Images[index] : null;
        }
        /// <summary>
        /// The image drawn at size: SvgImage rendered with the palette when svg is preferred and
        /// set, else Image (resized when its size differs); null when there is neither.
        /// </summary>
        public Image GetImage(Size size, bool preferSvg, ISvgPaletteProvider palette) {
            if(SvgImage != null && (preferSvg || Image == null))
                return SvgImage.Render(size, palette);
            if(Image == null)
                return null;
            return Image.Size == size ? Image : new Bitmap(Image, size);
        }
        public virtual void Dispose() {
            Image = null;
            SvgImage = null;
        }
    }

    public class KeyShortcut {
        public KeyShortcut(System.Windows.Forms.Keys key) {
            Key = key;
        }
        internal System.Windows.Forms.Keys Key { get; private set; }
    }

    public class SuperToolTip {
    }
}
