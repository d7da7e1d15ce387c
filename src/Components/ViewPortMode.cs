/*
 * Two viewport modes, Default and Adaptive, chosen by value.
 */
namespace SvgIconBuilder.Components {
    public enum ViewPortMode {
        Default,
        Adaptive
    }
}
