/*
 * Keeps the standard diagram selection adorner's construction and behaviour but overrides Draw to
 * paint nothing. The base selection frame and grips are therefore not drawn by this adorner.
 */
using DevExpress.Diagram.Core;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Layout;
using DevExpress.XtraDiagram.Adorners;
using DevExpress.XtraDiagram.Base;
using DevExpress.XtraDiagram.ViewInfo;
using System.Drawing;

namespace SvgIconBuilder.Components {
	public class SvgIconSelectionAdorner : DiagramSelectionAdorner {
        public SvgIconSelectionAdorner(DefaultSelectionLayerHandler layerHandler, double? margins, SizeF gripSize, bool isMultiSelection, RotationGripViewInfo rotationGrip, IAdornerController controller)
                : base(layerHandler, margins, gripSize, isMultiSelection, rotationGrip, controller) {
        }
        /// <summary>
        /// Intentionally empty body; any visible selection feedback has to come from other
        /// painting.
        /// </summary>
        public override void Draw(GraphicsCache cache, DiagramControlViewInfo ViewInfo) { }
    }
}
