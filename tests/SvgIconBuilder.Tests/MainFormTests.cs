using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.Utils.Svg;
using DevExpress.XtraBars.Navigation;
using DevExpress.XtraBars.Ribbon;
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
    
        static void Invoke(Control control, string method, EventArgs e) {
            typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });
        }
        /// <summary>
        /// Points at the gallery's first item, presses and moves a few pixels, which starts the drag; the
        /// drag follows the pointer to the screen point (the item itself when null; moved by a pixel
        /// there, so the target sees the drag over it) and, with a release point, on to that point on
        /// the client. The gallery's QueryContinueDrag then says the button is up, which drops: on the
        /// second query without a client, else once the client has seen the drag at the last point (a
        /// status left from an earlier drag may answer first), and then waits for the client's drop.
        /// Gives what the program wrote meanwhile.
        /// </summary>
        static string DragFromGallery(SvgIconGalleryControl gallery, Point? screenPoint, Control client = null, Point? releasePoint = null) {
            var item = gallery.Gallery.Groups.SelectMany(g => g.Items.GetVisibleItems().Cast<GalleryItem>()).First();
            var bounds = gallery.Gallery.ViewInfoCore.GetItemBounds(item);
            var start = new Point(bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2);
            var target = screenPoint ?? gallery.Client.PointToScreen(start);
            var last = releasePoint.HasValue ? client.PointToScreen(releasePoint.Value) : new Point(target.X + 1, target.Y);
            int queries = 0, dropAt = client == null ? 2 : 0;
            bool dropped = client == null;
            DragEventHandler over = (s, e) => { if(dropAt == 0 && e.X == last.X && e.Y == last.Y) dropAt = queries + 1; };
            DragEventHandler drop = (s, e) => dropped = true;
            QueryContinueDragEventHandler release = (s, e) => {
                if(++queries == 1)
                    Cursor.Position = new Point(target.X + 1, target.Y);
                else if(queries == 2 && releasePoint.HasValue)
                    Cursor.Position = last;
                else if(queries == dropAt || queries == 100)
                    e.Action = DragAction.Drop;
            };
            var output = new StringWriter();
            TextWriter outWriter = Console.Out, errorWriter = Console.Error;
            Console.SetOut(output);
            Console.SetError(output);
            gallery.QueryContinueDrag += release;
            if(client != null) {
                client.DragOver += over;
                client.DragDrop += drop;
            }
            Cursor.Position = target;
            Invoke(gallery.Client, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, start.X, start.Y, 0));
            Invoke(gallery.Client, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, start.X, start.Y, 0));
            Invoke(gallery.Client, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, start.X, start.Y, 0));
            Invoke(gallery.Client, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, start.X + 5, start.Y + 5, 0));
            // The drop reaches the client as a message of its own, which may come after the drag has ended.
            var until = DateTime.Now.AddSeconds(5);
            do Application.DoEvents(); while(!dropped && DateTime.Now < until);
            gallery.QueryContinueDrag -= release;
            if(client != null) {
                client.DragOver -= over;
                client.DragDrop -= drop;
            }
            Console.SetOut(outWriter);
            Console.SetError(errorWriter);
            return output.ToString();
        }

        [Fact]
        public void GalleryItemsDroppedOnTheSurfaceTakeTheirAreaAndAReleaseOverTheGalleryDropsNothing() {
            using(var form = new MainForm()) {
                form.Show();
                Application.DoEvents();
                var builder = All(form).OfType<SvgIconBuilderFrame>().Single();
                var surface = builder.SvgIconSurface;
                surface.IconService.AddIcon(SvgTestData.Parse(SvgTestData.Icon), true);
                var added = surface.Items.Single();
                var viewport = surface.ViewInfo.LogicalRectToDisplayRect(surface.ViewPort);
                var topRight = surface.PointToScreen(Point.Round(new PointF(viewport.Right - viewport.Width / 4, viewport.Top + viewport.Height / 4)));

                // An icon replaces the Center icon; a badge takes the quadrant under the pointer.
                Assert.DoesNotContain("Exception", DragFromGallery(builder.iconGallery, surface.PointToScreen(Point.Round(viewport.Location)), surface));
                Assert.NotSame(added, surface.Items.Single());
                Assert.DoesNotContain("Exception", DragFromGallery(builder.actionIconGallery, topRight, surface));
                Assert.NotNull(surface.IconService.GetIconContainerByArea(IconArea.TopRight));
                // Mono sends the pressed gallery a move on release, before the drop.
                Assert.DoesNotContain("Exception", DragFromGallery(builder.iconGallery, null));
                Assert.Equal(2, surface.Items.Count);
                // A badge dragged over the one at TopRight, which hides it, and released on the surface
                // beside the viewport, adds nothing and shows the hidden badge again.
                var badge = surface.IconService.GetIconContainerByArea(IconArea.TopRight);
                Assert.DoesNotContain("Exception", DragFromGallery(builder.actionIconGallery, topRight, surface, new Point(2, 2)));
                Assert.Equal(2, surface.Items.Count);
                Assert.True(badge.Controller.IsVisible);

                // A drag called off with Escape (Mono still sends its drop, to no target) leaves
                // no source behind for a drag from another program.
                QueryContinueDragEventHandler escape = (s, e) => e.Action = DragAction.Cancel;
                builder.iconGallery.QueryContinueDrag += escape;
                DragFromGallery(builder.iconGallery, topRight);
                builder.iconGallery.QueryContinueDrag -= escape;
                var text = new DragEventArgs(new DataObject("text"), 0, topRight.X, topRight.Y, DragDropEffects.All, DragDropEffects.None);
                Invoke(surface, "OnDragEnter", text);
                Invoke(surface, "OnDragOver", text);
                Assert.Equal(DragDropEffects.None, text.Effect);
            }
        }
    }
}
