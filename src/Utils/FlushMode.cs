/*
 * Flush options with four values: None, Before, Append and Replace.
 */
namespace SvgIconBuilder.Utils {
    public enum FlushMode {
        None,
        Before,
        Append,
        Replace
    }
}
