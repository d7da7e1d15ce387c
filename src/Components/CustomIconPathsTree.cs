/*
 * Shows custom icon folders as rows of a DevExpress TreeList, with a checkbox column, a path
 * column and a category column that carries edit, remove and visibility buttons. A helper builds
 * the nodes from the loading service, and the service's Changed event rebuilds only the folders
 * whose IconsKind matches this control. Mouse handlers store the hot node and which part of it is
 * under the pointer; the custom-draw handlers read those fields to choose what to paint, and a
 * painted header checkbox checks or unchecks every row. BeginUpdate and EndUpdate nest through a
 * counter so that ItemsChanged fires once, when the outermost EndUpdate runs. AddFolder scans a
 * folder on a worker thread, may ask whether to split it into subfolders, and then hands the
 * result to the service.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.Utils.Animation;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;
using DevExpress.XtraTreeList.ViewInfo;
using DevExpress.XtraTreeList.ViewInfo.Internal;
using SvgIconBuilder.Frames;
using SvgIconBuilder.Localization;
using SvgIconBuilder.Properties;

namespace SvgIconBuilder.Components {
    public class CustomIconPathsTree : UserControl {
        /// <summary>
        /// Nesting depth of BeginUpdate. While it is non-zero, node changes raise no ItemsChanged
        /// and the empty-tree placeholder is not painted.
        /// </summary>
        int isLockUpdateCounter;

        public event EventHandler ItemsChanged;
        public event EventHandler SelectionChanged;

        /// <summary>
        /// Identity keys under which the two dialogs are registered with and looked up in
        /// DialogService. They are plain objects, so each control instance has its own keys.
        /// </summary>
        readonly object addSubDirsConfirmDialogId = new object();
        readonly object categoryEditDialogId = new object();
        AppearanceObject emptySpaceAppearanceCore;
        private string emptyPlaceholderCore;
        /// <summary>
        /// Set at the start of InitializeDialogs, before it reads the DialogService property;
        /// otherwise that getter would call InitializeDialogs again and recurse without end.
        /// </summary>
        bool dialogsInitialized;

        public TreeList TreeList => treeList;

        /// <summary>
        /// True while the pointer is over a button of the category cell editor. It is updated only
        /// while the pointer is in a row cell.
        /// </summary>
        bool inRowCellButton;
        /// <summary>
        /// True while the pointer is on the checkbox glyph of a checkbox-column cell. Custom
        /// drawing then leaves that cell's hot state to the editor.
        /// </summary>
        bool inRowCellCheckbox;
        bool inRow;
        /// <summary>
        /// Hover and press state of the painted header checkbox. The hit test uses the rectangle
        /// computed during the last header paint.
        /// </summary>
        bool inColumnHeaderCheckbox;
        bool columnHeaderCheckboxDown;
        /// <summary>
        /// Pointer position and buttons from the last mouse event. They are fed into the header
        /// checkbox view info so that it draws hover and press states.
        /// </summary>
        Point lastMousePoint;
        TreeListNode hottrackedNode;
        MouseButtons lastMouseButtons;
        CheckEditViewInfo headerCheckEditViewInfo;
        CheckEditPainter headerCheckEditPainter;
        /// <summary>
        /// Set on a mouse-down over a category button, so the matching mouse-up does not also
        /// toggle the row's check.
        /// </summary>
        bool buttonIsDown;
        protected CustomIconPathsTreeHelper HierarchyHelper { get; private set; }

        public SvgIconKind IconsKind { get; set; }
        public bool IsLockUpdate => isLockUpdateCounter != 0;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public AppearanceObject EmptySpaceAppearance {
            get {
                if(emptySpaceAppearanceCore == null) {
                    emptySpaceAppearanceCore = new AppearanceObject();
                }
                return emptySpaceAppearanceCore;
            }
        }

        [DefaultValue(null)]
        public string EmptyPlaceholder {
            get {
                return emptyPlaceholderCore;
            }
            set {
                if(emptyPlaceholderCore == value)
                    return;
                emptyPlaceholderCore = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Tags of the checked top-level nodes. A node whose Tag is not a CustomIconsFolderLoadInfo
        /// gives a null entry.
        /// </summary>
        public CustomIconsFolderLoadInfo[] SelectedFolders =>
            GetCheckedNodes().Select(x => x.Tag as CustomIconsFolderLoadInfo).ToArray();


        [Browsable(false)]
        public TransitionService TransitionService => Services.GetService<TransitionService>();
        [Browsable(false)]
        public CustomIconsLoadingService CustomIconsLoadingService => Services.GetService<CustomIconsLoadingService>();

        [Browsable(false)]
        public DialogService DialogService {
            get {
                if(!dialogsInitialized) {
                    InitializeDialogs();
                }
                return Services.GetService<DialogService>();
            }
        }

        /// <summary>
        /// FindForm returns null while the control is not on a form, so the dialogs get their owner
        /// from whatever form holds the control at first use. The edit dialog has OK/Cancel with
        /// the OK text taken from the Save string and hosts a name editor. The confirmation dialog
        /// offers Yes/No/Cancel.
        /// </summary>
        void InitializeDialogs() {
            dialogsInitialized = true;
            var owner = FindForm();
            DialogService.Init<ActionChoiceDialog>(categoryEditDialogId)
                .With(null, owner,
                    MessageBoxButtons.OKCancel,
                    new StringId?[] { StringId.ConfirmationDialogSaveButtonText },
                    MessageBoxDefaultButton.Button1,
                    new CategoryNameChangeDialogControl(),
                    null, false);
            DialogService.Init<ActionChoiceDialog>(addSubDirsConfirmDialogId)
                .With(StringId.FolderBreakdownConfirmationDialogText, owner,
                    MessageBoxButtons.YesNoCancel,
                    null,
                    MessageBoxDefaultButton.Button1,
                    null,
                    null, false);
        }

        /// <summary>
        /// The service subscription is skipped when no CustomIconsLoadingService is available, and
        /// the tree then never rebuilds on service changes.
        /// </summary>
        public CustomIconPathsTree() {
            InitializeComponent();
            // This virtual factory runs inside the base constructor, so an override executes
            // before the derived constructor body.
            HierarchyHelper = CreateHierarchyHelper();
            if (CustomIconsLoadingService != null) {
                CustomIconsLoadingService.Changed += OnCustomIconsLoadingServiceChanged;
            }
            // Scales the fixed checkbox column width for DPI and rounds to nearest; for example,
            // 20 px at factor 1.5 gives 30.5, which truncates to 30.
            treeListCheckboxColumn.Width = (int)(treeListCheckboxColumn.Width* DpiProvider.Default.DpiScaleFactor + 0.5f);
            // The painter and view info come from the grayed-capable checkBox item and are reused
            // on every header paint.
            headerCheckEditPainter = checkBox.CreatePainter() as CheckEditPainter;
            headerCheckEditViewInfo = checkBox.CreateViewInfo() as CheckEditViewInfo;

        }

        protected virtual CustomIconPathsTreeHelper CreateHierarchyHelper() {
            return new CustomIconPathsTreeHelper(this);
        }

        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
            // The designer gets no data; at run time the first load builds the whole hierarchy.
            if(DesignMode) return;
            RefreshHierarchy();
        }

        void OnCustomIconsLoadingServiceChanged(object sender, CustomIconsCollectionChangedEventArgs ea) {
            // Keeps only the changed folders of this tree's icon kind, then passes them to
            // RefreshHierarchy, even when the array is empty.
            var changedPathLoadinfos = ea.ChangedItems.Where(x => x.FolderInfo.IconsKind == IconsKind).ToArray();
            RefreshHierarchy(changedPathLoadinfos);
        }

        void OnColumnFilterChanged(object sender, EventArgs e) {
            treeList.BeginUpdate();
            // Expands the nodes that match the current find text inside one update batch, then
            // scrolls the focused node into view.
            treeList.NodesIterator.DoOperation(new FoundNodeExpandOperation(treeList.FindFilterText));
            treeList.EndUpdate();
            treeList.MakeNodeVisible(treeList.FocusedNode);
        }

        void OnListNodeChanged(object sender, NodeChangedEventArgs e) {
            // Inside a BeginUpdate/EndUpdate pair the event is suppressed, because the outermost
            // EndUpdate raises it once.
            if(IsLockUpdate) return;
            RaiseTreeChanged();
        }

        protected void RaiseTreeChanged() {
            ItemsChanged?.Invoke(this, EventArgs.Empty);
        }

        void OnCustomDrawTreeListNodeCell(object sender, CustomDrawNodeCellEventArgs e) {
            if(e.EditViewInfo.Item is RepositoryItemButtonEdit) {
                CustomDrawRepositoryItemContextButtons(e);
            }
            if(e.EditViewInfo.Item is RepositoryItemCheckEdit) {
                CustomDrawRepositoryItemCheckBox(e);
            }
        }

        /// <summary>
        /// When the pointer is on this node's checkbox, the method returns without setting Handled,
        /// so the tree draws the editor's own hot state.
        /// </summary>
        void CustomDrawRepositoryItemCheckBox(CustomDrawNodeCellEventArgs e) {
            if(inRowCellCheckbox && e.Node == hottrackedNode) {
                return;
            }

            // When the pointer is elsewhere in the hot row, the editor's mouse position moves to
            // its own top-left corner for CalcViewInfo, so the checkbox draws hot for the whole
            // row. The real position is restored afterwards.
            if (inRow && e.Node == hottrackedNode && !inRowCellButton) {
                var mouse = e.EditViewInfo.MousePosition;
                e.EditViewInfo.MousePosition = e.EditViewInfo.Bounds.Location;
                e.EditViewInfo.CalcViewInfo();
                e.EditViewInfo.MousePosition = mouse;
                e.DefaultDraw();
                e.Handled = true;
            }
            else {
                // Other rows recompute the view info so that no hot state left from an earlier
                // paint is drawn.
                e.EditViewInfo.CalcViewInfo();
                e.DefaultDraw();
            }
            e.Handled = true;
        }

        /// <summary>
        /// The button editor is one repository item shared by every category cell. Each paint
        /// therefore changes its buttons, draws, and restores them.
        /// </summary>
        void CustomDrawRepositoryItemContextButtons(CustomDrawNodeCellEventArgs e) {
            var tag = e.Node.Tag as CustomIconsFolderLoadInfo;

            bool hottracked = e.Node == hottrackedNode;
            // A disabled folder keeps full detail even when not hovered, so its visibility button
            // stays visible.
            bool showAllButtons = hottracked || !tag.Enabled;

            e.EditViewInfo.DetailLevel = showAllButtons ? DetailLevel.Full : DetailLevel.Minimum;
            var item = e.EditViewInfo.Item as RepositoryItemButtonEdit;
            var enableButton = item.Buttons.FirstOrDefault(x => Equals(x.Tag, "enableButton"));
            // BeginUpdate paired with CancelUpdate changes button state without raising the item's
            // change notification, so the tree is not repainted again.
            item.BeginUpdate();
            foreach (var button in item.Buttons) {
                if (button != enableButton)
                    button.Visible = hottracked;
            }
            // When the row is hot, the image shows the action: Off for an enabled folder and On
            // for a disabled one. Otherwise it is always Off.
            enableButton.ImageOptions.SvgImage = hottracked ? (tag.Enabled ? Properties.Resources.CustomIconsFolderVisibleOff : Properties.Resources.CustomIconsFolderVisibleOn) : Properties.Resources.CustomIconsFolderVisibleOff;
            item.CancelUpdate();
            e.EditViewInfo.CalcViewInfo();
            e.DefaultDraw();
            item.BeginUpdate();
            // Makes all buttons visible again so the next cell and the in-place editor start from
            // the full button set.
            item.Buttons.ToList().ForEach(b => b.Visible = true);
            item.CancelUpdate();
            e.Handled = true;
        }

        /// <summary>
        /// Acts on the focused node, where the button editor is open. Buttons are told apart by
        /// their Tag strings.
        /// </summary>
        void OnRepositoryItemButtonClick(object sender, ButtonPressedEventArgs e) {
            var node = treeList.FocusedNode;
            var tag = node.Tag as CustomIconsFolderLoadInfo;
            if(Equals(e.Button.Tag, "removeButton")) {
                CustomIconsLoadingService.RemoveFolder(tag, true);
            }
            if(Equals(e.Button.Tag, "editButton")) {
                // Fills the dialog with the cell's current text. Cancel or an unchanged name exits
                // before anything is written.
                var view = DialogService.Query<ActionChoiceDialog>(categoryEditDialogId).GetClientControl<CategoryNameChangeDialogControl>();
                var currentName = node.GetDisplayText(treeList.FocusedColumn);
                view.EditName = currentName;
                var res = DialogService.Show(categoryEditDialogId);
                if(res == DialogResult.Cancel) return;
                if(currentName == view.EditName) return;
                // The cell shows the new name before the service associates the folder with that
                // category under a waiting indicator.
                node.SetValue(treeList.FocusedColumn, view.EditName);
                string categoryName = view.EditName;
                TransitionService.ShowWaitingIndicator(this);
                CustomIconsLoadingService.AssociateFolderWithCategory(tag, categoryName);
                TransitionService.HideWaitingIndicator();
            }
            if(Equals(e.Button.Tag, "enableButton")) {
                CustomIconsLoadingService.ChangeFolderVisibility(tag, !tag.Enabled);
                // Closing the editor makes the cell repaint through custom drawing, with the new
                // visibility image.
                treeList.CloseEditor();
            }
        }

        void OnTreeListPaint(object sender, TreeListPaintEventArgs e) {
            var treeList = sender as TreeList;
            if(treeList.Nodes.Any()) return;
            // During a locked update the tree may be empty only for a moment, so no placeholder is
            // painted.
            if(isLockUpdateCounter > 0) return;
            var gs = e.Cache.Graphics.Save();
            var scale = DpiProvider.Default.DpiScaleFactor;
            var size = new SizeF(treeList.ClientRectangle.Width * scale, treeList.ClientRectangle.Height * scale);
            // Scales about the center of the client area. For example, width 200 at factor 1.5
            // translates by (200-300)/2 = -50, and x=100 maps to -50+1.5·100 = 100, so the center
            // stays in place.
            e.Cache.Graphics.TranslateTransform((treeList.ClientRectangle.Width - size.Width) / 2, (treeList.ClientRectangle.Height - size.Height) / 2);
            e.Cache.Graphics.ScaleTransform(scale, scale);
            var sizeF = e.Cache.CalcTextSize(EmptyPlaceholder, EmptySpaceAppearance.GetFont(), EmptySpaceAppearance.GetStringFormat(), treeList.ClientSize);
            // The measured text is centered in the client rectangle. The saved graphics state is
            // restored at the end so the transform does not leak into later drawing.
            var rectangle = DevExpress.Utils.PlacementHelper.Arrange(sizeF.ToSize(), treeList.ClientRectangle, ContentAlignment.MiddleCenter);
            e.Cache.Graphics.DrawString(
                EmptyPlaceholder,
                EmptySpaceAppearance.GetFont(),
                EmptySpaceAppearance.GetForeBrush(e.Cache),
                rectangle,
                EmptySpaceAppearance.GetStringFormat());
            e.Cache.Graphics.Restore(gs);
        }

        void OnCustomDrawNodeIndent(object sender, CustomDrawNodeIndentEventArgs e) {
            e.DefaultDraw();
            var tl = sender as TreeList;
            // Takes the last line in the row's view info and fills a strip of its height along the
            // bottom of the indent area with its appearance. This carries the row's bottom line
            // under the indent. Rows without lines are left as drawn by default.
            var ri = tl.ViewInfo.RowsInfo[e.Node];
            var lastLine = ri.Lines.LastOrDefault();
            if(lastLine == null) {
                return;
            }
            e.Cache.FillRectangle(lastLine.Appearance, new Rectangle(e.TotalIndentBounds.X, e.TotalIndentBounds.Bottom - lastLine.Bounds.Height, e.TotalIndentBounds.Width, lastLine.Bounds.Height));
        }

        /// <summary>
        /// Calls must be paired with EndUpdate. An extra EndUpdate drives the counter negative, and
        /// IsLockUpdate then stays true.
        /// </summary>
        public void BeginUpdate() {
            isLockUpdateCounter++;
        }

        public void EndUpdate() {
            isLockUpdateCounter--;
            // ItemsChanged fires each time the counter returns to zero, even if nothing changed.
            if(!IsLockUpdate) {
                RaiseTreeChanged();
            }
        }

        public void RefreshFolders() {
            BeginUpdate();
            // The checked folders are captured before the service refresh, because the refresh can
            // rebuild the nodes.
            var selectedFolders = SelectedFolders;
            treeList.BeginUpdate();
            TransitionService.ShowWaitingIndicator(treeList);
            CustomIconsLoadingService.RefreshFolders(IconsKind, TreeList.Nodes.Select(x => x.Tag as CustomIconsFolderLoadInfo).ToArray());
            TransitionService.HideWaitingIndicator();
            // Re-checks each top-level node whose Tag equals a captured folder under Equals. Each
            // call raises SelectionChanged.
            var selectedNodes = treeList.Nodes.Where(n => selectedFolders.Any(f => Equals(f, n.Tag))).ToArray();
            foreach(var selectedNode in selectedNodes) {
                SetNodeChecked(selectedNode, true);
            }
            treeList.EndUpdate();
            EndUpdate();
        }

        public void RefreshHierarchy(IEnumerable<CustomIconsFolderLoadInfo> customPathLoadInfos = null) {
            BeginUpdate();
            // The lock groups all node changes made by the helper into one ItemsChanged.
            HierarchyHelper.RefreshHierarchy(customPathLoadInfos);
            EndUpdate();
        }

        public void RemoveSelectedFolders() {
            BeginUpdate();
            CustomIconsLoadingService.RemoveFolders(IconsKind, SelectedFolders, true);
            EndUpdate();
        }

        public async Task AddFolder(string folderPath) {
            BeginUpdate();
            // Invalidate followed by Update forces a repaint now, before tree painting is
            // suspended and the indicator is shown.
            TreeList.Invalidate();
            TreeList.Update();
            TreeList.BeginUpdate();
            TransitionService.ShowWaitingIndicator(TreeList);
            // The finally block balances both BeginUpdate calls when the result is empty or when
            // scanning or adding fails.
            try {
                // The scan runs on a thread-pool thread. BreakdownFolderToSubfolders uses Invoke
                // for everything that touches the UI.
                var customLoadInfos = await Task.Run(() => BreakdownFolderToSubfolders(folderPath));
                // An empty result means the user cancelled the split dialog.
                if(!customLoadInfos.Any()) {
                    return;
                }
                await CustomIconsLoadingService.AddIconFolders(customLoadInfos, IconsKind);
            }
            finally {
                TransitionService.HideWaitingIndicator();
                TreeList.EndUpdate();
                EndUpdate();
            }
        }

        /// <summary>
        /// Runs off the UI thread. The Discover errors are shown and the dialog is asked through
        /// Invoke.
        /// </summary>
        IEnumerable<CustomIconsFolderLoadInfo> BreakdownFolderToSubfolders(string folderPath) {
            var newCustomFolderLoadInfo = new CustomIconsFolderLoadInfo(new CustomIconsFolder {
                IconsKind = IconsKind,
                Path = folderPath
            });

            var subfolders = FindSubfolders(newCustomFolderLoadInfo);
            var independentSubfolders = FindIndependentSubfolders(subfolders);

            Invoke((Action)(() => {
                var errors = newCustomFolderLoadInfo.Errors[CustomIconsFolderLoadInfo.Operation.Discover];
                if(errors.Length != 0) {
                    foreach(var error in errors) {
                        MessageBox.Show(error, FindForm(), true);
                    }
                }
            }));
            DialogResult createSubfolders = DialogResult.No;
            // The question is asked only when more than one leaf directory exists. If it is not
            // asked, the answer stays No and the whole folder is added as one entry.
            if(independentSubfolders.Count > 1) {
                createSubfolders = (DialogResult)Invoke((Func<DialogResult>)(() => {
                    return DialogService.Show(addSubDirsConfirmDialogId);
                }));
                if(createSubfolders == DialogResult.Yes) {
                    return CreateSubfoldersLoadInfos(subfolders, independentSubfolders);
                }
            }
            // Cancel returns an empty set, so AddFolder stops without adding.
            if(createSubfolders == DialogResult.Cancel) {
                return new CustomIconsFolderLoadInfo[] { };
            }
            return new[] { newCustomFolderLoadInfo };
        }

        Dictionary<string, List<string>> FindSubfolders(CustomIconsFolderLoadInfo folderLoadInfo) {
            var subfolders = new Dictionary<string, List<string>>();
            foreach(var path in folderLoadInfo.AllPaths) {
                // Cuts every character after the last separator, so the key keeps its trailing
                // separator. For example, C:\icons\a\x.svg becomes C:\icons\a\.
                string subFolderPath = new string(path.Reverse().SkipWhile((ch, i) => ch != Path.DirectorySeparatorChar).Reverse().ToArray());
                if(!subfolders.ContainsKey(subFolderPath)) {
                    subfolders.Add(subFolderPath, new List<string>());
                }
                subfolders[subFolderPath].Add(path);
            }
            return subfolders;
        }

        /// <summary>
        /// Keeps directories that no other key contains as a substring, which are the leaves. With
        /// keys C:\i\ and C:\i\a\, only C:\i\a\ remains, because it contains C:\i\.
        /// </summary>
        Dictionary<string, List<string>> FindIndependentSubfolders(Dictionary<string, List<string>> subfolders) {
            return subfolders
                .Where(f => !subfolders.Any(x => x.Key != f.Key && x.Key.Contains(f.Key)))
                .ToDictionary(x => x.Key, x => x.Value);
        }

        /// <summary>
        /// Creates one entry per leaf directory and one per remaining ancestor directory, with
        /// trailing separators removed.
        /// </summary>
        IEnumerable<CustomIconsFolderLoadInfo> CreateSubfoldersLoadInfos(Dictionary<string, List<string>> subfolders, Dictionary<string, List<string>> independentSubfolders) {

            var newCustomPathLoadInfos = new List<CustomIconsFolderLoadInfo>();

            foreach(var subfolderPath in independentSubfolders.Keys) {
                newCustomPathLoadInfos.Add(new CustomIconsFolderLoadInfo(new CustomIconsFolder {
                    IconsKind = IconsKind,
                    Path = subfolderPath.TrimEnd(Path.DirectorySeparatorChar)
                }));
            }

            foreach(var dependentSubfolderPath in subfolders.Where(f => !independentSubfolders.Keys.Contains(f.Key)).ToDictionary(x => x.Key, x => x.Value).Keys) {
                var subfolderLoadInfo = new CustomIconsFolderLoadInfo(new CustomIconsFolder {
                    IconsKind = IconsKind,
                    Path = dependentSubfolderPath.TrimEnd(Path.DirectorySeparatorChar)
                }) {
                    // An ancestor entry lists as DisabledPaths the leaf directories that start
                    // with its path. For example, C:\i gets DisabledPaths = [C:\i\a], and C:\i\a
                    // is added as its own entry.
                    FolderInfo = {
                        DisabledPaths = independentSubfolders
                            .Where(x => x.Key.StartsWith(dependentSubfolderPath))
                            .Select(x => x.Key.TrimEnd(Path.DirectorySeparatorChar))
                            .ToArray()
                    }
                };
                newCustomPathLoadInfos.Add(subfolderLoadInfo);
            }
            return newCustomPathLoadInfos;
        }

        void OnTreeListMouseMove(object sender, MouseEventArgs e) {
            lastMousePoint = e.Location;
            TreeListHitInfo hitInfo = treeList.CalcHitInfo(e.Location);
            // Moving to another node closes the open editor, so the previous row draws through the
            // custom cell drawing again.
            if(hitInfo.Node != hottrackedNode) {
                treeList.CloseEditor();
            }
            hottrackedNode = hitInfo.Node;
            if(hitInfo.InColumn && hitInfo.Column.VisibleIndex == 0) {
                // Uses ContentRect from the last header paint as the hit area of the header
                // checkbox.
                inColumnHeaderCheckbox = headerCheckEditViewInfo.ContentRect.Contains(e.Location);
            }
            else {
                inColumnHeaderCheckbox = false;
            }
            if(hitInfo.InRowCell) {
                if(hitInfo.Column.VisibleIndex == 0) {
                    // Asks the cell's editor view info what lies under the pointer, telling the
                    // checkbox glyph or a button apart from the rest of the cell.
                    EditHitInfo editHitInfo = hitInfo.HitTest.CellInfo.EditorViewInfo.CalcHitInfo(e.Location);
                    inRowCellCheckbox = (editHitInfo.HitTest == EditHitTest.CheckBox);
                }
                else {
                    inRowCellCheckbox = false;
                }

                if (hitInfo.Column == treeListCategoryColumn) {
                    EditHitInfo editHitInfo = hitInfo.HitTest.CellInfo.EditorViewInfo.CalcHitInfo(e.Location);
                    inRowCellButton = editHitInfo.HitTest == EditHitTest.Button;
                } else {
                    inRowCellButton = false;
                }
            }
            inRow = hitInfo.InRow;
            // The whole tree repaints on every move because the hot-tracking state changes drawing
            // in several rows and in the header.
            treeList.Invalidate();
            
        }

        void OnTreeListMouseLeave(object sender, EventArgs e) {
            hottrackedNode = null;
            // Clears hover state so that no row or header checkbox stays drawn as hot.
            inRowCellCheckbox = inRow = inColumnHeaderCheckbox = false;
            treeList.Invalidate();
        }

        void OnTreeListMouseDown(object sender, MouseEventArgs e) {
            buttonIsDown = false;
            lastMouseButtons = e.Button;
            // The assignment both records whether the press started on the header checkbox and,
            // when it did, repaints it as pressed.
            if(columnHeaderCheckboxDown = inColumnHeaderCheckbox) {
                treeList.Invalidate();
            }
        }

        void OnTreeListMouseUp(object sender, MouseEventArgs e) {
            buttonIsDown = false;
            lastMouseButtons = e.Button;
            // The header action runs only when both press and release happen on the header
            // checkbox.
            if(!inColumnHeaderCheckbox || !columnHeaderCheckboxDown) {
                return;
            }
            var checkedNodesCount = GetCheckedNodes().Length;
            // If all nodes are checked, every row is unchecked; otherwise every row is checked.
            // For example, 3 of 5 checked leads to all 5 being checked.
            var createCheck = !(checkedNodesCount == treeList.AllNodesCount);
            treeList.Nodes.ToList().ForEach(x => SetNodeChecked(x, createCheck));
            treeList.Invalidate();
        }

        void OnTreeListRowClick(object sender, RowClickEventArgs e) {
            // A click on the checkbox itself is left to the checkbox editor. A click anywhere else
            // in the row toggles the check.
            if(e.HitInfo.InRowCheckBox) return;
            ToggleNodeCheck(e.Node);
        }

        /// <summary>
        /// Draws any checkbox view info with the shared header painter.
        /// </summary>
        protected void DrawCheckBox(GraphicsCache cache, CheckEditViewInfo checkEditViewInfo) {
            headerCheckEditPainter.Draw(new ControlGraphicsInfoArgs(checkEditViewInfo, cache, checkEditViewInfo.Bounds));
        }

        /// <summary>
        /// Only the first visible column gets the checkbox, drawn over the default header.
        /// </summary>
        void OnTreeListCustomDrawColumnHeader(object sender, CustomDrawColumnHeaderEventArgs e) {
            if(e.Column == null || e.Column.VisibleIndex != 0) return;
            var columnInfo = (DevExpress.XtraTreeList.ViewInfo.ColumnInfo)e.ObjectArgs;
            e.Painter.DrawObject(columnInfo);
            // Reset clears state left from the previous paint. The value is tri-state, and
            // checkBox allows the grayed state for the partial case.
            headerCheckEditViewInfo.Reset();
            headerCheckEditViewInfo.EditValue = IsAllSelected();
            headerCheckEditViewInfo.Bounds = CalcColumnHeaderCheckBoxArea(columnInfo);
            // Mouse state is passed only while the pointer is over the box; otherwise it draws in
            // its normal state.
            if(inColumnHeaderCheckbox) {
                headerCheckEditViewInfo.MousePosition = lastMousePoint;
                headerCheckEditViewInfo.MouseButtons = lastMouseButtons;
            }
            headerCheckEditViewInfo.CalcViewInfo(e.Cache.Graphics);
            headerCheckEditPainter.Draw(new ControlGraphicsInfoArgs(headerCheckEditViewInfo, e.Cache, headerCheckEditViewInfo.Bounds));
            e.Handled = true;
        }

        Rectangle CalcColumnHeaderCheckBoxArea(DevExpress.XtraTreeList.ViewInfo.ColumnInfo columnInfo) {
            // Margin is one pixel scaled and rounded; factor 1.25 gives 1.75, which truncates to
            // 1.
            int margin = (int)(1f * DpiProvider.Default.DpiScaleFactor + 0.5f);
            Rectangle rect = columnInfo.Bounds;
            rect.Height = treeList.ViewInfo.RowHeight;
            rect.Inflate(-margin * 2, -margin);
            // Makes the row-height box, shrunk by 2 margins on each side and 1 vertically, end 4
            // margins below the caption bottom.
            rect.Y = columnInfo.CaptionRect.Bottom - rect.Height + 4 * margin;
            return rect;
        }


        bool? IsAllSelected() {
            var checkedNodesCount = GetCheckedNodes().Length;
            // Returns true when all are checked and the tree is not empty, null for a partial
            // check, and false for none, including an empty tree.
            if (checkedNodesCount == treeList.AllNodesCount && treeList.AllNodesCount > 0) {
                return true;
            } else if (checkedNodesCount > 0) {
                return null;
            }
            return false;
        }

        void OnButtonEditMouseDown(object sender, MouseEventArgs e) {
            // Records whether the press landed on one of the category buttons.
            buttonIsDown = inRowCellButton;
        }

        void OnButtonEditMouseUp(object sender, MouseEventArgs e) {
            if (buttonIsDown) {
                return;
            }
            // A release in the category cell outside its buttons toggles the hot row's check, like
            // a click elsewhere in the row.
            ToggleNodeCheck(hottrackedNode);
            treeList.Invalidate();
        }

        private void repositoryItemCheckEdit1_CheckedChanged(object sender, EventArgs e) {
            // Toggles the first selected node and does nothing when there is no selection.
            var firstSelected = treeList.Selection.FirstOrDefault();
            if(firstSelected == null) return;
            ToggleNodeCheck(firstSelected);
        }

        public TreeListNode[] GetCheckedNodes() {
            // Looks only at top-level nodes. Each one must hold a bool in the checkbox column, or
            // the unboxing cast throws.
            return treeList.Nodes.Where(n => (bool)n.GetValue(treeListCheckboxColumn)).ToArray();
        }

        public bool NodeIsChecked(TreeListNode node) {
            return (bool)node.GetValue(treeListCheckboxColumn);
        }

        public void ToggleNodeCheck(TreeListNode targetNode) {
            SetNodeChecked(targetNode, !NodeIsChecked(targetNode));
        }

        public void SetNodeChecked(TreeListNode targetNode, bool value) {
            targetNode.SetValue(treeListCheckboxColumn, value);
            // SelectionChanged fires on every call, even if the value did not change.
            SelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomIconPathsTree));
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions2 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject5 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject6 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject7 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject8 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions3 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject9 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject10 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject11 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject12 = new DevExpress.Utils.SerializableAppearanceObject();
            treeList = new DevExpress.XtraTreeList.TreeList();
            treeListCheckboxColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            treeListPathColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            treeListCategoryColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            repositoryItemButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            checkBox = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            ((System.ComponentModel.ISupportInitialize)(treeList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(repositoryItemCheckEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(repositoryItemButtonEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(checkBox)).BeginInit();
            SuspendLayout();
            // 
            // treeList
            // 
            treeList.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            treeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            treeListCheckboxColumn,
            treeListPathColumn,
            treeListCategoryColumn});
            treeList.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(treeList, "treeList");
            treeList.Name = "treeList";
            treeList.OptionsBehavior.AllowExpandAnimation = DevExpress.Utils.DefaultBoolean.False;
            treeList.OptionsCustomization.AllowColumnMoving = false;
            treeList.OptionsDragAndDrop.ExpandNodeOnDrag = false;
            treeList.OptionsDragAndDrop.InsertNodesInSelectionOrder = false;
            treeList.OptionsFind.AllowFindPanel = false;
            treeList.OptionsFind.AllowIncrementalSearch = true;
            treeList.OptionsFind.ExpandNodesOnIncrementalSearch = true;
            treeList.OptionsFind.FindDelay = 500;
            treeList.OptionsFind.FindMode = DevExpress.XtraTreeList.FindMode.Always;
            treeList.OptionsFind.ShowSearchNavButtons = false;
            treeList.OptionsMenu.EnableColumnMenu = false;
            treeList.OptionsMenu.EnableFooterMenu = false;
            treeList.OptionsSelection.EnableAppearanceFocusedCell = false;
            treeList.OptionsSelection.EnableAppearanceFocusedRow = false;
            treeList.OptionsView.BestFitMode = DevExpress.XtraTreeList.TreeListBestFitMode.Full;
            treeList.OptionsView.FocusRectStyle = DevExpress.XtraTreeList.DrawFocusRectStyle.None;
            treeList.OptionsView.ShowFirstLines = false;
            treeList.OptionsView.ShowHierarchyIndentationLines = DevExpress.Utils.DefaultBoolean.False;
            treeList.OptionsView.ShowIndicator = false;
            treeList.OptionsView.ShowRoot = false;
            treeList.OptionsView.ShowTreeLines = DevExpress.Utils.DefaultBoolean.False;
            treeList.OptionsView.ShowVertLines = false;
            treeList.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            repositoryItemButtonEdit,
            checkBox,
            repositoryItemCheckEdit1});
            treeList.Tag = "Large";
            treeList.RowClick += OnTreeListRowClick;
            treeList.NodeChanged += OnListNodeChanged;
            treeList.CustomDrawColumnHeader += OnTreeListCustomDrawColumnHeader;
            treeList.CustomDrawNodeCell += OnCustomDrawTreeListNodeCell;
            treeList.CustomDrawNodeIndent += OnCustomDrawNodeIndent;
            treeList.ColumnFilterChanged += OnColumnFilterChanged;
            treeList.PaintEx += OnTreeListPaint;
            treeList.MouseDown += OnTreeListMouseDown;
            treeList.MouseLeave += OnTreeListMouseLeave;
            treeList.MouseMove += OnTreeListMouseMove;
            treeList.MouseUp += OnTreeListMouseUp;
            // 
            // treeListCheckboxColumn
            // 
            treeListCheckboxColumn.ColumnEdit = repositoryItemCheckEdit1;
            resources.ApplyResources(treeListCheckboxColumn, "treeListCheckboxColumn");
            treeListCheckboxColumn.Name = "treeListCheckboxColumn";
            treeListCheckboxColumn.OptionsColumn.AllowSize = false;
            treeListCheckboxColumn.OptionsColumn.AllowSort = false;
            treeListCheckboxColumn.OptionsColumn.FixedWidth = true;
            treeListCheckboxColumn.OptionsFilter.AllowFilter = false;
            // 
            // repositoryItemCheckEdit1
            // 
            resources.ApplyResources(repositoryItemCheckEdit1, "repositoryItemCheckEdit1");
            repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            repositoryItemCheckEdit1.CheckedChanged += repositoryItemCheckEdit1_CheckedChanged;
            // 
            // treeListPathColumn
            // 
            treeListPathColumn.AppearanceCell.Font = ((System.Drawing.Font)(resources.GetObject("treeListPathColumn.AppearanceCell.Font")));
            treeListPathColumn.AppearanceCell.Options.UseFont = true;
            treeListPathColumn.AppearanceHeader.Font = ((System.Drawing.Font)(resources.GetObject("treeListPathColumn.AppearanceHeader.Font")));
            treeListPathColumn.AppearanceHeader.Options.UseFont = true;
            resources.ApplyResources(treeListPathColumn, "treeListPathColumn");
            treeListPathColumn.FieldName = "treeListColumn1";
            treeListPathColumn.Name = "treeListPathColumn";
            treeListPathColumn.OptionsColumn.AllowEdit = false;
            treeListPathColumn.OptionsColumn.AllowSort = false;
            treeListPathColumn.OptionsFilter.AllowFilter = false;
            // 
            // treeListCategoryColumn
            // 
            treeListCategoryColumn.AppearanceCell.Font = ((System.Drawing.Font)(resources.GetObject("treeListCategoryColumn.AppearanceCell.Font")));
            treeListCategoryColumn.AppearanceCell.Options.UseFont = true;
            treeListCategoryColumn.AppearanceHeader.Font = ((System.Drawing.Font)(resources.GetObject("treeListCategoryColumn.AppearanceHeader.Font")));
            treeListCategoryColumn.AppearanceHeader.Options.UseFont = true;
            resources.ApplyResources(treeListCategoryColumn, "treeListCategoryColumn");
            treeListCategoryColumn.ColumnEdit = repositoryItemButtonEdit;
            treeListCategoryColumn.FieldName = "treeListColumn3";
            treeListCategoryColumn.Name = "treeListCategoryColumn";
            treeListCategoryColumn.OptionsColumn.AllowSort = false;
            treeListCategoryColumn.OptionsFilter.AllowFilter = false;
            // 
            // repositoryItemButtonEdit
            // 
            editorButtonImageOptions1.SvgImage = Properties.Resources.EditCategory;
            editorButtonImageOptions1.SvgImageSize = new System.Drawing.Size(16, 16);
            editorButtonImageOptions2.SvgImage = Properties.Resources.RemovePath;
            editorButtonImageOptions2.SvgImageSize = new System.Drawing.Size(16, 16);
            editorButtonImageOptions3.SvgImage = Properties.Resources.CustomIconsFolderVisibleOff;
            editorButtonImageOptions3.SvgImageSize = new System.Drawing.Size(16, 16);
            repositoryItemButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemButtonEdit.Buttons"))), resources.GetString("repositoryItemButtonEdit.Buttons1"), ((int)(resources.GetObject("repositoryItemButtonEdit.Buttons2"))), ((bool)(resources.GetObject("repositoryItemButtonEdit.Buttons3"))), ((bool)(resources.GetObject("repositoryItemButtonEdit.Buttons4"))), ((bool)(resources.GetObject("repositoryItemButtonEdit.Buttons5"))), editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, resources.GetString("repositoryItemButtonEdit.Buttons6"), ((object)(resources.GetString("repositoryItemButtonEdit.Buttons7"))), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("repositoryItemButtonEdit.Buttons8"))), ((DevExpress.Utils.ToolTipAnchor)(resources.GetObject("repositoryItemButtonEdit.Buttons9")))),
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemButtonEdit.Buttons10"))), resources.GetString("repositoryItemButtonEdit.Buttons11"), ((int)(resources.GetObject("repositoryItemButtonEdit.Buttons12"))), ((bool)(resources.GetObject("repositoryItemButtonEdit.Buttons13"))), ((bool)(resources.GetObject("repositoryItemButtonEdit.Buttons14"))), ((bool)(resources.GetObject("repositoryItemButtonEdit.Buttons15"))), editorButtonImageOptions2, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject5, serializableAppearanceObject6, serializableAppearanceObject7, serializableAppearanceObject8, resources.GetString("repositoryItemButtonEdit.Buttons16"), ((object)(resources.GetString("repositoryItemButtonEdit.Buttons17"))), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("repositoryItemButtonEdit.Buttons18"))), ((DevExpress.Utils.ToolTipAnchor)(resources.GetObject("repositoryItemButtonEdit.Buttons19")))),
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemButtonEdit.Buttons20"))), resources.GetString("repositoryItemButtonEdit.Buttons21"), ((int)(resources.GetObject("repositoryItemButtonEdit.Buttons22"))), ((bool)(resources.GetObject("repositoryItemButtonEdit.Buttons23"))), ((bool)(resources.GetObject("repositoryItemButtonEdit.Buttons24"))), ((bool)(resources.GetObject("repositoryItemButtonEdit.Buttons25"))), editorButtonImageOptions3, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject9, serializableAppearanceObject10, serializableAppearanceObject11, serializableAppearanceObject12, resources.GetString("repositoryItemButtonEdit.Buttons26"), ((object)(resources.GetString("repositoryItemButtonEdit.Buttons27"))), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("repositoryItemButtonEdit.Buttons28"))), ((DevExpress.Utils.ToolTipAnchor)(resources.GetObject("repositoryItemButtonEdit.Buttons29"))))});
            repositoryItemButtonEdit.Name = "repositoryItemButtonEdit";
            repositoryItemButtonEdit.Padding = new System.Windows.Forms.Padding(0, 0, 3, 0);
            repositoryItemButtonEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            repositoryItemButtonEdit.ButtonClick += OnRepositoryItemButtonClick;
            repositoryItemButtonEdit.MouseDown += OnButtonEditMouseDown;
            repositoryItemButtonEdit.MouseUp += OnButtonEditMouseUp;
            // 
            // checkBox
            // 
            checkBox.AllowGrayed = true;
            resources.ApplyResources(checkBox, "checkBox");
            checkBox.Name = "checkBox";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            Controls.Add(treeList);
            Name = "CustomIconPathsTree";
            ((System.ComponentModel.ISupportInitialize)(treeList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(repositoryItemCheckEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(repositoryItemButtonEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(checkBox)).EndInit();
            ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components;
        private TreeList treeList;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListPathColumn;
        /// <summary>
        /// Shared editor of the category column. The click and draw handlers identify its buttons
        /// by the Tag strings editButton, removeButton and enableButton.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEdit;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListCategoryColumn;
        /// <summary>
        /// Used only for painting the header checkbox; it allows the grayed state.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit checkBox;
        /// <summary>
        /// Must stay at visible index 0, because the hit tests and the header drawing check
        /// VisibleIndex == 0 to find it. Column moving is turned off.
        /// </summary>
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListCheckboxColumn;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;

        #endregion
    }
}
