// Stand-in for DevExpress.Diagram.Core.Shapes geometry, written from this program's calls only; not the vendor's code.
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using DevExpress.Diagram.Core.Native;
using DevExpress.Utils.Svg;

namespace DevExpress.Diagram.Core.Shapes {
    /// <summary>Builds the geometry of a shape sized width x height; parameters are the shape's own parameters.</summary>
    public delegate ShapeGeometry ShapeGetter(double width, double height, IEnumerable<double> parameters);

    /// <summary>
    /// The outline a shape draws: either a path (Left) or an SVG image (Right), with its bounds in
    /// logical units.
    /// </summary>
    public sealed class ShapeGeometry {
        readonly System.Windows.Rect bounds;

        ShapeGeometry(Either<GraphicsPath, SvgImage> renderElement, System.Windows.Rect bounds) {
            RenderElement = renderElement;
            this.bounds = bounds;
        }

        public Either<GraphicsPath, SvgImage> RenderElement { get; }

        internal static ShapeGeometry FromRectangle(System.Windows.Rect rect) {
            var path = new GraphicsPath();
            path.AddRectangle(new System.Drawing.RectangleF((float)rect.X, (float)rect.Y, (float)rect.Width, (float)rect.Height));
            return new ShapeGeometry(Either.Left<GraphicsPath, SvgImage>(path), rect);
        }

        /// <summary>A geometry drawn by <paramref name="image"/>; its bounds are the image's view box.</summary>
        public static ShapeGeometry FromSvgImage(SvgImage image) {
            return new ShapeGeometry(Either.Right<GraphicsPath, SvgImage>(image), new System.Windows.Rect(image.OffsetX, image.OffsetY, image.Width, image.Height));
        }

        public System.Windows.Rect GetBounds() {
            return bounds;
        }
        /// <summary>
        /// A copy stretched by scale.Width horizontally and scale.Height vertically, in the shape's
        /// own frame: the top-left corner of the bounds moves to (0, 0), so the result's bounds
        /// are (0, 0, width * scale.Width, height * scale.Height).
        /// </summary>
        public ShapeGeometry Scale(System.Windows.Size scale) {
            var scaledBounds = new System.Windows.Rect(0, 0, bounds.Width * scale.Width, bounds.Height * scale.Height);
            using(var matrix = new Matrix()) {
                matrix.Scale((float)scale.Width, (float)scale.Height);
                // Prepended: the move to the origin comes first, then the stretch.
                matrix.Translate((float)-bounds.X, (float)-bounds.Y);
                if(!RenderElement.IsRight) {
                    var path = (GraphicsPath)RenderElement.Left.Clone();
                    path.Transform(matrix);
                    return new ShapeGeometry(Either.Left<GraphicsPath, SvgImage>(path), scaledBounds);
                }
                // The content is drawn through the matrix, and the view box (and the size, when
                // the root states one) follows it, so the image shows the whole scaled content.
                var image = RenderElement.Right.SetTransform(matrix);
                var root = image.Root;
                root.ViewBox = new SvgViewBox { MinX = 0, MinY = 0, Width = scaledBounds.Width, Height = scaledBounds.Height };
                if(root.Width != null)
                    root.Width = new SvgUnit(root.Width.Value * scale.Width, root.Width.UnitType);
                if(root.Height != null)
                    root.Height = new SvgUnit(root.Height.Value * scale.Height, root.Height.UnitType);
                return new ShapeGeometry(Either.Right<GraphicsPath, SvgImage>(image), scaledBounds);
            }
        }
    }
}
