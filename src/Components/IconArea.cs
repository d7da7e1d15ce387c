/*
 * Placement choices for an icon: not fixed, centered, or one of four corners.
 */
namespace SvgIconBuilder.Components {
    public enum IconArea {
        NotFixed,
        Center,
        BottomRight,
        BottomLeft,
        TopLeft,
        TopRight
    }
}
