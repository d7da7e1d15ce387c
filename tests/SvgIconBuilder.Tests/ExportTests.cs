/*
 * Exercises the icon pack export dialog and the per-folder cache it writes, using temporary
 * folders of the red square icon together with the application's saved settings. Each test builds
 * folders with Folder and registers them with StoreInSettings. It then drives the form with
 * message pumping and clicks raised through reflection, so the WinForms handlers run without a
 * user. Settings are process-wide state: the fields capture the folder list and aliases when the
 * test instance is built, and Dispose writes them back, saves them and deletes the temporary root.
 * The cache tests skip the form and call CustomIconsFolderLoadInfo directly: Load, then
 * SaveItemsInCache, then removal or reset.
 */
using System;
using System.Collections.Generic;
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

namespace SvgIconBuilder.Tests {
    /// <summary>The icon pack export dialog and the custom icons cache it writes.</summary>
    public class ExportTests : IDisposable {
        /// <summary>A red square at 4..28 of a 32-unit view box: a source padding of 4.</summary>
        const string Square = "<svg xmlns='http://www.w3.org/2000/svg' viewBox='0 0 32 32'><rect x='4' y='4' width='24' height='24' fill='#FF0000'/></svg>";
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own root; the "N"
        /// format gives a GUID without dashes.
        /// </summary>
        readonly string root = Path.Combine(Path.GetTempPath(), "export-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Read before any test changes the settings, so Dispose can put back exactly what was
        /// there.
        /// </summary>
        readonly CustomIconsFolderList oldFolders = Settings.Default.CustomIconsFolderList;
        readonly SelectedCategoriesAliases oldAliases = Settings.Default.SelectedCategoriesAliases;

        public void Dispose() {
            Settings.Default.CustomIconsFolderList = oldFolders;
            Settings.Default.SelectedCategoriesAliases = oldAliases;
            // Saving here writes back the restored values; StoreInSettings itself never saves.
            Settings.Default.Save();
            // The recursive delete also removes any .iconbuilder cache folders written inside the
            // test folders.
            Directory.Delete(root, true);
        }

        /// <summary>A folder of icons named after the given names, all the red square.</summary>
        CustomIconsFolder Folder(string name, params string[] icons) {
            string path = Path.Combine(root, name);
            Directory.CreateDirectory(path);
            foreach(var icon in icons)
                File.WriteAllText(Path.Combine(path, icon + ".svg"), Square);
            // The kind matches the IconPackExportForm(SvgIconKind.Icon) the tests open, so the
            // dialog loads these folders.
            return new CustomIconsFolder { Path = path, IconsKind = SvgIconKind.Icon };
        }
        void StoreInSettings(params CustomIconsFolder[] folders) {
            Settings.Default.CustomIconsFolderList = new CustomIconsFolderList(folders);
            // Fresh aliases start every test from an empty category selection.
            Settings.Default.SelectedCategoriesAliases = new SelectedCategoriesAliases();
        }
        /// <summary>
        /// Depth-first: each child is yielded before its own descendants, so the frames nested
        /// inside a form's panels can be found by type.
        /// </summary>
        static IEnumerable<Control> All(Control root) {
            foreach(Control child in root.Controls) {
                yield return child;
                foreach(var descendant in All(child))
                    yield return descendant;
            }
        }
        static void Click(Control control) {
            // OnClick is protected, so reflection raises Click just as a mouse click would, on any
            // Control type.
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });
        }
        static Color Centre(SvgImage image, SvgPalette palette = null) {
            // Pixel (16,16) of a 32 px render lies inside the square, which spans 4..28 and still
            // covers the centre under any tested margin, so this reads the fill colour after any
            // palette is applied.
            using(var bitmap = SvgTestData.Render(image, 32, palette))
                return bitmap.GetPixel(16, 16);
        }
        static Color PaletteColor(SvgPalette palette, string name) {
            return palette.Colors.Single(x => x.Name == name).Value;
        }
        static SvgIconGalleryItem[] Items(SvgIconExportFrame frame) {
            // Sorting by caption makes the indexes stable: items[0] is A and items[1] is B.
            return frame.IconGroup.Items.Cast<SvgIconGalleryItem>().OrderBy(x => x.Caption).ToArray();
        }

