using DevExpress.Utils;
using DevExpress.Utils.Design;
using DevExpress.Utils.Svg;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace SvgIconBuilder.Utils {
    /// <summary>
    /// Provides work with the Iconography maintained palettes
    /// </summary>
    public static class IconPalettes {
        /// <summary>
        /// These ids are the keys of the palettes dictionary. Get returns null for any other id.
        /// </summary>
        public const string StrokePaletteId = "strokePalette";
        public const string DefaultPaletteId = "defaultPalette";
        public const string DarkPaletteId = "darkPalette";
        public const string MonochromePaletteId = "monochromePalette";

        /// <summary>
        /// Gets the default Iconography maintained palette
        /// </summary>
        public static SvgPalette Default { get => Get(DefaultPaletteId); }

        /// <summary>
        /// Gets the dark Iconography maintained palette
        /// </summary>
        public static SvgPalette Dark { get => Get(DarkPaletteId); }

        /// <summary>
        /// Gets the monochrome Iconography maintained palette
        /// </summary>
        public static SvgPalette Monochrome { get => Get(MonochromePaletteId); }

        /// <summary>
        /// Gets the stroke Iconography maintained palette
        /// </summary>
        public static SvgPalette Stroke { get => Get(StrokePaletteId); }

        /// <summary>
        /// Default svg palette could not contains the same colors with equal names along with Each iconography palette could not contains the transparent with same naming along
        /// </summary>
        private static IDictionary<string, SvgPalette> palettes = new Dictionary<string, SvgPalette> {
            { DefaultPaletteId, new SvgPalette{ Colors = { // Default for light theme
                new SvgColor("Red", Color.FromArgb(209, 28, 28)),
                new SvgColor("Green", Color.FromArgb(3, 156, 35)),
                new SvgColor("Blue", Color.FromArgb(17, 119, 215)),
                new SvgColor("Yellow", Color.FromArgb(255, 177, 21)),
                new SvgColor("Black", Color.FromArgb(114, 114, 114)),
                new SvgColor("White", Color.FromArgb(255, 255, 255)),
                new SvgColor("Transparent", Color.Transparent)
            }}},

            { DarkPaletteId, new SvgPalette{ Colors = { // Dark
                new SvgColor("Red", Color.FromArgb(251, 115, 118)),
                new SvgColor("Green", Color.FromArgb(102, 194, 97)),
                new SvgColor("Blue", Color.FromArgb(107, 186, 253)),
                new SvgColor("Yellow", Color.FromArgb(251, 217, 60)),
                new SvgColor("Black", Color.FromArgb(255, 255, 255)),
                new SvgColor("White", Color.FromArgb(99, 99, 99))
            }}},

            { MonochromePaletteId, new SvgPalette{ Colors = { // Monochrome
                new SvgColor("Red", Color.FromArgb(207, 207, 207)),
                new SvgColor("Green", Color.FromArgb(207, 207, 207)),
                new SvgColor("Blue", Color.FromArgb(207, 207, 207)),
                new SvgColor("Yellow", Color.FromArgb(207, 207, 207)),
                new SvgColor("Black", Color.FromArgb(207, 207, 207)),
                new SvgColor("White", Color.FromArgb(62, 62, 62))
            }}},

            { StrokePaletteId, new SvgPalette{ Colors = {
                // Stroke (for each theme)
                    new SvgColor("Red", GetColorFromHex(DefaultSvgPalette.GetHexColor("Red"))),
                    new SvgColor("Green", GetColorFromHex(DefaultSvgPalette.GetHexColor("Green"))),
                    new SvgColor("Blue", GetColorFromHex(DefaultSvgPalette.GetHexColor("Blue"))),
                    new SvgColor("Yellow", GetColorFromHex(DefaultSvgPalette.GetHexColor("Yellow"))),
                    new SvgColor("Black", GetColorFromHex(DefaultSvgPalette.GetHexColor("Black"))),
                    new SvgColor("White", GetColorFromHex(DefaultSvgPalette.GetHexColor("White"))),
                    new SvgColor("Transparent", Color.Transparent)
                }}}
        };

        /// <summary>
        /// Gets the <see cref="SvgPalette"/> instance by its identifier
        /// </summary>
        /// <param name="paletteId">The palette identifier</param>
        /// <returns>The <see cref="SvgPalette"/> instance</returns>
        public static SvgPalette Get(string paletteId) {
            // An unknown id gives null here, and the lookup helpers below dereference that result
            // without checking.
            if(!palettes.ContainsKey(paletteId)) {
                return null;
            }
            return palettes[paletteId];
        }

        /// <summary>
        /// Gets the style color name from the <see cref="SvgPalette"/> by its hex color value
        /// </summary>
        /// <param name="paletteId">The palette id</param>
        /// <param name="hexColor">The color in the HTML/HEX format</param>
        /// <returns>The style color name or null</returns>
        public static string GetPaletteStyleByHexColor(string paletteId, string hexColor) {
            return GetPaletteStyleByColor(paletteId, GetColorFromHex(hexColor));
        }

        /// <summary>
        /// Gets the <see cref="SvgPalette"/> style color name from the <see cref="SvgPalette"/> by its color value
        /// </summary>
        /// <param name="paletteId">The palette id</param>
        /// <param name="color">The color value</param>
        /// <returns>The style color name or null</returns>
        public static string GetPaletteStyleByColor(string paletteId, Color color) {
            // Colors are compared with Color ==, which checks the known-color state as well as
            // ARGB, so a named color may not match an equal ARGB value.
            return Get(paletteId).Colors.Where(c => c.Value == color).Select(c => c.Name).FirstOrDefault();
        }

        /// <summary>
        /// Checks if the palette has the certain style color name
        /// </summary>
        /// <param name="paletteId">The palette id</param>
        /// <param name="styleName">The name of style color which should be check</param>
        /// <returns>True if palette has the style color, False otherwise</returns>
        public static bool PaletteHasStyle(string paletteId, string styleName) {
            // Color.Empty is passed as the fallback, so a result of Empty means the style is
            // missing.
            return !Get(paletteId).GetColorByStyleName(styleName, FormatColorToHex(Color.Empty)).IsEmpty;
        }

        /// <summary>
        /// Gets the <see cref="Color"/> of <see cref="SvgPalette"/> color style
        /// </summary>
        /// <param name="paletteId">The palette id</param>
        /// <param name="styleName">The color style</param>
        /// <returns>The <see cref="Color"/> for specific palette by its name or <see cref="Color.Empty"/> if palette has no such style</returns>
        public static Color GetPaletteColorByStyle(string paletteId, string styleName) {
            return Get(paletteId).GetColorByStyleName(styleName, FormatColorToHex(Color.Empty));
        }

        /// <summary>
        /// Gets the <see cref="SvgPalette"/> Style color in HEX format from <see cref="SvgPalette"/> by its color name
        /// </summary>
        /// <param name="paletteId">The palette id</param>
        /// <param name="styleName">The color style</param>
        /// <returns>The <see cref="SvgPalette"/> Style color in HEX format or null if palette has no such style</returns>
        public static string GetPaletteHexColorByStyle(string paletteId, string styleName) {
            var color = GetPaletteColorByStyle(paletteId, styleName);

            // A missing style is reported as null instead of being turned into a hex string.
            if(color.IsEmpty) {
                return null;
            }

            return FormatColorToHex(color);
        }

        /// <summary>
        /// Formats color into the HEX value string
        /// </summary>
        /// <param name="color">The color</param>
        /// <returns>The <paramref name="color"/> converted to HEX color format string</returns>
        private static string FormatColorToHex(Color color) {
            return ColorTranslator.ToHtml(color);
        }

        /// <summary>
        /// Converts color in the HTML/HEX value into <see cref="Color"/>
        /// </summary>
        /// <param name="hexColor">The color in the HTML/"HEX" format</param>
        /// <returns>The <paramref name="hexColor"/> converted to <see cref="Color"/> instance</returns>
        private static System.Drawing.Color GetColorFromHex(string hexColor) {
            return ColorTranslator.FromHtml(hexColor);
        }
    }
}
