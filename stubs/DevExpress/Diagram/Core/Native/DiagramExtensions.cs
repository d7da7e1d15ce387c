// Stand-in for DevExpress diagram item helpers, written from this program's calls only; not the vendor's code.
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraDiagram;

namespace DevExpress.Diagram.Core.Native {
    public static class DiagramItemExtensions {
        /// <summary>The diagram that holds <paramref name="item"/>; null when it is not in a diagram.</summary>
        public static IDiagramControl GetRootDiagram(this IDiagramItem item) {
            return ((DiagramItem)item).GetDiagram();
        }
        /// <summary>The item that holds the top-level items of <paramref name="diagram"/>.</summary>
        public static IDiagramItem RootItem(this IDiagramControl diagram) {
            return DiagramControl.FromCore(diagram).Root;
        }
        /// <summary>The top-level items of <paramref name="diagram"/>, bottom-most first.</summary>
        public static IEnumerable<IDiagramItem> Items(this IDiagramControl diagram) {
            return DiagramControl.FromCore(diagram).Items.Cast<IDiagramItem>();
        }
        /// <summary>
        /// <paramref name="logicPoint"/> (diagram coordinates) in the coordinates of
        /// <paramref name="item"/>: relative to its top-left corner, with its rotation undone.
        /// </summary>
        public static System.Windows.Point GetRelativePosition(this IDiagramItem item, System.Windows.Point logicPoint) {
            var diagramItem = (DiagramItem)item;
            var location = diagramItem.GetAbsoluteBounds().Location;
            double x = logicPoint.X - location.X, y = logicPoint.Y - location.Y;
            if(diagramItem.Angle == 0)
                return new System.Windows.Point(x, y);
            double centerX = diagramItem.Width / 2.0, centerY = diagramItem.Height / 2.0;
            var rotated = DiagramItem.RotateVector(x - centerX, y - centerY, -diagramItem.Angle);
            return new System.Windows.Point(centerX + rotated.X, centerY + rotated.Y);
        }
        /// <summary>The width of the selection frame in logical units: one display pixel at the diagram's zoom.</summary>
        public static double GetActualSelectionStrokeThickness(this IDiagramShapeBase shape) {
            var diagram = ((DiagramItem)shape).GetDiagram();
            return diagram == null ? 1.0 : 1.0 / diagram.OptionsView.ZoomFactor;
        }
    }

    public enum ItemUsage {
        Regular
    }

    public static class DiagramItemFactory {
        /// <summary>A new shape of the kind <paramref name="diagram"/> creates (DiagramControl.CreateShape). Only regular (on-canvas) items exist here.</summary>
        public static IDiagramItem CreateShape(IDiagramControl diagram, ItemUsage usage) {
            return DiagramControl.FromCore(diagram).CreateShapeInstance();
        }
    }
}
