// Stand-in for DevExpress.XtraDiagram.Extensions, written from this program's calls only; not the vendor's code.
using System.Drawing;

namespace DevExpress.XtraDiagram.Extensions {
    public static class PointFExtensions {
        /// <summary>The point with both coordinates multiplied by <paramref name="factor"/>.</summary>
        public static PointF Scale(this PointF point, float factor) {
            return new PointF(point.X * factor, point.Y * factor);
        }
    }
}
