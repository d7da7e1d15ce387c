/*
 * Grid snapping granularity: snap to minor cells or to major cells.
 */
namespace SvgIconBuilder.Components {
    public enum SnapToGridMode {
        SnapToMinorCell,
        SnapToMajorCell
    }
}
