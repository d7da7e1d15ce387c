// Stand-in for DevExpress.XtraEditors.Repository, written from this program's calls only; not the vendor's code.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors.Repository {
    public enum ShowDefaultButtonsMode {
        AutoShowClear = 2
    }

    /// <summary>
    /// The settings of an editor, shared by the editor that owns them or by the cells of a list
    /// that edit with them. Changes are reported to the owner unless an update is in progress.
    /// </summary>
    public class RepositoryItem : Component, ISupportInitialize {
        int updateLock, initLock;

        public RepositoryItem() {
            Appearance = new AppearanceObject();
            AutoHeight = true;
        }

        public string Name { get; set; }
        public AppearanceObject Appearance { get; private set; }
        /// <summary>
        /// BorderStyle, AutoHeight and Padding change silently in this stub, with no
        /// OnPropertiesChanged call, while in DevExpress setting them updates the editors that use
        /// the item.
        /// </summary>
        public BorderStyles BorderStyle { get; set; }
        public bool AutoHeight { get; set; }
        public Padding Padding { get; set; }
        internal BaseEdit OwnerEdit { get; private set; }
        internal bool IsLocked { get { return updateLock > 0 || initLock > 0; } }

        public event MouseEventHandler MouseDown;
        public event MouseEventHandler MouseUp;

        protected void SetOwnerEdit(BaseEdit edit) {
            OwnerEdit = edit;
        }
        internal void SetOwnerEditCore(BaseEdit edit) {
            SetOwnerEdit(edit);
        }
        public virtual BaseEditViewInfo CreateViewInfo() {
            return new BaseEditViewInfo(this);
        }
        public virtual BaseEditPainter CreatePainter() {
            return new BaseEditPainter();
        }
        /// <summary>
        /// Only BeginUpdate and CancelUpdate exist here; DevExpress also has EndUpdate, which
        /// reports the changes made during the update.
        /// </summary>
        public void BeginUpdate() {
            updateLock++;
        }
        /// <summary>Ends an update without reporting the changes made during it.</summary>
        public void CancelUpdate() {
            if(updateLock > 0)
                updateLock--;
        }
        public virtual void BeginInit() {
            initLock++;
        }
        public virtual void EndInit() {
            if(initLock > 0 && --initLock == 0)
                OnPropertiesChanged();
        }
        /// <summary>
        /// Only tells the owner editor; this stub raises no PropertiesChanged event, which
        /// DevExpress's RepositoryItem also raises for its subscribers.
        /// </summary>
        protected internal virtual void OnPropertiesChanged() {
            if(IsLocked)
                return;
            OwnerEdit?.OnPropertiesChanged();
        }
        internal void RaiseMouseDown(MouseEventArgs e) {
            MouseDown?.Invoke(this, e);
        }
        internal void RaiseMouseUp(MouseEventArgs e) {
            MouseUp?.Invoke(this, e);
        }
    }

    /// <summary>
    /// Settings of a text box with buttons. The buttons made by CreateDefaultButton stand until
    /// initialization (BeginInit) starts, which replaces them with the designer's list.
    /// </summary>
    public class RepositoryItemButtonEdit : RepositoryItem {
        EditorButtonCollection buttons;
        bool hasOnlyDefaultButtons;

        public RepositoryItemButtonEdit() {
            buttons = CreateButtonCollection();
            CreateDefaultButton();
            hasOnlyDefaultButtons = true;
            buttons.Changed += (s, e) => {
                hasOnlyDefaultButtons = false;
                OnPropertiesChanged();
            };
        }

        TextEditStyles textEditStyle;

        public EditorButtonCollection Buttons { get { return buttons; } }
        /// <summary>Whether the text box shows (Standard) or the value is only drawn (HideTextEditor).</summary>
        public TextEditStyles TextEditStyle {
            get { return textEditStyle; }
            set {
                if(textEditStyle == value)
                    return;
                textEditStyle = value;
                OnPropertiesChanged();
            }
        }
        /// <summary>
        /// ButtonsStyle changes with no OnPropertiesChanged call in this stub, unlike TextEditStyle
        /// here and unlike DevExpress, where a change repaints the editor.
        /// </summary>
        public BorderStyles ButtonsStyle { get; set; }

        public event ButtonPressedEventHandler ButtonClick;

        internal virtual EditorButtonCollection CreateButtonCollection() {
            return new EditorButtonCollection();
        }
        public override BaseEditViewInfo CreateViewInfo() {
            return new ButtonEditViewInfo(this);
        }
        public virtual void CreateDefaultButton() {
            Buttons.Add(new EditorButton(ButtonPredefines.Ellipsis));
        }
        public override void BeginInit() {
            if(hasOnlyDefaultButtons)
                Buttons.Clear();
            base.BeginInit();
        }
        internal void RaiseButtonClick(object sender, EditorButton button) {
            ButtonClick?.Invoke(sender, new ButtonPressedEventArgs(button));
        }
    }

    public class SearchControlButtonCollection : EditorButtonCollection {
    }

    /// <summary>Settings of a search box: it applies its text to a client after FindDelay ms.</summary>
    public class RepositoryItemSearchControl : RepositoryItemButtonEdit {
        public RepositoryItemSearchControl() {
            AllowAutoApply = true;
            AllowFocused = true;
            FindDelay = 1000;
            ShowSearchButton = true;
            CycleOnDblClick = true;
            ShowDropDown = ShowDropDown.SingleClick;
        }

        public new SearchControlButtonCollection Buttons { get { return (SearchControlButtonCollection)base.Buttons; } }
        public bool AllowAutoApply { get; set; }
        public bool AllowFocused { get; set; }
        public ShowDropDown ShowDropDown { get; set; }
        public bool CycleOnDblClick { get; set; }
        public int FindDelay { get; set; }
        public bool NullValuePromptShowForEmptyValue { get; set; }
        public ShowDefaultButtonsMode ShowDefaultButtonsMode { get; set; }
        public bool ShowSearchButton { get; set; }

        internal override EditorButtonCollection CreateButtonCollection() {
            return new SearchControlButtonCollection();
        }
        public override void CreateDefaultButton() {
            Buttons.AddRange(new EditorButton[] { new ClearButton(), new SearchButton() });
        }
        public override BaseEditViewInfo CreateViewInfo() {
            return new SearchControlViewInfo(this);
        }
    }

    /// <summary>Settings of a check box; AllowGrayed allows the third (undefined) state.</summary>
    public class RepositoryItemCheckEdit : RepositoryItem {
        public bool AllowGrayed { get; set; }
        public event EventHandler CheckedChanged;

        public override BaseEditViewInfo CreateViewInfo() {
            return new CheckEditViewInfo(this);
        }
        public override BaseEditPainter CreatePainter() {
            return new CheckEditPainter();
        }
        internal void RaiseCheckedChanged(object sender) {
            CheckedChanged?.Invoke(sender, EventArgs.Empty);
        }
    }

    public class RepositoryItemPictureEdit : RepositoryItem {
        public string NullText { get; set; }
        public CameraMenuItemVisibility ShowCameraMenuItem { get; set; }

        public override BaseEditViewInfo CreateViewInfo() {
            return new PictureEditViewInfo(this);
        }
        public override BaseEditPainter CreatePainter() {
            return new PictureEditPainter();
        }
    }

    /// <summary>A button that an editor adds by itself.</summary>
    public class DefaultEditorButton : EditorButton {
        protected DefaultEditorButton(ButtonPredefines kind) : base(kind) {
        }
        protected DefaultEditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, ImageLocation imageLocation, Image image,
            bool allowGlyph, KeyShortcut shortcut, AppearanceObject appearance, string toolTip, object tag, SuperToolTip superTip, bool enableImageTransparency)
            : base(kind, caption, width, enabled, visible, false, new EditorButtonImageOptions { Image = image }, shortcut, appearance, null, null, null, toolTip, tag, superTip, default(ToolTipAnchor)) {
        }
    }

    /// <summary>Clears the editor's text.</summary>
    public class ClearButton : DefaultEditorButton {
        public ClearButton() : base(ButtonPredefines.Close) {
        }
        public ClearButton(string caption, int width, bool enabled, bool visible, ImageLocation imageLocation, Image image, bool allowGlyph,
            KeyShortcut shortcut, AppearanceObject appearance, string toolTip, object tag, SuperToolTip superTip, bool enableImageTransparency)
            : base(ButtonPredefines.Close, caption, width, enabled, visible, imageLocation, image, allowGlyph, shortcut, appearance, toolTip, tag, superTip, enableImageTransparency) {
        }
    }

    /// <summary>Shows the search glyph.</summary>
    public class SearchButton : DefaultEditorButton {
        public SearchButton() : base(ButtonPredefines.Glyph) {
        }
        public SearchButton(string caption, int width, bool enabled, bool visible, ImageLocation imageLocation, Image image, bool allowGlyph,
            KeyShortcut shortcut, AppearanceObject appearance, string toolTip, object tag, SuperToolTip superTip, bool enableImageTransparency)
            : base(ButtonPredefines.Glyph, caption, width, enabled, visible, imageLocation, image, allowGlyph, shortcut, appearance, toolTip, tag, superTip, enableImageTransparency) {
        }
    }

    /// <summary>Opens the list of recent searches.</summary>
    public class MRUButton : DefaultEditorButton {
        public MRUButton() : base(default(ButtonPredefines)) {
        }
    }
}

namespace DevExpress.XtraEditors.Repository {
    /// <summary>The repository items a control keeps for its cells.</summary>
    public class RepositoryItemCollection : System.Collections.Generic.IEnumerable<RepositoryItem> {
        readonly System.Collections.Generic.List<RepositoryItem> items = new System.Collections.Generic.List<RepositoryItem>();

        public void AddRange(RepositoryItem[] newItems) {
            foreach(RepositoryItem item in newItems)
                if(!items.Contains(item))
                    items.Add(item);
        }
        public System.Collections.Generic.IEnumerator<RepositoryItem> GetEnumerator() {
            return items.GetEnumerator();
        }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }
    }
}
