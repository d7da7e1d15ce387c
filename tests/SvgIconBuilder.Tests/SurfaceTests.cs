/*
 * Tests the icon editing surface, hosted in a form of its own. It covers how an added SVG icon
 * splits into shapes, where badges go, what a click selects, what gets drawn and when the icon can
 * be saved. Each test builds a Host, which selects a fresh service context before making the
 * surface. It drives the surface through its icon service or through protected mouse and key
 * handlers called by reflection. Bitmap comparisons allow for small rendering differences by
 * counting only pixels whose channels differ by more than 48.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.Utils.Svg;
using DevExpress.XtraDiagram;
using SvgIconBuilder.Components;
using SvgIconBuilder.Utils;
using Xunit;

namespace SvgIconBuilder.Tests {
    public class SurfaceTests {
        /// <summary>
        /// Three drawn leaves (one in a group, a ring: a stroked circle) and one that draws nothing;
        /// the drawn content spans 2..30 on both axes, so the default 2-unit margin keeps every part
        /// where it is.
        /// </summary>
        const string Icon = @"<svg xmlns='http://www.w3.org/2000/svg' viewBox='0 0 32 32'>
  <rect x='2' y='2' width='12' height='12' fill='#D11C1C'/>
  <g><circle cx='23' cy='9' r='4' fill='none' stroke='#1177D7' stroke-width='2'/></g>
  <rect x='3' y='19' width='26' height='10' fill='#FFB115' stroke='#727272' stroke-width='2'/>
  <rect x='0' y='0' width='5' height='5' fill='none'/>
</svg>";
        /// <summary>
        /// A 16-unit badge whose circle spans 2..14 on both axes.
        /// </summary>
        const string Badge = @"<svg xmlns='http://www.w3.org/2000/svg' viewBox='0 0 16 16'><circle cx='8' cy='8' r='6' class='Green'/></svg>";

        /// <summary>A surface on a form, in its own service context, as the builder page holds it.</summary>
        sealed class Host : IDisposable {
            readonly ApplicationServiceContext context = new ApplicationServiceContext();
            /// <summary>
            /// At 320 pixels square, a 32-unit viewport fits at a zoom factor of 10.
            /// </summary>
            readonly Form form = new Form { ClientSize = new Size(320, 320) };
            public readonly SvgIconSurface Surface;

            public Host() {
                // The surface registers its icon service in the context selected when it is made.
                context.Select();
                Surface = new SvgIconSurface { Dock = DockStyle.Fill, PlaceholderText = "Drop an icon here" };
                form.Controls.Add(Surface);
                form.Show();
                Application.DoEvents();
            }
            /// <summary>
            /// Shortcut to the icon management service the surface registered.
            /// </summary>
            public SvgIconManagementService Service { get { return Surface.IconService; } }
            public void Click(PointF logicPoint) {
                // Maps a logical point to display pixels through a zero-size rectangle and rounds
                // it; at zoom 10, (16, 24) lands near (160, 240).
                var display = Surface.ViewInfo.LogicalRectToDisplayRect(new RectangleF(logicPoint, SizeF.Empty)).Location;
                var args = new MouseEventArgs(MouseButtons.Left, 1, (int)Math.Round(display.X), (int)Math.Round(display.Y), 0);
                // Down, up and click in that order, all at the same point.
                foreach(var name in new[] { "OnMouseDown", "OnMouseUp", "OnMouseClick" })
                    Invoke(name, args);
            }
            public void PressKeys(Keys keys) {
                Invoke("OnKeyDown", new KeyEventArgs(keys));
            }
            void Invoke(string method, EventArgs args) {
                // Handlers are looked up on Control with the exact argument type, so KeyEventArgs
                // picks OnKeyDown(KeyEventArgs).
                typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { args.GetType() }, null).Invoke(Surface, new object[] { args });
            }
            public Bitmap Paint() {
                var bitmap = new Bitmap(Surface.Width, Surface.Height);
                // Renders the surface into a bitmap of its current size.
                Surface.DrawToBitmap(bitmap, new Rectangle(Point.Empty, bitmap.Size));
                return bitmap;
            }
            public void Dispose() {
                form.Dispose();
                context.Dispose();
            }
        }

        [Fact]
        public void AnIconIsSplitIntoOneShapePerDrawnLeafAtItsDrawnBounds() {
            using(var host = new Host()) {
                // With true the icon becomes the main one in the Center area; false, as below,
                // adds a badge.
                host.Service.AddIcon(SvgTestData.Parse(Icon), true);
                var container = (SvgElementContainer)host.Surface.Items.Single();
                Assert.Equal(IconArea.Center, container.Area);
                // The 32-unit view box becomes the viewport and turns the grid on.
                Assert.Equal(new RectangleF(0, 0, 32, 32), host.Surface.ViewPort);
                Assert.True(host.Surface.OptionsView.ShowGrid);
                // The unfilled rect draws nothing and gets no shape, so the three drawn leaves
                // give three shapes.
                var bounds = container.Items.Select(x => x.Bounds).ToArray();
                Assert.Equal(3, bounds.Length);
                AssertClose(new RectangleF(2, 2, 12, 12), bounds[0]);
                // Stroke widens bounds by half its width: ring centre 23, radius 4 plus 1 gives
                // 18..28; the framed rect 3..29 by 19..29 becomes 2..30 by 18..30.
                AssertClose(new RectangleF(18, 4, 10, 10), bounds[1]);
                AssertClose(new RectangleF(2, 18, 28, 12), bounds[2]);
                // The viewport is fitted: 32 units fill the 320-pixel surface.
                Assert.Equal(10f, host.Surface.OptionsView.ZoomFactor, 3);
            }
        }

        [Fact]
        public void CreateIconDrawsWhatWasAdded() {
            using(var host = new Host()) {
                var input = SvgTestData.Parse(Icon);
                host.Service.AddIcon(input, true);
                // Both renders are 32 pixels with the default palette; at most 4 pixels may differ
                // beyond the tolerance.
                using(var before = SvgTestData.Render(input, 32, IconPalettes.Default))
                using(var after = SvgTestData.Render(host.Service.CreateIcon(), 32, IconPalettes.Default))
                    Assert.True(CountDifferentPixels(before, after) <= 4);
            }
        }

        [Fact]
        public void BadgesTakeTheFreeCornersInTurnAndReplaceTheLastInOneUndoStep() {
            using(var host = new Host()) {
                host.Service.AddIcon(SvgTestData.Parse(Icon), true);
                // Four badges fill the corners in the order BottomRight, BottomLeft, TopLeft,
                // TopRight.
                for(int i = 0; i < 4; i++)
                    host.Service.AddIcon(SvgTestData.Parse(Badge), false);
                var areas = host.Surface.Items.Cast<SvgElementContainer>().Select(x => x.Area).ToArray();
                Assert.Equal(new[] { IconArea.Center, IconArea.BottomRight, IconArea.BottomLeft, IconArea.TopLeft, IconArea.TopRight }, areas);
                // A badge takes a quarter of the 32-unit viewport: BottomRight spans 16..32 on
                // both axes.
                AssertClose(new RectangleF(16, 16, 16, 16), host.Surface.Items[1].Bounds);
                // A badge 32 pixels wide with a 16-unit view box keeps its circle at 2..14 in its quarter.
                host.Service.AddIcon(SvgTestData.Parse(Badge.Replace("viewBox", "width='32' height='32' viewBox")), false);
                AssertClose(new RectangleF(2, 2, 12, 12), ((SvgElementContainer)host.Surface.Items[1]).Items.Single().Bounds);
                // Ctrl+Z takes back that replacement before the next check.
                host.PressKeys(Keys.Control | Keys.Z);

                var replaced = host.Surface.Items[1];
                // With every corner taken, a new badge replaces the one at BottomRight instead of
                // adding a sixth item.
                host.Service.AddIcon(SvgTestData.Parse(Badge), false);
                Assert.Equal(5, host.Surface.Items.Count);
                Assert.NotSame(replaced, host.Surface.Items[1]);
                Assert.Equal(IconArea.BottomRight, ((SvgElementContainer)host.Surface.Items[1]).Area);

                // One undo restores the replaced badge in its place, so the removal and the
                // insertion form a single step.
                host.PressKeys(Keys.Control | Keys.Z);
                Assert.Equal(5, host.Surface.Items.Count);
                Assert.Same(replaced, host.Surface.Items[1]);
            }
        }

        [Fact]
        public void AClickSelectsTheIconAndAClickOnTheSelectedIconItsElementOrOutline() {
            using(var host = new Host()) {
                host.Service.AddIcon(SvgTestData.Parse(Icon), true);
                var container = (SvgElementContainer)host.Surface.Items.Single();
                var framed = (SvgElementShape)container.Items[2];
                // (31, 31) lies inside the viewport but on no shape, since the framed rect ends at
                // 30, so the diagram root is selected.
                host.Click(new PointF(31, 31));
                Assert.IsType<DiagramRoot>(host.Surface.SelectedItems.Single());
                Bitmap unselected = host.Paint();

                // The first click on an element selects its whole container; a second click at the
                // same point goes down to the element.
                host.Click(new PointF(16, 24));
                Assert.Same(container, host.Surface.SelectedItems.Single());
                host.Paint().Dispose();
                Assert.Same(container, host.Surface.SelectionInfo.SelectedItem);

                host.Click(new PointF(16, 24));
                Assert.Same(framed, host.Surface.SelectedItems.Single());
                using(var selected = host.Paint()) {
                    Assert.Same(framed, host.Surface.SelectionInfo.SelectedItem);
                    Assert.Equal(SvgElementSelectionType.Element, host.Surface.SelectionInfo.SelectionType);
                    // The hatch covers the selected element.
                    var rect = Rectangle.Round(host.Surface.ViewInfo.LogicalRectToDisplayRect(new RectangleF(4, 20, 24, 8)));
                    Assert.True(CountDifferentPixels(unselected, selected, rect) > 0);
                }
                unselected.Dispose();

                // The ring's outline is its stroke, 3 to 5 units from the centre, not the hole.
                host.Click(new PointF(27.6f, 9));
                host.Paint().Dispose();
                Assert.Equal(SvgElementSelectionType.Outline, host.Surface.SelectionInfo.SelectionType);
                host.Click(new PointF(23, 9));
                host.Paint().Dispose();
                Assert.NotEqual(SvgElementSelectionType.Outline, host.Surface.SelectionInfo.SelectionType);
            }
        }

        [Fact]
        public void AnIconCanBeSavedOnlyAfterAnEditUntilTheSurfaceIsReset() {
            using(var host = new Host()) {
                // An empty surface cannot be saved; adding an icon enables saving, and Reset
                // clears the items, the grid and the flag.
                Assert.False(host.Service.CanSaveIcon);
                host.Service.AddIcon(SvgTestData.Parse(Icon), true);
                Assert.True(host.Service.CanSaveIcon);
                Assert.True(host.Service.Reset());
                Assert.False(host.Service.CanSaveIcon);
                Assert.Empty(host.Surface.Items);
                Assert.False(host.Surface.OptionsView.ShowGrid);
            }
        }

        /// <summary>
        /// A tolerance of 0.05 units on each of X, Y, Width and Height absorbs float rounding in
        /// the bounds.
        /// </summary>
        static void AssertClose(RectangleF expected, RectangleF actual) {
            Assert.True(Math.Abs(expected.X - actual.X) < 0.05 && Math.Abs(expected.Y - actual.Y) < 0.05
                && Math.Abs(expected.Width - actual.Width) < 0.05 && Math.Abs(expected.Height - actual.Height) < 0.05, $"expected {expected}, got {actual}");
        }
        /// <summary>
        /// Compares the whole bitmap unless an area is given; both bitmaps must cover that area.
        /// </summary>
        static int CountDifferentPixels(Bitmap a, Bitmap b, Rectangle? area = null) {
            var rect = area ?? new Rectangle(Point.Empty, a.Size);
            int count = 0;
            for(int x = rect.Left; x < rect.Right; x++)
                for(int y = rect.Top; y < rect.Bottom; y++) {
                    Color p = a.GetPixel(x, y), q = b.GetPixel(x, y);
                    // A pixel counts only when its largest difference over R, G, B and A exceeds
                    // 48, so small antialiasing shifts are ignored.
                    if(Math.Max(Math.Max(Math.Abs(p.R - q.R), Math.Abs(p.G - q.G)), Math.Max(Math.Abs(p.B - q.B), Math.Abs(p.A - q.A))) > 48)
                        count++;
                }
            return count;
        }
    }
}
