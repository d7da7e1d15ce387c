using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Svg;
using DevExpress.XtraEditors;
using SvgIconBuilder.Components;
using SvgIconBuilder.Localization;
using MessageBox = SvgIconBuilder.Components.MessageBox;

namespace SvgIconBuilder.Frames {
    /// <summary>
    /// The settings page: the custom icon folders of each icon kind, icons above and action icons
    /// below. Each kind has a folder list (CustomIconPathsTree) under a row of buttons: add a
    /// folder, remove the checked folders, refresh, search in the list, check all, and the icon
    /// pack export of the checked folders with its undo.
    /// </summary>
    public class SettingsFrame : UserControl {
        readonly object browseFolderDialogId = new object();
        readonly object removeFoldersConfirmDialogId = new object();
        readonly List<FolderListSection> sections = new List<FolderListSection>();
        bool dialogsInitialized;

        /// <summary>
        /// Runs inside MainForm's InitializeComponent, after the builder page has registered the
        /// loading service: the lists follow its loads.
        /// </summary>
        public SettingsFrame() {
            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1, RowCount = 2 };
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            layout.RowStyles.Add(new RowStyle(SizeType.Percent, 50f));
            layout.RowStyles.Add(new RowStyle(SizeType.Percent, 50f));
            layout.Controls.Add(CreateSection(SvgIconKind.Icon, "Icons"), 0, 0);
            layout.Controls.Add(CreateSection(SvgIconKind.ActionIcon, "Action Icons"), 0, 1);
            Controls.Add(layout);
            Name = "SettingsFrame";
            Size = new Size(800, 600);
            if(CustomIconsLoadingService != null) {
                CustomIconsLoadingService.LoadStarted += OnCustomIconsLoadStarted;
                CustomIconsLoadingService.LoadEnded += OnCustomIconsLoadEnded;
            }
        }

        CustomIconsLoadingService CustomIconsLoadingService => Services.GetService<CustomIconsLoadingService>();

        DialogService DialogService {
            get {
                // Created on first use: the dialogs need the form, which DialogService belongs to.
                if(!dialogsInitialized) {
                    InitializeDialogs();
                }
                return Services.GetService<DialogService>();
            }
        }

        void InitializeDialogs() {
            dialogsInitialized = true;
            var browseFolderDialog = DialogService.Init<FolderBrowserDialog>(browseFolderDialogId);
            browseFolderDialog.Description = Localizer.GetString(StringId.CustomIconFolderBrowserDialogText);
            browseFolderDialog.ShowNewFolderButton = false;
            DialogService.Init<ActionChoiceDialog>(removeFoldersConfirmDialogId)
                .With(StringId.RemoveSelectedFolderPathConfirmationDialogText, FindForm(), MessageBoxButtons.YesNo);
        }

        Control CreateSection(SvgIconKind iconsKind, string caption) {
            var section = new FolderListSection(iconsKind, caption);
            section.AddButton.Click += (s, e) => AddFolder(section);
            section.RemoveButton.Click += (s, e) => RemoveCheckedFolders(section);
            section.RefreshButton.Click += (s, e) => section.Tree.RefreshFolders();
            section.SearchButton.Click += (s, e) => section.ToggleSearch();
            section.CheckAllButton.Click += (s, e) => CheckAll(section.Tree);
            section.ColorizeItem.Click += (s, e) => ExportIconPack(section);
            section.UndoColorizationItem.Click += (s, e) => UndoIconPackExport(section);
            sections.Add(section);
            return section;
        }

        FolderListSection GetSection(SvgIconKind iconsKind) {
            return sections.First(x => x.Tree.IconsKind == iconsKind);
        }

        /// <summary>
        /// The folder is added on a worker thread (CustomIconPathsTree.AddFolder), which asks on the
        /// way whether a folder with several icon subfolders makes one category per subfolder.
        /// </summary>
        async void AddFolder(FolderListSection section) {
            if(DialogService.Show(browseFolderDialogId) != DialogResult.OK) return;
            var folderPath = DialogService.Query<FolderBrowserDialog>(browseFolderDialogId).SelectedPath;
            if(string.IsNullOrEmpty(folderPath)) return;
            await section.Tree.AddFolder(folderPath);
        }