        [Fact]
        public void TheDialogShowsTheChosenFoldersInPaletteColoursAndSavesThemForTheMainGalleries() {
            var shown = Folder("Shown", "A");
            var hidden = Folder("Hidden", "B");
            hidden.Enabled = false;
            // The folder is disabled, with its own path listed as disabled, yet it is among the
            // chosen folders, and the test expects its icon to load.
            hidden.DisabledPaths = new[] { hidden.Path };
            var notChosen = Folder("NotChosen", "C");
            StoreInSettings(shown, hidden, notChosen);
            using(var main = new MainForm()) {
                main.Show();
                Application.DoEvents();
                using(var form = new IconPackExportForm(SvgIconKind.Icon) { SelectedFolders = new[] { shown, hidden } }) {
                form.Show(main);
                Application.DoEvents();
                var frame = All(form).OfType<SvgIconExportFrame>().Single();
                // The hidden folder is loaded too; the folder that was not chosen is not.
                var items = Items(frame);
                Assert.Equal(new[] { "A", "B" }, items.Select(x => x.Caption));
                // Recoloured to the palette: the red follows the palette the icon is drawn with.
                Assert.Equal(PaletteColor(IconPalettes.Dark, "Red"), Centre(items[0].ImageOptions.SvgImage, IconPalettes.Dark));

                // Checking an item puts it on the editing surface; exactly one item is expected
                // there.
                items[0].Checked = true;
                var surface = All(frame).OfType<SvgIconSurface>().Single();
                Assert.Single(surface.Items);
                var colors = All(frame).OfType<SvgColorGalleryControl>().Single().Gallery;
                // Picking Green in the colour gallery recolours only the checked item, so A turns
                // green while B keeps the default Red.
                colors.Groups.First().Items.Cast<GalleryItem>().Single(x => Equals(x.Tag, "Green")).Checked = true;
                Assert.Equal(PaletteColor(IconPalettes.Default, "Green"), Centre(items[0].ImageOptions.SvgImage));
                Assert.Equal(PaletteColor(IconPalettes.Default, "Red"), Centre(items[1].ImageOptions.SvgImage));

                // The form was shown modelessly, so closing it with OK also disposes it, which the
                // next two asserts check.
                Click(All(form).OfType<SimpleButton>().Single(x => x.DialogResult == DialogResult.OK));
                Assert.True(form.IsDisposed);
                Assert.Equal(DialogResult.OK, form.DialogResult);
                // The disabled folder's icon is still written to its folder's cache.
                Assert.True(File.Exists(Path.Combine(hidden.Path, ".iconbuilder", "B.svg")));
                }

                // Back in the main window, the settings page reloads the folders: the gallery loads the copy.
                var loading = Services.GetService<CustomIconsLoadingService>();
                var infos = loading.GetCustomIconsFoldersLoadInfos(SvgIconKind.Icon);
                // Refreshing reruns the load against the folders in settings, as the settings page
                // does.
                loading.RefreshFolders(SvgIconKind.Icon, infos);
                var loaded = infos.Single(x => x.FolderInfo == shown).LoadedPaths.Single();
                // The reloaded icon comes from the cache copy, and that copy keeps the green
                // chosen in the dialog.
                Assert.Equal(Path.Combine(shown.Path, ".iconbuilder", "A.svg"), loaded.ActualPath);
                Assert.Equal(PaletteColor(IconPalettes.Default, "Green"), Centre(loaded.IconItem.ImageOptions.SvgImage));
            }
        }

