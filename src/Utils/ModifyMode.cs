/*
 * Two modification modes: clear existing content, or append to it.
 */
namespace SvgIconBuilder.Utils {
    public enum ModifyMode {
        Clear,
        Append
    }
}
