// Stand-in for DevExpress.Utils.Svg palettes, written from this program's calls only; not the vendor's code.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace DevExpress.Utils.Design {
    /// <summary>Supplies the colours that palette style names (an element's class) resolve to.</summary>
    public interface ISvgPaletteProvider {
        Color GetColorByStyleName(string styleName, string defaultColor);
    }
}

namespace DevExpress.Utils.Svg {
    using DevExpress.Utils.Design;

    public class SvgColor {
        public SvgColor(string name, Color value) {
            Name = name;
            Value = value;
        }
        public string Name { get; private set; }
        public Color Value { get; private set; }
    }

    public class SvgPalette : ISvgPaletteProvider {
        public SvgPalette() {
            Colors = new List<SvgColor>();
        }
        public List<SvgColor> Colors { get; private set; }

        /// <summary>The colour of the named style (names compared ignoring case), else the default colour given as HTML text (empty text gives Color.Empty).</summary>
        public Color GetColorByStyleName(string styleName, string defaultColor) {
            var color = Colors.FirstOrDefault(c => string.Equals(c.Name, styleName, StringComparison.OrdinalIgnoreCase));
            if(color != null)
                return color.Value;
            return string.IsNullOrEmpty(defaultColor) ? Color.Empty : ColorTranslator.FromHtml(defaultColor);
        }
    }

    /// <summary>The colours that the standard palette style names stand for.</summary>
    public static class DefaultSvgPalette {
        static readonly Dictionary<string, string> colors = new Dictionary<string, string> {
            { "Red", "#D11C1C" }, { "Green", "#039C23" }, { "Blue", "#1177D7" },
            { "Yellow", "#FFB115" }, { "Black", "#727272" }, { "White", "#FFFFFF" }
        };
        public static string GetHexColor(string styleName) {
            string hex;
            return colors.TryGetValue(styleName, out hex) ? hex : null;
        }
    }
}
