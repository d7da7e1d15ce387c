using DevExpress.Utils.Svg;

namespace SvgIconBuilder.Utils {
    public static partial class SvgImageGenerator {
        partial class SvgElementNode {
            /// <summary>
            /// The node's element as T, or null when it is of another type.
            /// </summary>
            public T As<T>() where T : SvgElement {
                return Element as T;
            }
        }
    }
}