        [Fact]
        public void PaddingButtonsGiveTheItemsAContentPaddingOfTwoZeroOrTheirOwn() {
            StoreInSettings(Folder("Pack", "A"));
            using(var form = new IconPackExportForm(SvgIconKind.Icon) { SelectedFolders = Settings.Default.CustomIconsFolderList.ToArray() }) {
                form.Show();
                Application.DoEvents();
                var frame = All(form).OfType<SvgIconExportFrame>().Single();
                var buttons = All(frame).OfType<CheckButton>().ToArray();
                // Each call re-reads the single item, checks the width stays 32 and that left and
                // bottom padding agree, then returns the left padding.
                Func<float> padding = () => {
                    var image = Items(frame).Single().ImageOptions.SvgImage;
                    Assert.Equal(32f, image.Width, 3);
                    var p = SvgImageAdjustmentHelper.GetImageContentPadding(image);
                    Assert.Equal(p.Left, p.Bottom, 3);
                    return p.Left;
                };
                // Icons open with the 2-unit margin.
                Assert.Equal(2f, padding(), 3);
                Click(buttons.Single(x => Equals(x.Tag, 0)));
                Assert.Equal(0f, padding(), 3);
                // The source padding was measured before any margin was applied.
                Click(buttons.Single(x => x.Tag == null));
                // The untagged button restores the square's own padding of 4 (4..28 in a 32 box),
                // which the test expects to match the file rather than a re-measure of the
                // margined image.
                Assert.Equal(4f, padding(), 3);
                Click(buttons.Single(x => Equals(x.Tag, 2)));
                Assert.Equal(2f, padding(), 3);
            }
        }

        [Fact]
        public void TheCacheHoldsACopyPerIconUntilRemovedAndTheLastRemovalDeletesItsFolder() {
            var folder = Folder("Pack", "A", "B");
            string cache = Path.Combine(folder.Path, ".iconbuilder");
            var saved = new CustomIconsFolderLoadInfo(folder);
            // ToList consumes the sequence Load returns before SaveItemsInCache runs.
            saved.Load(new Size(32, 32)).ToList();
            saved.SaveItemsInCache();
            // One copy per icon, named after its source file.
            Assert.Equal(new[] { "A.svg", "B.svg" }, Directory.GetFiles(cache).Select(Path.GetFileName).OrderBy(x => x));
            Assert.All(saved.LoadedPaths, x => Assert.Equal(Path.Combine(cache, Path.GetFileName(x.Path)), x.ActualPath));

            // A new scan does not take the copies for more icons.
            var rescanned = new CustomIconsFolderLoadInfo(folder);
            // Two, not four: the scan does not count the copies in .iconbuilder as more icons.
            Assert.Equal(2, rescanned.AllPaths.Count);

            var first = saved.LoadedPaths.First();
            first.RemoveFromCache();
            // Once its copy is removed, ActualPath falls back to the source path and one copy
            // remains.
            Assert.Equal(first.Path, first.ActualPath);
            Assert.Single(Directory.GetFiles(cache));
            saved.ResetCache();
            // Resetting removes the last copy and the cache folder itself, with no error recorded.
            Assert.False(Directory.Exists(cache));
            Assert.Empty(saved.Errors[CustomIconsFolderLoadInfo.Operation.ResetCache]);
        }

        [Fact]
        public void ACacheThatCannotBeWrittenGivesOneSaveErrorPerIcon() {
            var folder = Folder("Pack", "A", "B");
            // A file where the cache folder should be.
            File.WriteAllText(Path.Combine(folder.Path, ".iconbuilder"), "");
            var info = new CustomIconsFolderLoadInfo(folder);
            info.Load(new Size(32, 32)).ToList();
            info.SaveItemsInCache();
            // The save fails for each icon separately, giving two errors, and every ActualPath
            // stays on its source file.
            Assert.Equal(2, info.Errors[CustomIconsFolderLoadInfo.Operation.SaveInCache].Length);
            Assert.All(info.LoadedPaths, x => Assert.Equal(x.Path, x.ActualPath));
        }
    }
}
