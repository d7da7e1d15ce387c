/*
 * Exercises the main window's settings page against a throwaway folder tree and the stored
 * Settings.Default lists. The constructor writes three copies of one SVG into two subfolders and
 * empties the stored folder and alias lists. Dispose puts the old lists back, saves them and
 * deletes the tree. Each test opens the window with OpenSettingsPage and adds the folder with
 * AddFolderAnswering while a timer answers the message box. It drives the tree list with mouse
 * handlers called by reflection. It then compares the gallery group, the rows on screen and the
 * stored folder list.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.XtraBars.Navigation;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using SvgIconBuilder.Components;
using SvgIconBuilder.Frames;
using SvgIconBuilder.Properties;
using Xunit;
using MessageBox = SvgIconBuilder.Components.MessageBox;

namespace SvgIconBuilder.Tests {
    /// <summary>The settings page, its custom icon folders, the galleries and the stored settings.</summary>
    public class SettingsTests : IDisposable {
        /// <summary>
        /// Every file gets this same content, so the tests tell icons apart only by their captions,
        /// which follow the file names.
        /// </summary>
        const string Svg = "<svg xmlns='http://www.w3.org/2000/svg' viewBox='0 0 32 32'><rect x='4' y='4' width='24' height='24' class='Blue' fill='#1177D7'/></svg>";
        /// <summary>
        /// Each test instance gets a fresh GUID-named temp directory; the icons live in its Pack
        /// subfolder, whose name the No answer turns into the custom:Pack category.
        /// </summary>
        readonly string root = Path.Combine(Path.GetTempPath(), "settings-" + Guid.NewGuid().ToString("N"), "Pack");
        /// <summary>
        /// Captured at construction so Dispose can restore the user's stored lists after the
        /// constructor replaces them.
        /// </summary>
        readonly CustomIconsFolderList oldFolders = Settings.Default.CustomIconsFolderList;
        readonly SelectedCategoriesAliases oldAliases = Settings.Default.SelectedCategoriesAliases;
        /// <summary>
        /// The window opened by the latest OpenSettingsPage call; null before that, and after the
        /// restart test disposes it.
        /// </summary>
        MainForm form;

        public SettingsTests() {
            // Two files go to Arrows and one to Shapes, which gives the two categories and three
            // icons the tests expect.
            foreach(var file in new[] { @"Arrows/Left.svg", @"Arrows/Right.svg", @"Shapes/Square.svg" }) {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(root, file)));
                File.WriteAllText(Path.Combine(root, file), Svg);
            }
            // Each test starts from empty stored lists, so its assertions see only the folders it
            // adds.
            Settings.Default.CustomIconsFolderList = new CustomIconsFolderList();
            Settings.Default.SelectedCategoriesAliases = new SelectedCategoriesAliases();
        }
        public void Dispose() {
            form?.Dispose();
            // Restoring before Save writes the old lists back over whatever the settings page
            // stored during the test.
            Settings.Default.CustomIconsFolderList = oldFolders;
            Settings.Default.SelectedCategoriesAliases = oldAliases;
            Settings.Default.Save();
            // Deletes the GUID directory, the parent of root, with everything in it.
            Directory.Delete(Path.GetDirectoryName(root), true);
        }

        /// <summary>The main window as Program opens it, on its settings page; returns the folder list of the icon kind.</summary>
        CustomIconPathsTree OpenSettingsPage(SvgIconKind kind) {
            // Disposes any earlier window first, so a second call, as in the restart test, leaves
            // only the new one open.
            form?.Dispose();
            form = new MainForm();
            form.Show();
            var frame = MainFormTests.All(form).OfType<NavigationFrame>().Single();
            // The settings page is the last page of the navigation frame; DoEvents pumps the
            // switch before the tree lists are looked up.
            frame.SelectedPage = frame.Pages.Last();
            Application.DoEvents();
            // Each icon kind has its own tree on the page; Single fails unless exactly one matches
            // the kind.
            return MainFormTests.All(form).OfType<CustomIconPathsTree>().Single(x => x.IconsKind == kind);
        }
        static SvgIconGalleryItemGroup Gallery(SvgIconKind kind) {
            // The groups come from the global Services registry rather than the form, so they show
            // what the settings page loaded into the galleries.
            return Services.GetService<SvgIconGalleryGroupService>().GetGroup(kind);
        }
        static string[] CustomCategories(SvgIconKind kind) {
            // Only visible custom items count, so a disabled folder drops its category; Distinct
            // folds the per-icon duplicates and OrderBy makes the order stable for Assert.Equal.
            return Gallery(kind).Items.OfType<SvgCustomIconGalleryItem>().Where(x => x.Visible).Select(x => x.Category).Distinct().OrderBy(x => x).ToArray();
        }
        static void WaitFor(Func<bool> condition) {
            var watch = Stopwatch.StartNew();
            // Polls for up to 5 seconds, pumping messages so timers and UI-thread work can run;
            // the final assert fails the test if the condition never held.
            while(!condition() && watch.ElapsedMilliseconds < 5000) {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            Assert.True(condition());
        }
        static void Invoke(Control control, string method, EventArgs e) {
            // Looks up the protected handler on the control's runtime type with the exact argument
            // type, e.g. OnClick(EventArgs), and calls it directly, raising the event without real
            // input.
            control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });
        }
        /// <summary>Answers the next message box: runs prepare on it, then clicks the button with the result.</summary>
        static void AnswerNextDialog(DialogResult result, Action<MessageBox> prepare = null) {
            // Set up before the action that shows the box, so the ticks can answer the box while
            // that action waits for it.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) => {
                var box = Application.OpenForms.OfType<MessageBox>().FirstOrDefault(x => x.Visible);
                // No visible box yet: keep ticking until one appears.
                if(box == null) return;
                // Disposing stops the timer, so one call answers exactly one box.
                timer.Dispose();
                prepare?.Invoke(box);
                // Clicks the first visible button whose DialogResult matches, e.g. Yes on a Yes/No
                // box.
                Invoke(MainFormTests.All(box).OfType<Button>().First(x => x.DialogResult == result && x.Visible), "OnClick", EventArgs.Empty);
            };
            timer.Start();
        }
        static void ClickButton(CustomIconPathsTree tree, string text) {
            // Finds the button by its caption among all descendants of the tree's parent; Single
            // fails on zero or several matches.
            Invoke(MainFormTests.All(tree.Parent).OfType<SimpleButton>().Single(x => x.Text == text), "OnClick", EventArgs.Empty);
        }
        /// <summary>Moves to the node's category cell (or the button with the tag there) and clicks, as the mouse does.</summary>
        static void ClickCategoryCell(CustomIconPathsTree tree, TreeListNode node, string buttonTag = null) {
            var treeList = tree.TreeList;
            var column = treeList.Columns.Last();
            // Scans pixel lines at x = 100 from the top for the first one that hits the node, then
            // goes 2 pixels lower so the click lands inside the row rather than on its edge.
            var y = Enumerable.Range(0, treeList.Height).First(i => treeList.CalcHitInfo(new Point(100, i)).Node == node) + 2;
            // Same scan along that line for the first x inside the last column, plus 5 pixels.
            var point = new Point(Enumerable.Range(0, treeList.Width).First(i => treeList.CalcHitInfo(new Point(i, y)).Column == column) + 5, y);
            if(buttonTag != null) {
                var item = (RepositoryItemButtonEdit)column.ColumnEdit;
                // The editor view info of the hit cell gives each repository button its on-screen
                // bounds; the click point moves to the centre of the button whose Tag matches.
                var cell = (ButtonEditViewInfo)treeList.CalcHitInfo(point).HitTest.CellInfo.EditorViewInfo;
                var bounds = cell.ButtonInfoByButton(item.Buttons.Single(b => Equals(b.Tag, buttonTag))).Bounds;
                point = new Point(bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2);
            }
            var args = new MouseEventArgs(MouseButtons.Left, 1, point.X, point.Y, 0);
            // A hover move comes first, then down, up and click, so the tree sees the pointer over
            // the cell before the press.
            Invoke(treeList, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, point.X, point.Y, 0));
            Invoke(treeList, "OnMouseDown", args);
            Invoke(treeList, "OnMouseUp", args);
            Invoke(treeList, "OnMouseClick", args);
            // Lets work queued by the click run before the caller asserts.
            Application.DoEvents();
        }
        /// <summary>The category names of the rows on screen, top to bottom.</summary>
        static string[] Rows(CustomIconPathsTree tree) {
            // Hit-tests every pixel line at x = 100; a row several pixels high yields the same
            // node many times, and Distinct folds these into one while keeping top-to-bottom
            // order.
            return Enumerable.Range(0, tree.TreeList.Height).Select(y => tree.TreeList.CalcHitInfo(new Point(100, y)).Node)
                .Where(x => x != null).Distinct().Select(x => x.GetDisplayText(tree.TreeList.Columns.Last())).ToArray();
        }
        static TreeListNode Node(CustomIconPathsTree tree, string category) {
            // Matches on the displayed text, so after a rename the node is found by its new name.
            return tree.TreeList.Nodes.Single(x => x.GetDisplayText(tree.TreeList.Columns.Last()) == category);
        }
        Task AddFolderAnswering(CustomIconPathsTree tree, DialogResult answer) {
            // The answer is armed before AddFolder, which asks with a message box.
            AnswerNextDialog(answer);
            var task = tree.AddFolder(root);
            // WaitFor pumps messages while the task runs so the timer can answer; Wait on the
            // returned task then rethrows any failure.
            WaitFor(() => task.IsCompleted);
            return task;
        }

        [Fact]
        public void AFolderWithTwoIconSubfoldersAnsweredYesGivesTwoCategoriesInTheGalleryTheListAndTheSettings() {
            var tree = OpenSettingsPage(SvgIconKind.Icon);
            AddFolderAnswering(tree, DialogResult.Yes).Wait();

            // Yes gives one category per subfolder, prefixed custom:, and only in the Icon
            // gallery.
            Assert.Equal(new[] { "custom:Arrows", "custom:Shapes" }, CustomCategories(SvgIconKind.Icon));
            Assert.Equal(new[] { "Left", "Right", "Square" }, Gallery(SvgIconKind.Icon).Items.OfType<SvgCustomIconGalleryItem>().Select(x => x.Caption).OrderBy(x => x));
            Assert.Contains("custom:Shapes", Gallery(SvgIconKind.Icon).GetMenuCategories());
            Assert.Empty(CustomCategories(SvgIconKind.ActionIcon));
            Assert.Equal(new[] { "Arrows", "Shapes" }, Rows(tree).OrderBy(x => x));
            // The stored list holds the two subfolder paths, not root itself.
            Assert.Equal(new[] { Path.Combine(root, "Arrows"), Path.Combine(root, "Shapes") }, Settings.Default.CustomIconsFolderList.Select(x => x.Path).OrderBy(x => x));

            // The search shows only the folders that hold the text; closing it shows them all again.
            ClickButton(tree, "Search");
            var search = MainFormTests.All(tree.Parent).OfType<TextBox>().Single();
            // The match ignores case: SHAP finds Shapes.
            search.Text = "SHAP";
            Assert.Equal(new[] { "Shapes" }, Rows(tree));
            ClickButton(tree, "Search");
            Assert.Equal(2, Rows(tree).Length);
        }

        [Fact]
        public void NoKeepsOneCategoryNamedAfterTheFolderAndCancelAddsNothing() {
            var tree = OpenSettingsPage(SvgIconKind.ActionIcon);
            // Cancel adds no row and stores nothing.
            AddFolderAnswering(tree, DialogResult.Cancel).Wait();
            Assert.Empty(Rows(tree));
            Assert.Empty(Settings.Default.CustomIconsFolderList);

            AddFolderAnswering(tree, DialogResult.No).Wait();
            // No makes the whole root one category named after its last folder, Pack, holding all
            // three icons.
            Assert.Equal(new[] { "custom:Pack" }, CustomCategories(SvgIconKind.ActionIcon));
            Assert.Equal(3, Gallery(SvgIconKind.ActionIcon).Items.OfType<SvgCustomIconGalleryItem>().Count());
            Assert.Equal(SvgIconKind.ActionIcon, Settings.Default.CustomIconsFolderList.Single().IconsKind);
        }

        [Fact]
        public void RenameHideAndRemoveReachTheGalleryAndTheSettings() {
            var tree = OpenSettingsPage(SvgIconKind.Icon);
            AddFolderAnswering(tree, DialogResult.Yes).Wait();
            var arrows = Node(tree, "Arrows");

            // The prepare step types the new name into the dialog before OK is clicked.
            AnswerNextDialog(DialogResult.OK, box => MainFormTests.All(box).OfType<CategoryNameChangeDialogControl>().Single().EditName = "Pointers");
            ClickCategoryCell(tree, arrows, "editButton");
            Assert.Equal(new[] { "custom:Pointers", "custom:Shapes" }, CustomCategories(SvgIconKind.Icon));
            Assert.Equal("Pointers", arrows.GetDisplayText(tree.TreeList.Columns.Last()));
            Assert.Contains(Settings.Default.CustomIconsFolderList, x => x.Alias == "Pointers");
            // A click on a button of the row does not check it.
            Assert.False(tree.NodeIsChecked(arrows));

            // The enable button toggles: the first click hides the category from the gallery, its
            // menu and the stored Enabled flag; the second click shows it again.
            ClickCategoryCell(tree, arrows, "enableButton");
            Assert.Equal(new[] { "custom:Shapes" }, CustomCategories(SvgIconKind.Icon));
            Assert.DoesNotContain("custom:Pointers", Gallery(SvgIconKind.Icon).GetMenuCategories());
            Assert.False(Settings.Default.CustomIconsFolderList.Single(x => x.Alias == "Pointers").Enabled);
            ClickCategoryCell(tree, arrows, "enableButton");
            Assert.Equal(new[] { "custom:Pointers", "custom:Shapes" }, CustomCategories(SvgIconKind.Icon));
            Assert.Contains("custom:Pointers", Gallery(SvgIconKind.Icon).GetMenuCategories());

            // A click on the category cell beside the buttons checks the row once; Remove asks first.
            ClickCategoryCell(tree, arrows);
            Assert.True(tree.NodeIsChecked(arrows));
            // No leaves both rows; the Yes below removes the checked row from the tree, the
            // gallery and the settings.
            AnswerNextDialog(DialogResult.No);
            ClickButton(tree, "Remove");
            Assert.Equal(2, Rows(tree).Length);
            AnswerNextDialog(DialogResult.Yes);
            ClickButton(tree, "Remove");
            Assert.Equal(new[] { "custom:Shapes" }, CustomCategories(SvgIconKind.Icon));
            Assert.Equal(new[] { "Shapes" }, Rows(tree));
            Assert.Equal(new[] { "Shapes" }, Settings.Default.CustomIconsFolderList.Select(x => x.Alias));
        }

        [Fact]
        public void StoredFoldersComeBackWithTheirNamesAndVisibilityAfterARestart() {
            var tree = OpenSettingsPage(SvgIconKind.Icon);
            AddFolderAnswering(tree, DialogResult.Yes).Wait();
            AnswerNextDialog(DialogResult.OK, box => MainFormTests.All(box).OfType<CategoryNameChangeDialogControl>().Single().EditName = "Pointers");
            ClickCategoryCell(tree, Node(tree, "Arrows"), "editButton");
            // Shapes is disabled, so after the restart it is listed but missing from the gallery.
            ClickCategoryCell(tree, Node(tree, "Shapes"), "enableButton");

            form.Dispose();
            form = null;
            // Reload rereads the stored settings, so the new window sees only what the page saved.
            Settings.Default.Reload();
            tree = OpenSettingsPage(SvgIconKind.Icon);
            Assert.Equal(new[] { "Pointers", "Shapes" }, Rows(tree).OrderBy(x => x));
            Assert.Equal(new[] { "custom:Pointers" }, CustomCategories(SvgIconKind.Icon));
            // Each node's Tag carries the stored load info with its Enabled flag.
            Assert.True(((CustomIconsFolderLoadInfo)Node(tree, "Pointers").Tag).Enabled);
            Assert.False(((CustomIconsFolderLoadInfo)Node(tree, "Shapes").Tag).Enabled);
        }
    }
}
