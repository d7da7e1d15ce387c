/*
 * Extends the diagram behaviour options with a snap-to-grid mode and a viewport mode. Both setters
 * ignore an unchanged value, run a change hook, and then call OnPropertiesChanged. Changing the
 * snap mode also sets the view options' measure unit.
 */
using DevExpress.Diagram.Core;
using DevExpress.XtraDiagram.Options;
using System.ComponentModel;

namespace SvgIconBuilder.Components {
	public class SvgIconSurfaceOptionsBehavior : DiagramOptionsBehavior {
        SnapToGridMode snapToGridModeCore;
        ViewPortMode viewPortModeCore;

        public SvgIconSurfaceOptionsBehavior(SvgIconSurface surface) : base(surface) { }

        [DefaultValue(SnapToGridMode.SnapToMinorCell)]
        public SnapToGridMode SnapToGridMode {
            get { return snapToGridModeCore; }
            set {
                if(snapToGridModeCore == value)
                    return;
                var oldValue = snapToGridModeCore;
                snapToGridModeCore = value;
                OnSnapToGridModeChanged(oldValue);
                OnPropertiesChanged();
            }
        }
        /// <summary>
        /// Only SnapToMajorCell selects the major-cell unit; every other mode selects the cell
        /// unit.
        /// </summary>
        void OnSnapToGridModeChanged(SnapToGridMode oldValue) {
            Diagram.OptionsView.MeasureUnit =
                (SnapToGridMode == SnapToGridMode.SnapToMajorCell ? SvgIconSurfaceMeasureUnit.UnitForSnapToGridMajorCell : SvgIconSurfaceMeasureUnit.UnitForSnapToGridCell);
        }

        [DefaultValue(ViewPortMode.Default)]
        public ViewPortMode ViewPortMode {
            get { return viewPortModeCore; }
            set {
                if(viewPortModeCore == value)
                    return;
                var oldValue = viewPortModeCore;
                viewPortModeCore = value;
                OnViewPortModeChanged(oldValue);
                OnPropertiesChanged();
            }
        }
        /// <summary>
        /// Empty hook, so a viewport change only stores the value and raises OnPropertiesChanged.
        /// </summary>
        void OnViewPortModeChanged(ViewPortMode oldValue) { }
	}
}
