/*
 * Builds an SvgImage from markup text through a UTF-8 memory stream and renders one to a square
 * bitmap. It also holds a shared 32x32 icon that the tests crop, scale and flip.
 */
using System.Drawing;
using System.IO;
using System.Text;
using DevExpress.Utils.Design;
using DevExpress.Utils.Svg;

namespace SvgIconBuilder.Tests {
    static class SvgTestData {
        /// <summary>
        /// The stream is disposed when FromStream returns, so parsing must complete inside that
        /// call.
        /// </summary>
        public static SvgImage Parse(string markup) {
            using(var stream = new MemoryStream(Encoding.UTF8.GetBytes(markup)))
                return SvgImage.FromStream(stream);
        }
        /// <summary>
        /// A null palette is passed straight to Render, and the result is cast to Bitmap for pixel
        /// reads.
        /// </summary>
        public static Bitmap Render(SvgImage image, int size, ISvgPaletteProvider palette = null) {
            return (Bitmap)image.Render(new Size(size, size), palette);
        }
        /// <summary>A 32x32 icon: a red square at 4..12, a palette-class circle at 24,24 and a stroked line.</summary>
        public const string Icon = @"<svg xmlns='http://www.w3.org/2000/svg' viewBox='0 0 32 32'>
  <style>.Blue{fill:#0000FF;}</style>
  <rect x='4' y='4' width='8' height='8' fill='#FF0000'/>
  <circle cx='24' cy='24' r='4' class='Blue'/>
  <line x1='20' y1='6' x2='28' y2='6' stroke='#00FF00' stroke-width='2'/>
</svg>";
    }
}
