using System.Drawing;
using DevExpress.Diagram.Core;
using DevExpress.XtraDiagram;
using DevExpress.XtraDiagram.Adorners;
using DevExpress.XtraDiagram.Base;
using DevExpress.XtraDiagram.Native;
using DevExpress.XtraDiagram.ViewInfo;

namespace SvgIconBuilder.Components {
    /// <summary>
    /// The surface parts that SvgIconSurfaceBaseInitializationStrategy creates.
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
    public class SvgIconSurfaceAdornerFactory : DiagramAdornerFactory {
        public SvgIconSurfaceAdornerFactory(SvgIconSurface surface) : base(surface) { }
    }
    /// <summary>
    /// The grid cell of the surface: one logical unit, or two when snapping to major cells.
    /// </summary>
    public class SvgIconSurfaceMeasureUnit : MeasureUnit {
        public static readonly SvgIconSurfaceMeasureUnit UnitForSnapToGridCell = new SvgIconSurfaceMeasureUnit();
        public static readonly SvgIconSurfaceMeasureUnit UnitForSnapToGridMajorCell = new SvgIconSurfaceMeasureUnit();
    }
}
