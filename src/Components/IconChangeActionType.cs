/*
 * Kinds of action that change an icon: save, clear or layout.
 */
namespace SvgIconBuilder.Components {
    public enum IconChangeActionType {
        Save,
        Clear,
        Layout
    }
}