        void RemoveCheckedFolders(FolderListSection section) {
            if(DialogService.Show(removeFoldersConfirmDialogId) != DialogResult.Yes) return;
            section.Tree.RemoveSelectedFolders();
        }

        /// <summary>
        /// Checks every folder of the list; when all are checked already, unchecks them all (the
        /// rule of the list's header check box).
        /// </summary>
        static void CheckAll(CustomIconPathsTree tree) {
            var nodes = tree.TreeList.Nodes.ToArray();
            bool check = tree.GetCheckedNodes().Length != nodes.Length;
            foreach(var node in nodes) {
                tree.SetNodeChecked(node, check);
            }
            tree.TreeList.Invalidate();
        }

        /// <summary>
        /// The export form has a service context of its own, current while it is open; the list is
        /// refreshed only after the form is disposed, back in this window's context, so the
        /// galleries load the recoloured copies that the form saved.
        /// </summary>
        void ExportIconPack(FolderListSection section) {
            var folders = section.Tree.SelectedFolders.Where(x => x != null).Select(x => x.FolderInfo).ToArray();
            DialogResult result;
            using(var form = new IconPackExportForm(section.Tree.IconsKind)) {
                form.SelectedFolders = folders;
                result = form.ShowDialog(FindForm());
            }
            if(result == DialogResult.OK) {
                section.Tree.RefreshFolders();
            }
        }

        /// <summary>
        /// Removes the recoloured copies of the checked folders and loads their icons again from
        /// the original files. Each folder's errors are shown one box at a time.
        /// </summary>
        void UndoIconPackExport(FolderListSection section) {
            var folders = section.Tree.SelectedFolders.Where(x => x != null).ToArray();
            foreach(var folder in folders) {
                folder.ResetCache();
            }
            section.Tree.RefreshFolders();
            foreach(var error in folders.SelectMany(x => x.Errors[CustomIconsFolderLoadInfo.Operation.ResetCache])) {
                MessageBox.Show(error, FindForm(), true);
            }
        }

        void OnCustomIconsLoadStarted(object sender, CustomIconsLoadEventArgs e) {
            GetSection(e.IconKind).IsLoading = true;
        }

        /// <summary>
        /// Loads that report no changes (the galleries' first load of the stored folders) reach the
        /// list here.
        /// </summary>
        void OnCustomIconsLoadEnded(object sender, CustomIconsLoadEventArgs e) {
            var section = GetSection(e.IconKind);
            section.IsLoading = false;
            section.Tree.RefreshHierarchy();
        }

        /// <summary>
        /// One icon kind: a caption and the buttons above, the search box (hidden until the search
        /// button shows it) and the folder list below. Buttons that need checked folders or any
        /// folder are enabled only then, and none while a load of this kind runs.
        /// </summary>
        class FolderListSection : Panel {
            readonly TextBox searchEdit = new TextBox { Dock = DockStyle.Top, Visible = false };
            bool isLoading;

