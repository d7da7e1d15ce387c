using System.Drawing;
using System.Linq;
using DevExpress.Utils.Svg;

namespace SvgIconBuilder.Utils {
    public static class PaletteColorMatchingHelper {
        /// <summary>
        /// The palette colour nearest to the colour by its red, green and blue channels; the alpha
        /// is left to the caller, which keeps it as opacity.
        /// </summary>
        public static SvgColor GetSimilarSvgColor(string paletteId, Color color) {
            return IconPalettes.Get(paletteId).Colors
                .OrderBy(c => Square(c.Value.R - color.R) + Square(c.Value.G - color.G) + Square(c.Value.B - color.B))
                .First();
        }
        static int Square(int value) {
            return value * value;
        }
    }
}
