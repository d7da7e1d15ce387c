/*
 * Drives the builder page of the main window as a user would, through its command buttons, colour
 * gallery cells, context menu, mouse, keys and dialogs, and checks the icon the management service
 * composes or writes to disk. Each test gets a fresh MainForm that is shown and pumped once, the
 * surface of its single builder frame and its own temporary folder; Dispose tears these down and
 * fails the test if a dialog answer threw. Clicks and keys reach the controls by calling Control's
 * protected On... handlers through reflection. A modal dialog is answered by a timer armed before
 * the command that opens it, because that command does not return until the dialog closes.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.Utils.Svg;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using SvgIconBuilder.Components;
using SvgIconBuilder.Frames;
using SvgIconBuilder.Properties;
using SvgIconBuilder.Utils;
using Xunit;
using static SvgIconBuilder.Components.SvgIconSurfaceCommands;
using MessageBox = SvgIconBuilder.Components.MessageBox;

namespace SvgIconBuilder.Tests {
    /// <summary>The builder page's commands, run from its buttons, colour cells and context menu in the main window as Program opens it.</summary>
    public class CommandsTests : IDisposable {
        /// <summary>
        /// A red square at 2..14, a blue circle round 23,23, a green right-angled triangle at 18..28, 3..13
        /// and a white box with a grey frame at 2..14, 18..30: margins of 2, no symmetry.
        /// </summary>
        const string Icon = @"<svg xmlns='http://www.w3.org/2000/svg' viewBox='0 0 32 32'>
  <rect x='2' y='2' width='12' height='12' fill='#FF0000'/>
  <circle cx='23' cy='23' r='7' fill='#0000FF'/>
  <path d='M 18 3 L 28 3 L 18 13 Z' fill='#00FF00'/>
  <rect x='3' y='19' width='10' height='10' fill='#FFFFFF' stroke='#727272' stroke-width='2'/>
</svg>";
        /// <summary>
        /// Twice the 32-unit viewport of Icon and Chart, so adding it scales it by 0.5.
        /// </summary>
        const string LargeIcon = "<svg xmlns='http://www.w3.org/2000/svg' viewBox='0 0 64 64'><rect x='8' y='8' width='24' height='24' fill='#D11C1C'/><circle cx='44' cy='44' r='12' fill='#1177D7'/></svg>";
        const string Chart = "<svg xmlns='http://www.w3.org/2000/svg' viewBox='0 0 32 32'><rect x='5' y='14' width='6' height='13' fill='#1177D7'/><rect x='21' y='4' width='6' height='23' fill='#727272'/></svg>";
        /// <summary>
        /// A 16-unit circle, added with false next to an icon added with true.
        /// </summary>
        const string Badge = "<svg xmlns='http://www.w3.org/2000/svg' viewBox='0 0 16 16'><circle cx='8' cy='8' r='6' fill='#FFB115'/></svg>";
        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts from a new window and
        /// page.
        /// </summary>
        readonly MainForm form = new MainForm();
        readonly SvgIconSurface surface;
        /// <summary>
        /// Unique to each instance; it is created in the constructor and deleted with all its
        /// contents in Dispose.
        /// </summary>
        readonly string folder = Path.Combine(Path.GetTempPath(), "commands-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Set when a dialog answer throws, and checked last in Dispose, so a failure inside a
        /// modal window still fails the test after the cleanup has run.
        /// </summary>
        Exception dialogError;

        public CommandsTests() {
            form.Show();
            // Lets the shown window handle its pending messages before its controls are searched.
            Application.DoEvents();
            // Single throws unless the window holds exactly one builder frame.
            surface = MainFormTests.All(form).OfType<SvgIconBuilderFrame>().Single().SvgIconSurface;
            Directory.CreateDirectory(folder);
        }
        public void Dispose() {
            form.Dispose();
            Directory.Delete(folder, true);
            // Comes after the cleanup, so a failure here still leaves the window disposed and the
            // folder deleted.
            Assert.Null(dialogError);
        }
        SvgIconManagementService Service { get { return surface.IconService; } }

        /// <summary>
        /// Calls the protected handler of that name whose single parameter is exactly e's runtime
        /// type, for example OnMouseDown(MouseEventArgs). The call dispatches virtually, so a
        /// control's override runs. A type with no such overload makes GetMethod return null, and
        /// the call then throws.
        /// </summary>
        static void Invoke(Control control, string method, EventArgs e) {
            typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });
        }
        Control Button(string commandId) {
            // A button is known by the first tag item the application model gave it; Single throws
            // if no button, or more than one, carries the id.
            return MainFormTests.All(form).Single(c => c is ButtonBase && ApplicationModelHelper.GetTagItems(c).FirstOrDefault() == commandId);
        }
        void Click(string commandId) {
            Invoke(Button(commandId), "OnClick", EventArgs.Empty);
        }
        void ClickSurface(float x, float y) {
            // A zero-size rectangle turns a point in icon units into display pixels (8,8, for
            // example, lies inside the red square); the result is rounded to whole pixels.
            var point = surface.ViewInfo.LogicalRectToDisplayRect(new RectangleF(x, y, 0, 0)).Location;
            var args = new MouseEventArgs(MouseButtons.Left, 1, (int)Math.Round(point.X), (int)Math.Round(point.Y), 0);
            // Down, up and click, in the order a real left click raises them.
            foreach(var name in new[] { "OnMouseDown", "OnMouseUp", "OnMouseClick" })
                Invoke(surface, name, args);
            // The painting settles which part of the element (fill or outline) the click chose.
            surface.Refresh();
        }
        void Undo() {
            // Ctrl+Z goes through the surface's own key handler, as a key press would.
            Invoke(surface, "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.Z));
        }
        /// <summary>
        /// Answers the next modal window of type T (a message box, a folder browser) as answer says.
        /// A failure closes the window and is reported by Dispose.
        /// </summary>
        void AnswerNextDialog<T>(Action<T> answer) where T : Form {
            // A Windows Forms timer ticks on the UI thread, so it keeps firing inside the modal
            // loop of the dialog it waits for, polling every 50 ms.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) => {
                // The last visible modal form of type T is the one opened most recently.
                var dialog = Application.OpenForms.OfType<T>().LastOrDefault(x => x.Visible && x.Modal);
                if(dialog == null)
                    return;
                // Disposed before answering, so one timer answers one dialog, and no later tick
                // reaches the same window while answer runs.
                timer.Dispose();
                try {
                    answer(dialog);
                }
                catch(Exception error) {
                    dialogError = error;
                    // Closing the window lets the blocked command return, so the test goes on
                    // instead of hanging.
                    dialog.Close();
                }
            };
            timer.Start();
        }
        /// <summary>Clicks the button with the result (the folder browser's OK button tells it by its text only).</summary>
        static void ClickButton(Form dialog, DialogResult result) {
            // Picks the first visible button whose DialogResult or text matches; First throws if
            // none does.
            Invoke(MainFormTests.All(dialog).OfType<Button>().First(x => (x.DialogResult == result || x.Text == result.ToString()) && x.Visible), "OnClick", EventArgs.Empty);
        }
        static void PressKey(Form dialog, Keys key) {
            // A form runs ProcessDialogKey for Enter and Escape, so this acts as the accept or
            // cancel key would. The method is looked up on this program's MessageBox type, so
            // dialog has to be one.
            typeof(MessageBox).GetMethod("ProcessDialogKey", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dialog, new object[] { key });
        }
        static Bitmap Picture(SvgImage icon) {
            // At 32 pixels one pixel is one unit of a 32-unit icon, so the tests read colours at
            // icon coordinates such as 8,8.
            return SvgTestData.Render(icon, 32, IconPalettes.Default);
        }
        /// <summary>The centre of the red, green and blue parts of the icon, drawn at 64 pixels, in icon units.</summary>
        static PointF[] Centres(SvgImage icon) {
            // For each of the three parts this holds the sum of x, the sum of y and the pixel
            // count.
            var sums = new float[3, 3];
            using(var picture = SvgTestData.Render(icon, 64, IconPalettes.Default))
                for(int x = 0; x < 64; x++)
                    for(int y = 0; y < 64; y++) {
                        Color c = picture.GetPixel(x, y);
                        int[] channels = { c.R, c.G, c.B };
                        // A pixel counts for the first channel above 160, but only if the other
                        // two are at most 100 and alpha is at least 128; this leaves out the white
                        // fill, the grey frame and blended edges.
                        int part = Array.FindIndex(channels, v => v > 160);
                        if(c.A < 128 || part < 0 || channels.Where((v, i) => i != part).Any(v => v > 100))
                            continue;
                        // At 64 pixels each pixel is half a unit, so its centre is (x + 0.5) / 2;
                        // pixel 16,16, for example, adds 8.25 to x and 8.25 to y.
                        sums[part, 0] += (x + 0.5f) / 2;
                        sums[part, 1] += (y + 0.5f) / 2;
                        sums[part, 2]++;
                    }
            // A part with no pixels divides 0 by 0 and gives NaN, which AssertClose then rejects.
            return Enumerable.Range(0, 3).Select(i => new PointF(sums[i, 0] / sums[i, 2], sums[i, 1] / sums[i, 2])).ToArray();
        }
        static void AssertClose(PointF expected, PointF actual) {
            // Allows up to half a unit of difference on each axis.
            Assert.True(Math.Abs(expected.X - actual.X) < 0.5 && Math.Abs(expected.Y - actual.Y) < 0.5, $"expected {expected}, got {actual}");
        }
        static int Differences(Bitmap a, Bitmap b) {
            // Counts the pixels where any channel, alpha included, differs by more than 48; b must
            // be at least as large as a.
            int count = 0;
            for(int x = 0; x < a.Width; x++)
                for(int y = 0; y < a.Height; y++) {
                    Color p = a.GetPixel(x, y), q = b.GetPixel(x, y);
                    if(new[] { p.R - q.R, p.G - q.G, p.B - q.B, p.A - q.A }.Any(d => Math.Abs(d) > 48))
                        count++;
                }
            return count;
        }
        static void AssertColor(Color expected, Color actual) {
            // Alpha is not compared, and each colour channel may be off by up to 7.
            Assert.True(Math.Abs(expected.R - actual.R) < 8 && Math.Abs(expected.G - actual.G) < 8 && Math.Abs(expected.B - actual.B) < 8, $"expected {expected}, got {actual}");
        }

        /// <summary>x' = a x + b y + c, y' = d x + e y + f in icon units: Rotate turns left about the centre, Flip mirrors, a shift moves by 2 units in the X2 grid mode the page starts in and by 1 without it.</summary>
        [Theory]
        [InlineData(RotateCommandId, false, 0, 1, 0, -1, 0, 32)]
        [InlineData(FlipCommandId, false, -1, 0, 32, 0, 1, 0)]
        [InlineData(ShiftToLeftCommandId, false, 1, 0, -2, 0, 1, 0)]
        [InlineData(ShiftToDownCommandId, true, 1, 0, 0, 0, 1, 1)]
        public void ATransformButtonTurnsMovesOrMirrorsTheComposedIconInOneUndoStep(string commandId, bool toggleGrid, float a, float b, float c, float d, float e, float f) {
            Service.AddIcon(SvgTestData.Parse(Icon), true);
            // Toggling switches the grid from major to minor cells, which is why the down shift
            // moves by 1 unit.
            if(toggleGrid)
                Click(ToggleSnapToGridModeCommandId);
            Assert.Equal(toggleGrid ? SnapToGridMode.SnapToMinorCell : SnapToGridMode.SnapToMajorCell, surface.OptionsBehavior.SnapToGridMode);
            // For example, Rotate takes the red centre 8,8 to 8,24 (x' = y, y' = 32 - x), Flip
            // takes it to 24,8, and the left shift takes it to 6,8.
            var before = Centres(Service.CreateIcon());
            Click(commandId);
            var after = Centres(Service.CreateIcon());
            for(int i = 0; i < 3; i++)
                AssertClose(new PointF(a * before[i].X + b * before[i].Y + c, d * before[i].X + e * before[i].Y + f), after[i]);
            // A single Undo has to restore every centre, which shows the command is one undo step.
            Undo();
            var undone = Centres(Service.CreateIcon());
            for(int i = 0; i < 3; i++)
                AssertClose(before[i], undone[i]);
        }

        [Fact]
        public void OnlyASelectionEnablesTheTransformsAndTheContextMenuReordersAndRemovesInOneUndoStepEach() {
            // Nothing is on the surface yet, so the transforms are off.
            Assert.False(Button(RotateCommandId).Enabled);
            Service.AddIcon(SvgTestData.Parse(Icon), true);
            Service.AddIcon(SvgTestData.Parse(Badge), false);
            var center = surface.Items[0];
            var badge = surface.Items[1];
            // The icon added last, with false, is the one selected.
            Assert.Same(badge, surface.SelectedItems.Single());
            Assert.True(new[] { RotateCommandId, FlipCommandId, RemoveCommandId, ShiftToUpCommandId }.All(id => Button(id).Enabled));

            var menu = surface.ContextMenu;
            // Updates which items are visible for the current selection before they are read.
            menu.ValidateMenuItems();
            // Menu items are found by their Tag, which holds the surface's command object.
            Func<string, DevExpress.Utils.Menu.DXMenuItem> item = id => menu.Items.Single(x => x.Tag == surface.Commands[id]);
            Assert.Equal(new[] { "Rotate", "Flip", "Bring Forward", "Send Backward", "Remove" }, menu.Items.Where(x => x.Visible).Select(x => x.Caption));
            // Send Backward swaps the two icons in Items, and Bring Forward swaps them back.
            item(SendBackwardCommandId).PerformClick();
            Assert.Equal(new[] { badge, center }, surface.Items);
            item(BringForwardCommandId).PerformClick();
            Assert.Equal(new[] { center, badge }, surface.Items);
            // Undo reverts only Bring Forward, so the order left by Send Backward returns.
            Undo();
            Assert.Equal(new[] { badge, center }, surface.Items);

            item(RemoveCommandId).PerformClick();
            Assert.Equal(new[] { center }, surface.Items);
            // Removing the selected badge leaves no selection, which turns off the transforms and
            // hides every menu item.
            Assert.False(Button(RotateCommandId).Enabled);
            menu.ValidateMenuItems();
            Assert.DoesNotContain(menu.Items, x => x.Visible);
            // Undo puts the badge back at its old index.
            Undo();
            Assert.Equal(new[] { badge, center }, surface.Items);
        }

        [Fact]
        public void PaletteAndCustomColoursReachTheSavedIconWhichReopensAsTheSamePicture() {
            Service.AddIcon(SvgTestData.Parse(Icon), true);
            // The gallery belongs to the window's single colour gallery control, and its cells are
            // known by their Tag.
            var gallery = MainFormTests.All(form).OfType<SvgColorGalleryControl>().Single().Gallery;
            Func<string, GalleryItem> cell = tag => gallery.Groups.SelectMany(g => g.Items.Cast<GalleryItem>()).Single(x => Equals(x.Tag, tag));
            // Two clicks at 8,8 select the red square itself, as the next assertion checks, so the
            // palette colour goes to its fill.
            ClickSurface(8, 8);
            ClickSurface(8, 8);
            Assert.Equal(SvgElementSelectionType.Element, surface.SelectionInfo.SelectionType);
            gallery.OnItemClick(cell("Green"));
            Assert.True(cell("Green").Checked);

            ClickSurface(23, 23);
            // Armed before the custom colour click, which waits while its message box with a
            // colour picker is open; the answer sets 0x12, 0x34, 0x56 and accepts with Enter.
            AnswerNextDialog<MessageBox>(box => {
                MainFormTests.All(box).OfType<ColorPickDialogControl>().Single().Color = Color.FromArgb(0x12, 0x34, 0x56);
                PressKey(box, Keys.Enter);
            });
            gallery.OnItemClick(cell(ColorCellImageCache.CustomColorId));

            // 8,19 lies on the top edge of the white box's 2-unit frame (18 to 20), so the outline
            // is selected and Red comes from the stroke palette.
            ClickSurface(8, 19);
            Assert.Equal(SvgElementSelectionType.Outline, surface.SelectionInfo.SelectionType);
            gallery.OnItemClick(cell("Red"));

            Service.FileName = Path.Combine(folder, "colours.svg");
            // Saving clears the unsaved state, which disables Save.
            Click(SaveCommandId);
            Assert.False(Button(SaveCommandId).Enabled);
            SvgImage saved = SvgImage.FromFile(Service.FileName);
            // Read back and drawn at 32 pixels, the three clicked points show the chosen fill,
            // custom and stroke colours.
            using(var picture = Picture(saved)) {
                AssertColor(IconPalettes.GetPaletteColorByStyle(IconPalettes.DefaultPaletteId, "Green"), picture.GetPixel(8, 8));
                AssertColor(Color.FromArgb(0x12, 0x34, 0x56), picture.GetPixel(23, 23));
                AssertColor(IconPalettes.GetPaletteColorByStyle(IconPalettes.StrokePaletteId, "Red"), picture.GetPixel(8, 19));
                // The saved file and the composed icon may differ in at most 2 pixels.
                using(var composed = Picture(Service.CreateIcon()))
                    Assert.True(Differences(composed, picture) <= 2);
            }
        }

        [Fact]
        public void TheMarginButtonsPadTheCenterIconAndTheCheckedOneFollowsIt() {
            // Bars of 22x23 units with their own margins of 5 across and 4 on top; a non-embedded
            // icon gets 2 when it is added, centred across.
            Service.AddIcon(SvgTestData.Parse(Chart), true);
            // The three margin buttons, in this order: padding, fit to viewport, original padding.
            var buttons = new[] { SetIconPaddingCommandId, FitIconToViewportCommandId, SetIconOriginalPaddingCommandId }.Select(id => (CheckButton)Button(id)).ToArray();
            Func<float> margin = () => SvgImageAdjustmentHelper.GetImageContentPadding(Service.CreateIcon()).Top;
            Action<float> assertCentred = top => {
                var padding = SvgImageAdjustmentHelper.GetImageContentPadding(Service.CreateIcon());
                Assert.Equal(top, padding.Top, 1);
                Assert.Equal(top, padding.Bottom, 1);
                Assert.Equal(padding.Left, padding.Right, 1);
            };
            // The margins are 2 at top and bottom with equal sides, and only the first button is
            // checked.
            assertCentred(2f);
            Assert.Equal(new[] { true, false, false }, buttons.Select(b => b.Checked));

            // Fit removes the margins.
            Click(FitIconToViewportCommandId);
            assertCentred(0f);
            Assert.Equal(new[] { false, true, false }, buttons.Select(b => b.Checked));
            // Original padding brings back the chart's own margins, whose top is 4.
            Click(SetIconOriginalPaddingCommandId);
            Assert.Equal(4f, margin(), 1);
            Assert.Equal(new[] { false, false, true }, buttons.Select(b => b.Checked));
            // Undo returns to the fitted state, with a margin of 0.
            Undo();
            Assert.Equal(0f, margin(), 1);

            // Only the Center icon has margins to set.
            Service.AddIcon(SvgTestData.Parse(Badge), false);
            Assert.False(buttons.Any(b => b.Enabled));
        }

        [Fact]
        public void AnIconScaledOnImportIsSavedToAFolderAtBothSizes() {
            // A 64-unit icon is scaled by 0.5 into the 32-unit viewport.
            Service.AddIcon(SvgTestData.Parse(LargeIcon), true);
            // With a folder as FileName, SaveIcon writes into that folder and names the files
            // after it.
            var target = Directory.CreateDirectory(Path.Combine(folder, "Shapes")).FullName;
            Service.FileName = target;
            Service.SaveIcon();
            // Shapes.svg is at the viewport size and Shapes_64x64.svg at the source size.
            Assert.Equal(new[] { "Shapes.svg", "Shapes_64x64.svg" }, Directory.GetFiles(target).Select(Path.GetFileName).OrderBy(x => x));
            var viewportSize = SvgImage.FromFile(Path.Combine(target, "Shapes.svg"));
            var sourceSize = SvgImage.FromFile(Path.Combine(target, "Shapes_64x64.svg"));
            Assert.Equal(new SizeF(64, 64), new SizeF(sourceSize.Width, sourceSize.Height));
            // Both files, drawn at 32 pixels, match the composed icon; the 64-unit one, scaled
            // down when rendered, may differ in up to 6 pixels.
            using(var composed = Picture(Service.CreateIcon()))
            using(var first = Picture(viewportSize))
            using(var second = Picture(sourceSize)) {
                Assert.True(Differences(composed, first) <= 2);
                Assert.True(Differences(composed, second) <= 6);
            }

            // "Source Size" alone writes one file at the source size.
            var dialogId = typeof(SvgIconManagementService).GetField("requestIconSizesDialogId", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Service);
            // The size dialog is taken from the dialog service by that id, and its Source Size
            // option is checked before SaveIcon.
            var sizes = Service.DialogService.Query<ActionChoiceDialog>(dialogId).GetClientControl<IconSizeSelectionDialogControl>();
            MainFormTests.All(sizes).OfType<RadioButton>().Single(x => x.Text.StartsWith("Source Size")).Checked = true;
            // A file path rather than a folder gives a single file at that path.
            Service.FileName = Path.Combine(folder, "source.svg");
            Service.SaveIcon();
            var single = SvgImage.FromFile(Service.FileName);
            Assert.Equal(new SizeF(64, 64), new SizeF(single.Width, single.Height));
        }

        [Fact]
        public void TheNewIconButtonAsksFirstEscapeKeepsTheIconAndSaveSavesItBeforeClearing() {
            Service.AddIcon(SvgTestData.Parse(Icon), true);
            // Escape declines: the dialog's CANCEL, not its NO.
            AnswerNextDialog<MessageBox>(box => PressKey(box, Keys.Escape));
            // The timer armed just before answers the box, since the click waits for it.
            Click(ResetCommandId);
            Assert.Single(surface.Items);

            Service.FileName = Path.Combine(folder, "kept.svg");
            // With a file name set, the box's text names the file, and Yes leads to the file being
            // written before the surface is cleared.
            AnswerNextDialog<MessageBox>(box => {
                Assert.Contains(MainFormTests.All(box), x => x.Text.Contains("kept.svg"));
                ClickButton(box, DialogResult.Yes);
            });
            Click(ResetCommandId);
            Assert.Empty(surface.Items);
            Assert.True(File.Exists(Path.Combine(folder, "kept.svg")));
            // After clearing, the service's file name is back to its temporary name.
            Assert.Equal(Service.TempIconName, Service.FileName);
        }

        [Fact]
        public void ClosingWithUnsavedChangesAsksFirstCancelKeepsTheWindowAndNoClosesIt() {
            Service.AddIcon(SvgTestData.Parse(Icon), true);
            // Cancel on the box stops the close, so the window stays and keeps the icon.
            AnswerNextDialog<MessageBox>(box => ClickButton(box, DialogResult.Cancel));
            form.Close();
            Assert.True(form.Visible);
            Assert.Single(surface.Items);

            // No closes without saving, and the closed form is disposed.
            AnswerNextDialog<MessageBox>(box => ClickButton(box, DialogResult.No));
            form.Close();
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void ExportWritesTheIconAtFourSizesIntoAFolderNamedAfterIt() {
            Service.AddIcon(SvgTestData.Parse(Icon), true);
            // The folder the user would pick in the folder browser.
            var dialogId = typeof(SvgIconManagementService).GetField("browseExportFolderDialogId", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Service);
            // The path is set on the dialog the service will show, so OK alone picks it.
            Service.DialogService.Query<FolderBrowserDialog>(dialogId).SelectedPath = folder;
            // The browser is found as the last modal Form open. Within its answer a second timer
            // is armed for the message box that follows OK, and Cancel answers that box.
            AnswerNextDialog<Form>(browser => {
                AnswerNextDialog<MessageBox>(box => ClickButton(box, DialogResult.Cancel));
                ClickButton(browser, DialogResult.OK);
            });
            Click(ExportToPngCommandId);
            // The files go into a subfolder named after the temporary icon name without its
            // extension, one PNG per size, such as name_16x16.png.
            var name = Path.GetFileNameWithoutExtension(Service.TempIconName);
            foreach(int size in new[] { 16, 32, 64, 128 })
                using(var png = Image.FromFile(Path.Combine(folder, name, $"{name}_{size}x{size}.png")))
                    Assert.Equal(new Size(size, size), png.Size);
        }

        [Fact]
        public void TheMagnifierOpensAtTheSavedZoomAndSavesTheChosenOne() {
            // The setting is process-wide, so its value is kept here and put back in finally.
            float saved = Settings.Default.MagnifierZoomFactor;
            try {
                Settings.Default.MagnifierZoomFactor = 3;
                AnswerNextDialog<Form>(magnifier => {
                    // The plus key raises the zoom from 3 to 4, the value the setting holds
                    // afterwards.
                    Invoke(magnifier, "OnKeyDown", new KeyEventArgs(Keys.Add));
                    magnifier.Close();
                });
                // Runs the command directly through the surface, without a button.
                surface.ExecuteCommand(ShowMagnifierCommandId);
                Assert.Equal(4f, Settings.Default.MagnifierZoomFactor);
            }
            finally {
                Settings.Default.MagnifierZoomFactor = saved;
                // Save writes the restored value back to the stored settings.
                Settings.Default.Save();
            }
        }
    }
}
