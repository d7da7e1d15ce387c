// Stand-in for DevExpress diagram conversion helpers, written from this program's calls only; not the vendor's code.
using System.Drawing;
using System.Drawing.Drawing2D;

namespace DevExpress.XtraDiagram {
    /// <summary>Conversions between the WPF-style core types (WindowsBase) and System.Drawing.</summary>
    public static class ConvertHelper {
        public static SizeF ToWinSize(this System.Windows.Size size) {
            return new SizeF((float)size.Width, (float)size.Height);
        }
        public static RectangleF ToWinRect(this System.Windows.Rect rect) {
            return rect.IsEmpty ? RectangleF.Empty : new RectangleF((float)rect.X, (float)rect.Y, (float)rect.Width, (float)rect.Height);
        }
        public static System.Windows.Rect ToCoreRect(this RectangleF rect) {
            return new System.Windows.Rect(rect.X, rect.Y, rect.Width, rect.Height);
        }
        public static System.Windows.Point ToCorePoint(this PointF point) {
            return new System.Windows.Point(point.X, point.Y);
        }
        public static PointF ToPlatformPointF(this System.Windows.Point point) {
            return new PointF((float)point.X, (float)point.Y);
        }
        public static Matrix ToWinMatrix(this System.Windows.Media.Matrix matrix) {
            return new Matrix((float)matrix.M11, (float)matrix.M12, (float)matrix.M21, (float)matrix.M22, (float)matrix.OffsetX, (float)matrix.OffsetY);
        }
    }
}
