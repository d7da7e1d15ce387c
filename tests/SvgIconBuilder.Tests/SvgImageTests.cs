using System.Drawing;
using System.IO;
using System.Linq;
using DevExpress.Utils.Svg;
using SvgIconBuilder.Utils;
using Xunit;

namespace SvgIconBuilder.Tests {
    public class SvgImageTests {
        static void AssertColor(Color expected, Color actual) {
            Assert.True(System.Math.Abs(expected.R - actual.R) < 8 && System.Math.Abs(expected.G - actual.G) < 8 && System.Math.Abs(expected.B - actual.B) < 8 && actual.A > 200,
                $"expected {expected}, got {actual}");
        }

        [Fact]
        public void RenderDrawsFillsStrokesStyleSheetsAndPaletteClasses() {
            var image = SvgTestData.Parse(SvgTestData.Icon);
            using(var bitmap = SvgTestData.Render(image, 64)) {
                AssertColor(Color.FromArgb(255, 0, 0), bitmap.GetPixel(16, 16));
                AssertColor(Color.FromArgb(0, 0, 255), bitmap.GetPixel(48, 48));
                AssertColor(Color.FromArgb(0, 255, 0), bitmap.GetPixel(48, 12));
                Assert.Equal(0, bitmap.GetPixel(2, 60).A);
            }
            using(var bitmap = SvgTestData.Render(image, 64, IconPalettes.Dark))
                AssertColor(IconPalettes.GetPaletteColorByStyle(IconPalettes.DarkPaletteId, "Blue"), bitmap.GetPixel(48, 48));
            var translucent = SvgTestData.Parse("<svg xmlns='http://www.w3.org/2000/svg' viewBox='0 0 8 8'><g fill='#FF0000' opacity='0.5'><rect x='1' y='1' width='6' height='6'/></g></svg>");
            using(var bitmap = SvgTestData.Render(translucent, 80))
                Assert.InRange(bitmap.GetPixel(40, 40).A, 100, 160);
        }

        [Fact]
        public void ASavedImageReadsBackAsTheSamePicture() {
            var image = SvgTestData.Parse(SvgTestData.Icon);
            string path = Path.GetTempFileName();
            try {
                image.Save(path);
                var reread = SvgImage.FromFile(path);
                using(var expected = SvgTestData.Render(image, 32))
                using(var actual = SvgTestData.Render(reread, 32))
                    for(int x = 0; x < 32; x++)
                        for(int y = 0; y < 32; y++)
                            Assert.Equal(expected.GetPixel(x, y), actual.GetPixel(x, y));
            }
            finally {
                File.Delete(path);
            }
        }

        [Fact]
        public void BoundsAreWhatIsDrawnAndPathsTheElementsOwnGeometry() {
            var image = SvgTestData.Parse(@"<svg xmlns='http://www.w3.org/2000/svg' width='64' height='64' viewBox='0 0 32 32'>
  <g transform='translate(10 0)'><rect x='2' y='4' width='6' height='8' fill='#FF0000'/></g>
  <rect x='0' y='0' width='30' height='30' fill='none'/>
  <defs><rect id='hidden' x='0' y='0' width='32' height='32'/></defs>
</svg>");
            var bitmap = new SvgBitmap(image);
            Assert.Equal(new RectangleF(12, 4, 6, 8), bitmap.GetBounds(false));
            Assert.Equal(new RectangleF(24, 8, 12, 16), bitmap.GetBounds(true));
            Assert.Equal(2, bitmap.Elements.Count);
            Assert.Equal(new RectangleF(2, 4, 6, 8), bitmap.Elements[0].GetPath(1d).GetBounds());
            Assert.Null(bitmap.Elements[0].GetPen(1d));
            Assert.True(new SvgBitmap(SvgTestData.Parse("<svg xmlns='http://www.w3.org/2000/svg' viewBox='0 0 8 8'><g/></svg>")).GetBounds(true).IsEmpty);
            var line = SvgTestData.Parse("<svg xmlns='http://www.w3.org/2000/svg' viewBox='0 0 32 32'><line x1='20' y1='6' x2='28' y2='6' stroke='#00FF00' stroke-width='2'/></svg>");
            Assert.Equal(new RectangleF(20, 5, 8, 2), new SvgBitmap(line).GetBounds(true));
        }
    }
}
