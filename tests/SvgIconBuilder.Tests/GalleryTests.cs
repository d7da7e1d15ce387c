/*
 * Drives the builder page's icon galleries in a real window. BuilderPage selects a fresh
 * ApplicationServiceContext, registers the drag-drop service against its form, docks an
 * SvgIconBuilderFrame and pumps messages, so the gallery groups exist when the constructor
 * returns. Tests then reach those groups through Services and check which items are visible, the
 * category menu, the selected category, search and custom folders. WithSettings swaps in the
 * test's custom folders and empty category aliases, and in finally restores and saves the old
 * values even when an assertion throws. Search runs on a timer, so WaitFor pumps the message loop
 * until the expected result appears.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using SvgIconBuilder.Components;
using SvgIconBuilder.Frames;
using SvgIconBuilder.Properties;
using Xunit;

namespace SvgIconBuilder.Tests {
    /// <summary>The builder page's icon galleries, their categories, search and custom folders.</summary>
    public class GalleryTests {
        /// <summary>
        /// Alphabetical, so the list can be compared with the sorted distinct categories and with
        /// the menu order after All.
        /// </summary>
        static readonly string[] IconCategories = { "Business", "Electronics", "Misc", "Security", "Shopping", "Travel", "Weather" };

        /// <summary>The builder page on a window, with the settings it reads cleared and put back afterwards.</summary>
        sealed class BuilderPage : IDisposable {
            readonly ApplicationServiceContext context = new ApplicationServiceContext();
            /// <summary>
            /// A fixed size gives the docked frame room to lay out its galleries.
            /// </summary>
            readonly BaseForm form = new BaseForm { Size = new Size(1000, 700) };

            public BuilderPage() {
                // Selected before anything is registered or built, so the services this page uses
                // belong to this context.
                context.Select();
                // Registered before the frame is added, so the service is in place when the frame
                // is created and shown.
                Services.RegisterService<DragDropService, BaseForm>(form);
                form.Controls.Add(new SvgIconBuilderFrame { Dock = DockStyle.Fill });
                form.Show();
                // Pumping messages lets the frame's load handlers run, and they fill the
                // galleries.
                Application.DoEvents();
            }
            public SvgIconGalleryItemGroup Group(SvgIconKind kind) {
                return Services.GetService<SvgIconGalleryGroupService>().GetGroup(kind);
            }
            public CustomIconsLoadingService Loading { get { return Services.GetService<CustomIconsLoadingService>(); } }
            public void Dispose() {
                form.Close();
                form.Dispose();
                // The context is disposed last, after the form that used its services is closed.
                context.Dispose();
            }
        }

        static void WithSettings(Action test, params CustomIconsFolder[] folders) {
            var oldFolders = Settings.Default.CustomIconsFolderList;
            // Both values are captured before being replaced, so finally can put them back whether
            // the test passes or fails.
            var oldAliases = Settings.Default.SelectedCategoriesAliases;
            Settings.Default.CustomIconsFolderList = new CustomIconsFolderList(folders);
            Settings.Default.SelectedCategoriesAliases = new SelectedCategoriesAliases();
            try {
                test();
            }
            finally {
                Settings.Default.CustomIconsFolderList = oldFolders;
                Settings.Default.SelectedCategoriesAliases = oldAliases;
                Settings.Default.Save();
            }
        }
        static SvgIconGalleryItem[] Shown(SvgIconGalleryItemGroup group) {
            // Only the items that the current category and search let through.
            return group.Items.GetVisibleItems().Cast<SvgIconGalleryItem>().ToArray();
        }
        static string[] Captions(SvgIconGalleryItem[] items) {
            return items.Select(x => x.Caption).OrderBy(x => x).ToArray();
        }
        /// <summary>Runs the message loop (the search runs on a timer) until the condition holds or the time is up.</summary>
        static void WaitFor(Func<bool> condition, int milliseconds = 3000) {
            var watch = Stopwatch.StartNew();
            // On timeout it returns quietly; the assertion that follows then fails with the actual
            // items. The 10 ms sleep avoids spinning the CPU between pumps.
            while(!condition() && watch.ElapsedMilliseconds < milliseconds) {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        [Fact]
        public void TheIconGalleryHoldsEveryEmbeddedCategoryButActionsAndTheActionGalleryOnlyActions() {
            WithSettings(() => {
                using(var page = new BuilderPage()) {
                    var icons = page.Group(SvgIconKind.Icon);
                    var items = icons.Items.Cast<SvgIconGalleryItem>().ToArray();
                    // Actions does not appear among the icon gallery's categories.
                    Assert.Equal(IconCategories, items.Select(x => x.Category).Distinct().OrderBy(x => x));
                    // Icons use 32 px images, while action icons below use 16 px.
                    Assert.All(items, x => Assert.Equal(new Size(32, 32), x.ImageOptions.SvgImageSize));
                    Assert.Equal(new[] { "All" }.Concat(IconCategories), icons.GetMenuCategories());
                    Assert.Equal("All", icons.SelectedCategory);
                    // With All selected, every item is visible.
                    Assert.Equal(items.Length, Shown(icons).Length);

                    var actions = page.Group(SvgIconKind.ActionIcon);
                    Assert.All(actions.Items.Cast<SvgIconGalleryItem>(), x => {
                        Assert.Equal("Actions", x.Category);
                        Assert.Equal(new Size(16, 16), x.ImageOptions.SvgImageSize);
                    });
                    Assert.Equal(new[] { "All", "Actions" }, actions.GetMenuCategories());
                    Assert.NotEmpty(Shown(actions));
                }
            });
        }

        [Fact]
        public void ChoosingACategoryShowsOnlyItsItemsAndAllShowsAll() {
            WithSettings(() => {
                using(var page = new BuilderPage()) {
                    var icons = page.Group(SvgIconKind.Icon);
                    SelectedCategoryChangedEventArgs change = null;
                    // The handler keeps only the last event, so the check below sees the final
                    // change.
                    icons.SelectedCategoryChanged += (s, e) => change = e;
                    icons.SelectedCategory = "Weather";
                    // Weather holds exactly Cloud and Sun.
                    Assert.Equal(new[] { "Cloud", "Sun" }, Captions(Shown(icons)));
                    icons.SelectedCategory = "All";
                    Assert.Equal(icons.Items.Count(), Shown(icons).Length);
                    // The change names the category that was left and the one chosen.
                    Assert.Equal(new[] { "Weather", "All" }, new[] { change.OldValue, change.Value });
                }
            });
        }

        [Fact]
        public void SearchTextFiltersWithinTheCategoryAndCloseReturnsToTheCategory() {
            WithSettings(() => {
                using(var page = new BuilderPage()) {
                    var icons = page.Group(SvgIconKind.Icon);
                    icons.SelectedCategory = "Weather";
                    var search = icons.CaptionControl.Controls.OfType<SvgIconGallerySearchControl>().Single();
                    // The glyph button opens the search box with empty text.
                    search.OnButtonClick(icons.CaptionControl.Buttons.First(x => x.Kind == ButtonPredefines.Glyph));
                    Assert.Equal(string.Empty, search.EditValue);

                    // Upper-case "SU" finds Sun, so the match ignores case.
                    search.EditValue = "SU";
                    WaitFor(() => Shown(icons).Length == 1);
                    Assert.Equal(new[] { "Sun" }, Captions(Shown(icons)));
                    // Lock is a Security icon: the search does not reach past the category.
                    search.EditValue = "lock";
                    WaitFor(() => Shown(icons).Length == 0);
                    Assert.Empty(Shown(icons));

                    search.OnButtonClick(icons.CaptionControl.Buttons.First(x => x.Kind == ButtonPredefines.Close));
                    // Closing the search puts the category name, upper-cased, back in the box and
                    // shows the whole category again.
                    Assert.Equal("WEATHER", search.EditValue);
                    Assert.Equal(new[] { "Cloud", "Sun" }, Captions(Shown(icons)));
                    // The condition never holds, so this just pumps messages for 300 ms; a pending
                    // search timer would fire here, and the next check shows the category's items
                    // remain.
                    WaitFor(() => false, 300);
                    Assert.Equal(new[] { "Cloud", "Sun" }, Captions(Shown(icons)));
                }
            });
        }

        [Fact]
        public void ACustomFolderLoadsUnderCustomNameAndABrokenSvgIsReportedWithoutStoppingTheOthers() {
            // A unique parent folder; the leaf name Arrows is what the custom category is named
            // after, as custom:Arrows.
            string folder = Path.Combine(Path.GetTempPath(), "galleries-" + Guid.NewGuid().ToString("N"), "Arrows");
            Directory.CreateDirectory(folder);
            try {
                const string svg = "<svg xmlns='http://www.w3.org/2000/svg' viewBox='0 0 32 32'><rect x='4' y='4' width='24' height='24' class='Blue' fill='#1177D7'/></svg>";
                File.WriteAllText(Path.Combine(folder, "Left.svg"), svg);
                // Truncated markup that cannot be parsed.
                File.WriteAllText(Path.Combine(folder, "Broken.svg"), "<svg xmlns='http://www.w3.org/2000/svg'><rect");
                File.WriteAllText(Path.Combine(folder, "Right.svg"), svg);
                WithSettings(() => {
                    using(var page = new BuilderPage()) {
                        var icons = page.Group(SvgIconKind.Icon);
                        var custom = icons.Items.OfType<SvgCustomIconGalleryItem>().ToArray();
                        // Broken.svg is skipped, while the files on either side of it still load.
                        Assert.Equal(new[] { "Left", "Right" }, Captions(custom));
                        Assert.All(custom, x => Assert.Equal("custom:Arrows", x.Category));
                        // Custom categories come after the embedded ones in the menu.
                        Assert.Equal("custom:Arrows", icons.GetMenuCategories().Last());
                        // Exactly one load error, for the broken file.
                        Assert.Single(page.Loading.GetCustomIconsFoldersLoadInfos(SvgIconKind.Icon).Single().Errors[CustomIconsFolderLoadInfo.Operation.Load]);
                        // A folder of kind Icon adds nothing to the action gallery.
                        Assert.Empty(page.Group(SvgIconKind.ActionIcon).Items.OfType<SvgCustomIconGalleryItem>());

                        icons.SelectedCategory = "custom:Arrows";
                        Assert.Equal(new[] { "Left", "Right" }, Captions(Shown(icons)));
                    }
                }, new CustomIconsFolder { Path = folder, IconsKind = SvgIconKind.Icon });
            }
            finally {
                // Deletes the unique parent, so the Arrows folder goes with it.
                Directory.Delete(Path.GetDirectoryName(folder), true);
            }
        }

        [Fact]
        public void TheStoredCategoryIsSelectedAgainWhenTheGalleryIsInitialisedAnew() {
            WithSettings(() => {
                using(var page = new BuilderPage()) {
                    // Both pages run inside one WithSettings call, so the categories chosen here
                    // carry over to the second page.
                    page.Group(SvgIconKind.Icon).SelectedCategory = "Travel";
                    page.Group(SvgIconKind.ActionIcon).SelectedCategory = "Actions";
                }
                using(var page = new BuilderPage()) {
                    var icons = page.Group(SvgIconKind.Icon);
                    Assert.Equal("Travel", icons.SelectedCategory);
                    // The restored category also filters the items: Travel holds Globe and Pin.
                    Assert.Equal(new[] { "Globe", "Pin" }, Captions(Shown(icons)));
                    Assert.Equal("Actions", page.Group(SvgIconKind.ActionIcon).SelectedCategory);
                }
            });
        }
    }
}
