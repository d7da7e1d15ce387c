// Stand-in for DevExpress.XtraDiagram.Adorners, written from this program's calls only; not the vendor's code.
using System.Drawing;
using DevExpress.Diagram.Core;
using DevExpress.Utils.Drawing;
using DevExpress.XtraDiagram.Base;
using DevExpress.XtraDiagram.ViewInfo;

namespace DevExpress.XtraDiagram.Adorners {
    public class DiagramAdornerFactory : IAdornerFactory {
        public DiagramAdornerFactory(DiagramControl diagram) {
            Diagram = diagram;
        }

        internal DiagramControl Diagram { get; }
    }

    /// <summary>The frame and grips drawn around the selection.</summary>
    public class DiagramSelectionAdorner {
        public DiagramSelectionAdorner(DefaultSelectionLayerHandler layerHandler, double? margins, SizeF gripSize, bool isMultiSelection, RotationGripViewInfo rotationGrip, IAdornerController controller) {
            LayerHandler = layerHandler;
            Margins = margins;
            GripSize = gripSize;
            IsMultiSelection = isMultiSelection;
            RotationGrip = rotationGrip;
            Controller = controller;
        }

        internal DefaultSelectionLayerHandler LayerHandler { get; }
        internal double? Margins { get; }
        internal SizeF GripSize { get; }
        internal bool IsMultiSelection { get; }
        internal RotationGripViewInfo RotationGrip { get; }
        internal IAdornerController Controller { get; }

        /// <summary>Paints the selection frame and grips; the painting pipeline that calls it comes with the control's drawing.</summary>
        public virtual void Draw(GraphicsCache cache, DiagramControlViewInfo viewInfo) {
        }
    }
}
