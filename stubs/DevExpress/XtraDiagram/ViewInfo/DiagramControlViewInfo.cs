// Stand-in for DevExpress.XtraDiagram.ViewInfo, written from this program's calls only; not the vendor's code.
using System.Drawing;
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
    }

    /// <summary>Draws one diagram item.</summary>
    public interface IDiagramItemView {
    }

    /// <summary>The view of a plain shape: its geometry and appearance.</summary>
    internal sealed class DiagramShapeItemView : IDiagramItemView {
        internal DiagramShapeItemView(ShapeGeometry geometry, DiagramAppearanceObject appearance) {
            Geometry = geometry;
            Appearance = appearance;
        }

        internal ShapeGeometry Geometry { get; }
        internal DiagramAppearanceObject Appearance { get; }
    }

    /// <summary>The layout of the rotation grip of a selection.</summary>
    public class RotationGripViewInfo {
    }
}
