// Stand-in for DevExpress.Utils layout helpers, written from this program's calls only; not the vendor's code.
using System;
using System.Drawing;

namespace DevExpress.Utils {
    public static class PlacementHelper {
        /// <summary>Places a box of the given size inside bounds at the given alignment.</summary>
        public static Rectangle Arrange(Size size, Rectangle bounds, ContentAlignment alignment) {
            int x, y;
            switch(alignment) {
                case ContentAlignment.TopCenter:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.BottomCenter:
                    x = bounds.X + (bounds.Width - size.Width) / 2;
                    break;
                case ContentAlignment.TopRight:
                case ContentAlignment.MiddleRight:
                case ContentAlignment.BottomRight:
                    x = bounds.Right - size.Width;
                    break;
                default:
                    x = bounds.X;
                    break;
            }
            switch(alignment) {
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.MiddleRight:
                    y = bounds.Y + (bounds.Height - size.Height) / 2;
                    break;
                case ContentAlignment.BottomLeft:
                case ContentAlignment.BottomCenter:
                case ContentAlignment.BottomRight:
                    y = bounds.Bottom - size.Height;
                    break;
                default:
                    y = bounds.Y;
                    break;
            }
            return new Rectangle(x, y, size.Width, size.Height);
        }
    }

    public static class ScaleUtils {
        /// <summary>The size scaled by the screen DPI, rounded to whole pixels.</summary>
        public static Size ScaleValue(Size size) {
            float factor = DevExpress.Skins.DpiProvider.Default.DpiScaleFactor;
            return new Size((int)Math.Round(size.Width * factor), (int)Math.Round(size.Height * factor));
        }
    }
}
