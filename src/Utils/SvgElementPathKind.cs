/*
 * Picks between an element's own path and its outline path.
 */
using DevExpress.Utils.Svg;

namespace SvgIconBuilder.Utils {
    public enum SvgElementPathKind {
        ElementPath,
        OutlinePath
    }
}
