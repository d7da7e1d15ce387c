// Stand-in for DevExpress.XtraDiagram.Native controllers, written from this program's calls only; not the vendor's code.
using System;
using System.Drawing;
using DevExpress.Diagram.Core.Shapes;

namespace DevExpress.XtraDiagram.Native {
    /// <summary>Per-item state that is not part of the item's saved properties.</summary>
    public class DiagramItemController {
        public DiagramItemController(DiagramItem item) {
            Item = item;
            IsVisible = true;
        }

        internal DiagramItem Item { get; }
        /// <summary>False hides the item on screen without removing it.</summary>
        public bool IsVisible { get; set; }
    }

    public class DiagramShapeController : DiagramItemController {
        public DiagramShapeController(DiagramShape shape) : base(shape) { }

        /// <summary>
        /// Rebuilds the shape's geometry from its Shape at its current size. The shape calls it
        /// when its geometry is asked for after a change of Shape or size; <paramref name="force"/>
        /// is true for a rebuild that a change of another property asks for.
        /// </summary>
        public virtual void UpdateShape(bool force) {
            var shape = (DiagramShape)Item;
            SetShapeGeometry(shape.Shape == null ? null : shape.Shape.GetShape(shape.Width, shape.Height));
        }
        /// <summary>Replaces the geometry the shape draws (and hands out as ShapeGeometry) until its Shape or size changes.</summary>
        protected void SetShapeGeometry(ShapeGeometry geometry) {
            ((DiagramShape)Item).SetShapeGeometry(geometry);
        }
    }

    /// <summary>The diagram-wide controller.</summary>
    public class DiagramController {
        public DiagramController(DiagramControl diagram) {
            LayersHost = new LayersHost(diagram);
        }

        public LayersHost LayersHost { get; }
    }

    /// <summary>The layers the diagram paints (items, adorners).</summary>
    public class LayersHost {
        internal LayersHost(DiagramControl diagram) {
            Controller = new LayersHostController(diagram);
        }

        public LayersHostController Controller { get; }
    }

    public class LayersHostController {
        readonly DiagramControl diagram;

        internal LayersHostController(DiagramControl diagram) {
            this.diagram = diagram;
        }

        /// <summary>Zooms and scrolls so that <paramref name="rect"/> (logical units) fills the client area, centred, keeping its proportions.</summary>
        public void FitToRect(System.Windows.Rect rect) {
            var client = diagram.ClientSize;
            if(rect.IsEmpty || rect.Width <= 0 || rect.Height <= 0 || client.Width <= 0 || client.Height <= 0)
                return;
            float zoom = (float)Math.Min(client.Width / rect.Width, client.Height / rect.Height);
            diagram.OptionsView.ZoomFactor = zoom;
            diagram.DiagramViewInfo.Origin = new PointF(
                (float)((client.Width - rect.Width * zoom) / 2 - rect.X * zoom),
                (float)((client.Height - rect.Height * zoom) / 2 - rect.Y * zoom));
            diagram.LayoutChanged();
        }
    }
}
