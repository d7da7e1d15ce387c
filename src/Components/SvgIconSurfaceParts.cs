using System.Drawing;
using DevExpress.Diagram.Core;
using DevExpress.XtraDiagram;
using DevExpress.XtraDiagram.Adorners;
using DevExpress.XtraDiagram.Base;
using DevExpress.XtraDiagram.Native;
using DevExpress.XtraDiagram.ViewInfo;

namespace SvgIconBuilder.Components {
    /// <summary>
    /// The surface parts that SvgIconSurfaceBaseInitializationStrategy creates. The controller,
    /// the input handler and the view info do what the diagram's own do (fitting, selecting and
    /// moving, mapping logical to display coordinates); they are the surface's own so that an
    /// initialization strategy can replace them.
    /// </summary>
    public class SvgIconSurfaceController : DiagramController {
        public SvgIconSurfaceController(SvgIconSurface surface) : base(surface) { }
    }
    public class SvgIconSurfaceHandler : DiagramControlHandler {
        public SvgIconSurfaceHandler(SvgIconSurface surface) : base(surface) { }
    }
    public class SvgIconSurfaceViewInfo : DiagramControlViewInfo {
        public SvgIconSurfaceViewInfo(SvgIconSurface surface) : base(surface) { }
    }
    /// <summary>
    /// Gives the surface its selection adorner, which paints no frame or grips: the selection
    /// painter's hatch marks the selection instead.
    /// </summary>
    public class SvgIconSurfaceAdornerFactory : DiagramAdornerFactory {
        public SvgIconSurfaceAdornerFactory(SvgIconSurface surface) : base(surface) { }

        public override DiagramSelectionAdorner CreateSelectionAdorner(DefaultSelectionLayerHandler layerHandler, double? margins, SizeF gripSize, bool isMultiSelection, RotationGripViewInfo rotationGrip, IAdornerController controller) {
            return new SvgIconSelectionAdorner(layerHandler, margins, gripSize, isMultiSelection, rotationGrip, controller);
        }
    }
    /// <summary>
    /// The grid cell of the surface: one logical unit, or two when snapping to major cells (the
    /// "X2 Grid" mode).
    /// </summary>
    public class SvgIconSurfaceMeasureUnit : MeasureUnit {
        public static readonly SvgIconSurfaceMeasureUnit UnitForSnapToGridCell = new SvgIconSurfaceMeasureUnit(1d);
        public static readonly SvgIconSurfaceMeasureUnit UnitForSnapToGridMajorCell = new SvgIconSurfaceMeasureUnit(2d);

        SvgIconSurfaceMeasureUnit(double gridCellSize) : base(gridCellSize) { }
    }
}