            public FolderListSection(SvgIconKind iconsKind, string caption) {
                Dock = DockStyle.Fill;
                Tree = new CustomIconPathsTree {
                    Dock = DockStyle.Fill,
                    IconsKind = iconsKind,
                    EmptyPlaceholder = "No folders. Add a folder with SVG icons."
                };
                var toolbar = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, WrapContents = true };
                toolbar.Controls.Add(new Label { Text = caption, AutoSize = true, Font = new Font(Font.FontFamily, 11f, FontStyle.Bold), Margin = new Padding(3, 8, 12, 3) });
                AddButton = CreateButton(toolbar, "Add Folder...", null);
                RemoveButton = CreateButton(toolbar, "Remove", Properties.Resources.RemoveAllPaths);
                RefreshButton = CreateButton(toolbar, "Refresh", Properties.Resources.RefreshPaths);
                SearchButton = CreateButton(toolbar, "Search", Properties.Resources.SearchInPathList);
                CheckAllButton = CreateButton(toolbar, "Check All", Properties.Resources.SelectAll);
                ExportButton = CreateButton(toolbar, "Icon Pack Export", Properties.Resources.IconPackExport);
                var exportMenu = new ContextMenuStrip();
                ColorizeItem = new ToolStripMenuItem("Colorize...", RenderMenuImage(Properties.Resources.Colorize));
                UndoColorizationItem = new ToolStripMenuItem("Undo Colorization", RenderMenuImage(Properties.Resources.UndoColorization));
                exportMenu.Items.AddRange(new ToolStripItem[] { ColorizeItem, UndoColorizationItem });
                ExportButton.Click += (s, e) => exportMenu.Show(ExportButton, new Point(0, ExportButton.Height));
                searchEdit.TextChanged += (s, e) => Tree.TreeList.ApplyFindFilter(searchEdit.Text);
                searchEdit.KeyDown += OnSearchEditKeyDown;
                // Docking goes from the last control added to the first, so the list, added first,
                // takes the room that the toolbar and the search box leave.
                Controls.Add(Tree);
                Controls.Add(searchEdit);
                Controls.Add(toolbar);
                Tree.ItemsChanged += (s, e) => UpdateButtons();
                Tree.SelectionChanged += (s, e) => UpdateButtons();
                UpdateButtons();
            }

            public CustomIconPathsTree Tree { get; private set; }
            public SimpleButton AddButton { get; private set; }
            public SimpleButton RemoveButton { get; private set; }
            public SimpleButton RefreshButton { get; private set; }
            public SimpleButton SearchButton { get; private set; }
            public SimpleButton CheckAllButton { get; private set; }
            public SimpleButton ExportButton { get; private set; }
            public ToolStripMenuItem ColorizeItem { get; private set; }
            public ToolStripMenuItem UndoColorizationItem { get; private set; }

            public bool IsLoading {
                get { return isLoading; }
                set {
                    isLoading = value;
                    UpdateButtons();
                }
            }

            static Image RenderMenuImage(SvgImage image) {
                return new SvgBitmap(image).Render(new Size(16, 16), null, DefaultBoolean.Default, DefaultBoolean.Default);
            }

            static SimpleButton CreateButton(Control toolbar, string text, SvgImage image) {
                var button = new SimpleButton {
                    Text = text,
                    AutoSize = true,
                    AllowFocus = false
                };
                if(image != null) {
                    button.ImageOptions.SvgImage = image;
                    button.ImageOptions.SvgImageSize = new Size(16, 16);
                    button.ImageOptions.ImageToTextAlignment = ImageAlignToText.LeftCenter;
                }
                toolbar.Controls.Add(button);
                return button;
            }

            void UpdateButtons() {
                bool hasFolders = Tree.TreeList.Nodes.Any();
                bool hasChecked = Tree.GetCheckedNodes().Length > 0;
                AddButton.Enabled = !IsLoading;
                RefreshButton.Enabled = SearchButton.Enabled = CheckAllButton.Enabled = !IsLoading && hasFolders;
                RemoveButton.Enabled = ExportButton.Enabled = !IsLoading && hasChecked;
            }

            /// <summary>
            /// Shows the search box, or hides it and clears the search so every folder shows again.
            /// </summary>
            public void ToggleSearch() {
                searchEdit.Visible = !searchEdit.Visible;
                if(searchEdit.Visible) {
                    searchEdit.Select();
                }
                else {
                    searchEdit.Text = string.Empty;
                }
            }

            void OnSearchEditKeyDown(object sender, KeyEventArgs e) {
                if(e.KeyCode == Keys.Escape) {
                    ToggleSearch();
                    e.Handled = true;
                }
            }
        }
    }
}
