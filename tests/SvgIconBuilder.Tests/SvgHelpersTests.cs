/*
 * Exercises the SVG editing helpers and the colour-cell cache as xUnit facts. Each fact parses
 * inline markup through SvgTestData, then asserts on element attributes, view-box rectangles or
 * rendered pixels.
 */
using System.Drawing;
using System.Linq;
using DevExpress.Utils.Svg;
using SvgIconBuilder.Components;
using SvgIconBuilder.Utils;
using Xunit;

namespace SvgIconBuilder.Tests {
    public class SvgHelpersTests {
        [Fact]
        public void ColorizeMapsEachElementToTheNearestPaletteStyle() {
            // The first rect has a half-transparent red fill and a blue stroke but no class. The
            // second already carries class Green, so the fact also checks that an existing style
            // and fill stay unchanged.
            var image = SvgTestData.Parse(@"<svg xmlns='http://www.w3.org/2000/svg' viewBox='0 0 32 32'>
  <rect x='2' y='2' width='10' height='10' fill='#E01010' fill-opacity='0.5' stroke='#1010E0'/>
  <rect x='14' y='2' width='10' height='10' class='Green' fill='#039C23'/>
</svg>");
            SvgImageEditingHelper.ColorizeToPaletteColors(image);
            var recoloured = image.Root.Elements[0];
            Assert.Equal("Red", recoloured.StyleName);
            Assert.Equal("#D11C1C", recoloured.Fill);
            // Compared to two decimal places, this shows that recolouring keeps fill-opacity while
            // replacing the fill colour.
            Assert.Equal(0.5, recoloured.FillOpacity, 2);
            Assert.Equal("#1177D7", recoloured.Stroke);
            Assert.Equal("Green", image.Root.Elements[1].StyleName);
            Assert.Equal("#039C23", image.Root.Elements[1].Fill);
        }

        [Fact]
        public void ViewBoxEditsKeepThePicture() {
            var image = SvgTestData.Parse(SvgTestData.Icon);
            var content = SvgImageEditingHelper.GetContentRect(image);
            // The red square starts at 4,4 and the circle at 24,24 with radius 4 ends at 28,28.
            // Their union gives 4..28 on both axes, a 24x24 rectangle; the line at y=6 lies inside
            // it.
            Assert.Equal(new RectangleF(4, 4, 24, 24), content);

            var cropped = SvgImageEditingHelper.AdjustViewBoxToRect(image, content);
            Assert.Equal(new RectangleF(4, 4, 24, 24), SvgImageEditingHelper.GetViewBoxRect(cropped));

            // Parsing afresh makes scaling start from the 0 0 32 32 view box, whatever the crop
            // did to image.
            image = SvgTestData.Parse(SvgTestData.Icon);
            var scaled = SvgImageEditingHelper.Scale(image, new SizeF(2, 2));
            Assert.Equal(new RectangleF(0, 0, 64, 64), SvgImageEditingHelper.GetViewBoxRect(scaled));
            // Both renderings are 32 px wide, so doubling the shapes together with the view box
            // must leave the pixel at 8,8 in the red square unchanged.
            using(var before = SvgTestData.Render(image, 32))
            using(var after = SvgTestData.Render(scaled, 32))
                Assert.Equal(before.GetPixel(8, 8), after.GetPixel(8, 8));

            // The asserts show a horizontal mirror: the red square at x 4..12 moves to 20..28, so
            // 24,8 turns red and 8,8 has zero alpha.
            var flipped = SvgImageEditingHelper.Flip(image);
            using(var bitmap = SvgTestData.Render(flipped, 32)) {
                Assert.Equal(Color.FromArgb(255, 0, 0).ToArgb(), bitmap.GetPixel(24, 8).ToArgb());
                Assert.Equal(0, bitmap.GetPixel(8, 8).A);
            }
        }

        [Fact]
        public void ColorCellsArePaletteSwatchesAndPatterns() {
            using(var cache = new ColorCellImageCache(new Size(16, 16))) {
                var images = cache.GetColorImages();
                // The keys must be the default palette's colour names in palette order, followed
                // by the custom-colour id.
                Assert.Equal(IconPalettes.Default.Colors.Select(c => c.Name).Concat(new[] { ColorCellImageCache.CustomColorId }), images.Keys);
                Assert.Equal(IconPalettes.GetPaletteColorByStyle(IconPalettes.DefaultPaletteId, "Red").ToArgb(), ((Bitmap)images["Red"]).GetPixel(8, 8).ToArgb());
                var pattern = (Bitmap)images["Transparent"];
                // The Transparent cell is a pattern, not a flat swatch, so two pixels on the same
                // row differ.
                Assert.NotEqual(pattern.GetPixel(5, 5), pattern.GetPixel(9, 5));
            }
        }
    }
}
