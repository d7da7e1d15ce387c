using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.Utils.Svg;
using DevExpress.XtraBars.Navigation;
using SvgIconBuilder.Components;
using SvgIconBuilder.Frames;
using Xunit;

namespace SvgIconBuilder.Tests {
    public class MainFormTests {
        internal static IEnumerable<Control> All(Control root) {
            foreach(Control child in root.Controls) {
                yield return child;
                foreach(var descendant in All(child))
                    yield return descendant;
            }
        }

        [Fact]
        public void TheMainWindowOpensWithItsThreePagesAndTheBuilder() {
            using(var form = new MainForm()) {
                form.Show();
                Application.DoEvents();
                var frame = All(form).OfType<NavigationFrame>().Single();
                Assert.Equal(3, frame.Pages.Cast<NavigationPageBase>().Count());
                var builder = All(form).OfType<SvgIconBuilderFrame>().Single();
                Assert.NotNull(builder.SvgIconSurface);
                Assert.Equal(2, All(builder).OfType<SvgIconGalleryControl>().Count());
                Assert.Single(All(form).OfType<SvgIconPreviewFrame>());
                Assert.Single(All(form).OfType<SettingsFrame>());
            }
        }
    
        static void ClickHeaderButton(MainForm form, string tag) {
            form.Refresh();
            var button = form.CustomHeaderButtons.First(b => Equals(b.Tag, tag));
            var bounds = button.ButtonPanel.Cast<FormCaptionCustomButtonInfo>().First(i => i.Owner == button).Bounds;
            var args = new MouseEventArgs(MouseButtons.Left, 1, bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2, 0);
            foreach(var name in new[] { "OnMouseDown", "OnMouseUp" })
                typeof(Control).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { args });
        }

        [Fact]
        public void HeaderButtonsSwitchPagesAndThePreviewFollowsTheIcon() {
            using(var form = new MainForm()) {
                form.Show();
                Application.DoEvents();
                var frame = All(form).OfType<NavigationFrame>().Single();
                var pages = frame.Pages.Cast<NavigationPageBase>().ToArray();
                var builder = All(form).OfType<SvgIconBuilderFrame>().Single();
                var preview = All(form).OfType<SvgIconPreviewFrame>().Single();
                var previewButton = form.CustomHeaderButtons.First(b => Equals(b.Tag, "previewButton"));

                ClickHeaderButton(form, "settingsButton");
                ClickHeaderButton(form, "settingsButton");
                ClickHeaderButton(form, "previewButton");
                Assert.Same(pages[2], frame.SelectedPage);
                Assert.Equal(new[] { false, false, true, false }, form.CustomHeaderButtons.Select(b => b.Checked));
                Assert.False(previewButton.Enabled);
                Assert.Null(builder.PreviewIcon);

                SvgImage icon;
                using(var stream = new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(SvgTestData.Icon)))
                    icon = SvgImage.FromStream(stream);
                builder.SvgIconSurface.IconService.AddIcon(icon, true);
                Assert.True(previewButton.Enabled);
                Assert.NotNull(builder.PreviewIcon);

                ClickHeaderButton(form, "previewButton");
                Assert.Same(pages[1], frame.SelectedPage);
                Assert.Same(builder.PreviewIcon, preview.Icon);

                Assert.True(builder.SvgIconSurface.IconService.Reset(false));
                Assert.Null(builder.PreviewIcon);
                Assert.False(previewButton.Enabled);
            }
        }
    
        [Fact]
        public void ADropOnTheSurfacePutsABadgeInTheQuadrantUnderThePointer() {
            using(var form = new MainForm()) {
                form.Show();
                Application.DoEvents();
                var surface = All(form).OfType<SvgIconBuilderFrame>().Single().SvgIconSurface;
                SvgImage icon;
                using(var stream = new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(SvgTestData.Icon)))
                    icon = SvgImage.FromStream(stream);
                IconArea? area;
                Assert.Null(surface.GetDragIconPreviewRect(icon, false, Point.Empty, out area));
                surface.IconService.AddIcon(icon, true);
                var viewport = surface.ViewInfo.LogicalRectToDisplayRect(surface.ViewPort);
                var topRight = Point.Round(new PointF(viewport.Right - viewport.Width / 4, viewport.Top + viewport.Height / 4));
                var preview = surface.GetDragIconPreviewRect(icon, false, topRight, out area);
                Assert.Equal(IconArea.TopRight, area);
                Assert.True(preview.Value.Contains(topRight));
                surface.IconService.AddIcon(icon, area.Value);
                Assert.NotNull(surface.IconService.GetIconContainerByArea(IconArea.TopRight));
            }
        }
    }
}
