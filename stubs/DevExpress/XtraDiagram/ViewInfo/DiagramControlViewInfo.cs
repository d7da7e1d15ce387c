// Stand-in for DevExpress.XtraDiagram.ViewInfo, written from this program's calls only; not the vendor's code.
using System.Drawing;
using System.Drawing.Drawing2D;
using DevExpress.Diagram.Core.Native;
using DevExpress.Diagram.Core.Shapes;

namespace DevExpress.XtraDiagram.ViewInfo {
    /// <summary>
    /// Maps logical (diagram) coordinates to display (client) coordinates: display = Origin +
    /// logical * OptionsView.ZoomFactor.
    /// </summary>
    public class DiagramControlViewInfo {
        public DiagramControlViewInfo(DiagramControl owner) {
            OwnerControl = owner;
        }

        public DiagramControl OwnerControl { get; }
        /// <summary>Where the logical origin is on the display.</summary>
        internal PointF Origin { get; set; }
        float Zoom { get { return OwnerControl.OptionsView.ZoomFactor; } }

        public PointF TransformToLogicPoint(PointF displayPoint) {
            return new PointF((displayPoint.X - Origin.X) / Zoom, (displayPoint.Y - Origin.Y) / Zoom);
        }
        public RectangleF LogicalRectToDisplayRect(RectangleF logicalRect) {
            return new RectangleF(Origin.X + logicalRect.X * Zoom, Origin.Y + logicalRect.Y * Zoom, logicalRect.Width * Zoom, logicalRect.Height * Zoom);
        }
        /// <summary>
        /// Sets the graphics up so that it draws in the item's own coordinates: logical units, the
        /// origin at the item's top-left corner, turned by its Angle about its centre
        /// (counterclockwise on screen for a positive angle).
        /// </summary>
        internal void ApplyItemTransform(Graphics graphics, DiagramItem item) {
            var bounds = item.GetAbsoluteBounds();
            graphics.TranslateTransform(Origin.X, Origin.Y);
            graphics.ScaleTransform(Zoom, Zoom);
            graphics.TranslateTransform(bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2);
            // Graphics turns clockwise for a positive angle, since y grows downwards.
            graphics.RotateTransform(-item.Angle);
            graphics.TranslateTransform(-bounds.Width / 2, -bounds.Height / 2);
        }
    }

    /// <summary>Draws one diagram item in the item's own coordinates, (0, 0) to <c>size</c>.</summary>
    public interface IDiagramItemView {
        void Draw(Graphics graphics, SizeF size);
    }

    /// <summary>The view of a plain shape: its path geometry, filled and outlined with its appearance.</summary>
    internal sealed class DiagramShapeItemView : IDiagramItemView {
        internal DiagramShapeItemView(ShapeGeometry geometry, DiagramAppearanceObject appearance) {
            Geometry = geometry;
            Appearance = appearance;
        }

        internal ShapeGeometry Geometry { get; }
        internal DiagramAppearanceObject Appearance { get; }

        public void Draw(Graphics graphics, SizeF size) {
            if(Geometry == null)
                return;
            if(Geometry.RenderElement.IsRight) {
                new DevExpress.Utils.Svg.SvgBitmap(Geometry.RenderElement.Right).RenderToGraphics(graphics, null, 1d, DevExpress.Utils.DefaultBoolean.True);
                return;
            }
            var path = Geometry.RenderElement.Left;
            var fill = Appearance.BackColor.IsEmpty ? Color.FromArgb(91, 155, 213) : Appearance.BackColor;
            var border = Appearance.BorderColor.IsEmpty ? Color.FromArgb(65, 113, 156) : Appearance.BorderColor;
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            using(var brush = new SolidBrush(fill))
                graphics.FillPath(brush, path);
            using(var pen = new Pen(border, 0))
                graphics.DrawPath(pen, path);
        }
    }

    /// <summary>The view of a container: its back colour and border, when they are not transparent.</summary>
    internal sealed class DiagramContainerItemView : IDiagramItemView {
        readonly DiagramItem item;

        internal DiagramContainerItemView(DiagramItem item) {
            this.item = item;
        }

        public void Draw(Graphics graphics, SizeF size) {
            var rect = new RectangleF(PointF.Empty, size);
            var back = item.Appearance.BackColor;
            if(!back.IsEmpty && back.A > 0)
                using(var brush = new SolidBrush(back))
                    graphics.FillRectangle(brush, rect);
            var border = item.Appearance.BorderColor.IsEmpty ? Color.Gray : item.Appearance.BorderColor;
            if(border.A > 0)
                using(var pen = new Pen(border, 0))
                    graphics.DrawRectangle(pen, rect.X, rect.Y, rect.Width, rect.Height);
        }
    }

    /// <summary>The layout of the rotation grip of a selection.</summary>
    public class RotationGripViewInfo {
    }
}
