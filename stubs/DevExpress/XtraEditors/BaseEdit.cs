// Stand-in for DevExpress.XtraEditors editors, written from this program's calls only; not the vendor's code.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Svg;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors {
    /// <summary>
    /// An editor control: its settings live in Properties (made by CreateRepositoryItem), its value
    /// in EditValue; it paints through the view info and painter of its Properties.
    /// </summary>
    public class BaseEdit : Control {
        protected RepositoryItem fProperties;
        BaseEditViewInfo viewInfo;
        object editValue;

        public BaseEdit() {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
            CreateRepositoryItem();
            if(fProperties.OwnerEdit == null)
                fProperties.SetOwnerEditCore(this);
        }

        public RepositoryItem Properties { get { return fProperties; } }

        public virtual object EditValue {
            get { return editValue; }
            set {
                if(Equals(editValue, value))
                    return;
                editValue = value;
                OnEditValueChanged();
            }
        }
        protected BaseEditViewInfo ViewInfo {
            get {
                if(viewInfo == null)
                    viewInfo = fProperties.CreateViewInfo();
                viewInfo.Bounds = ClientRectangle;
                viewInfo.EditValue = EditValue;
                viewInfo.MousePosition = PointToClient(Control.MousePosition);
                viewInfo.MouseButtons = Control.MouseButtons;
                viewInfo.CalcViewInfo();
                return viewInfo;
            }
        }

        protected virtual void CreateRepositoryItem() {
            fProperties = new RepositoryItem();
        }
        internal virtual void OnEditValueChanged() {
            Invalidate();
        }
        internal virtual void OnPropertiesChanged() {
            viewInfo = null;
            Invalidate();
        }
        /// <summary>Raises Validating and, when not cancelled, Validated; true when the value is valid.</summary>
        public virtual bool DoValidate() {
            var e = new CancelEventArgs();
            OnValidating(e);
            if(e.Cancel)
                return false;
            OnValidated(EventArgs.Empty);
            return true;
        }
        /// <summary>Acts as if the button was pressed and released at the point (client coordinates).</summary>
        protected void SendMouse(Point point, MouseButtons buttons) {
            var e = new MouseEventArgs(buttons, 1, point.X, point.Y, 0);
            OnMouseDown(e);
            OnMouseUp(e);
            OnMouseClick(e);
        }
        protected override void OnMouseDown(MouseEventArgs e) {
            base.OnMouseDown(e);
            fProperties.RaiseMouseDown(e);
            Invalidate();
        }
        protected override void OnMouseUp(MouseEventArgs e) {
            base.OnMouseUp(e);
            fProperties.RaiseMouseUp(e);
            Invalidate();
        }
        protected override void OnMouseMove(MouseEventArgs e) {
            base.OnMouseMove(e);
            Invalidate();
        }
        protected override void OnMouseLeave(EventArgs e) {
            base.OnMouseLeave(e);
            Invalidate();
        }
        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            using(var cache = new GraphicsCache(e.Graphics))
                fProperties.CreatePainter().Draw(new ControlGraphicsInfoArgs(ViewInfo, cache, ClientRectangle));
        }
    }

    /// <summary>An editor with a text box (the mask box) for typing its value.</summary>
    public class TextEdit : BaseEdit {
        readonly TextBox maskBox;

        public TextEdit() {
            maskBox = new TextBox { BorderStyle = System.Windows.Forms.BorderStyle.None };
            maskBox.TextChanged += (s, e) => EditValue = maskBox.Text;
            Controls.Add(maskBox);
            LayoutMaskBox();
        }

        internal TextBox MaskBox { get { return maskBox; } }
        public override string Text {
            get { return EditValue == null ? string.Empty : EditValue.ToString(); }
            set { EditValue = value; }
        }
        internal virtual bool IsMaskBoxVisible { get { return true; } }

        internal override void OnEditValueChanged() {
            string text = EditValue == null ? string.Empty : EditValue.ToString();
            if(maskBox != null && maskBox.Text != text)
                maskBox.Text = text;
            base.OnEditValueChanged();
        }
        internal override void OnPropertiesChanged() {
            base.OnPropertiesChanged();
            LayoutMaskBox();
        }
        internal virtual Rectangle GetMaskBoxBounds() {
            Rectangle r = ClientRectangle;
            r.Inflate(-2, -2);
            return r;
        }
        void LayoutMaskBox() {
            if(maskBox == null)
                return;
            maskBox.Bounds = GetMaskBoxBounds();
            maskBox.Font = Properties.Appearance.GetFont();
            maskBox.Visible = IsMaskBoxVisible;
        }
        protected override void OnSizeChanged(EventArgs e) {
            base.OnSizeChanged(e);
            LayoutMaskBox();
        }
        protected override void OnMouseClick(MouseEventArgs e) {
            base.OnMouseClick(e);
            if(maskBox.Visible && maskBox.Bounds.Contains(e.Location))
                maskBox.Focus();
        }
    }

    /// <summary>A text editor with buttons; clicking a button raises ButtonClick.</summary>
    public class ButtonEdit : TextEdit {
        public new RepositoryItemButtonEdit Properties { get { return (RepositoryItemButtonEdit)fProperties; } }
        protected new ButtonEditViewInfo ViewInfo { get { return (ButtonEditViewInfo)base.ViewInfo; } }

        public event ButtonPressedEventHandler ButtonClick;

        protected override void CreateRepositoryItem() {
            fProperties = new RepositoryItemButtonEdit();
        }
        internal override bool IsMaskBoxVisible { get { return Properties.TextEditStyle != TextEditStyles.HideTextEditor; } }
        internal override Rectangle GetMaskBoxBounds() {
            return ViewInfo.MaskBoxRect;
        }
        protected override void OnMouseClick(MouseEventArgs e) {
            base.OnMouseClick(e);
            if(e.Button != MouseButtons.Left)
                return;
            foreach(EditorButtonObjectInfoArgs info in ViewInfo.ButtonInfos) {
                if(info.Bounds.Contains(e.Location) && info.Button.Enabled) {
                    OnButtonClick(info.Button);
                    break;
                }
            }
        }
        internal virtual void OnButtonClick(EditorButton button) {
            var args = new ButtonPressedEventArgs(button);
            ButtonClick?.Invoke(this, args);
            Properties.RaiseButtonClick(this, button);
        }
    }

    /// <summary>Receives the text typed into a SearchControl.</summary>
    public interface ISearchControlClient {
        void ApplyFindFilter(string searchText);
    }

    /// <summary>
    /// A search box: FindDelay ms after the text changes (at once on Enter, and when the clear
    /// button is clicked) it runs ActionSearch, which hands the text to Client. Texts searched for
    /// (Enter, or leaving the box) are kept as recent searches, most recent first; the drop-down
    /// lists them and opens on a click in the text box when ShowDropDown is SingleClick, or with
    /// the MRU button or Alt+Down. Escape clears the text.
    /// </summary>
    public class SearchControl : ButtonEdit {
        const int MaxRecentSearches = 10;
        readonly Timer findTimer = new Timer();
        readonly List<string> recentSearches = new List<string>();
        ContextMenuStrip dropDown;

        public SearchControl() {
            findTimer.Tick += (s, e) => {
                findTimer.Stop();
                ActionSearch();
            };
            MaskBox.MouseClick += OnMaskBoxMouseClick;
            MaskBox.KeyDown += OnMaskBoxKeyDown;
        }

        public ISearchControlClient Client { get; set; }
        public new RepositoryItemSearchControl Properties { get { return (RepositoryItemSearchControl)fProperties; } }
        protected new SearchControlViewInfo ViewInfo { get { return (SearchControlViewInfo)base.ViewInfo; } }
        internal IList<string> RecentSearches { get { return recentSearches; } }
        internal bool IsDropDownShown { get { return dropDown != null && dropDown.Visible; } }

        protected override void CreateRepositoryItem() {
            fProperties = new RepositoryItemSearchControl();
        }
        internal override void OnEditValueChanged() {
            base.OnEditValueChanged();
            findTimer.Stop();
            findTimer.Interval = Math.Max(1, Properties.FindDelay);
            findTimer.Start();
        }
        /// <summary>The clear button empties the text before ButtonClick is raised; the MRU button opens the drop-down.</summary>
        internal override void OnButtonClick(EditorButton button) {
            if(button is ClearButton)
                EditValue = null;
            else if(button is MRUButton)
                OpenDropDown();
            base.OnButtonClick(button);
        }
        protected virtual void ActionSearch() {
            Client?.ApplyFindFilter(EditValue as string);
        }
        void OnMaskBoxMouseClick(object sender, MouseEventArgs e) {
            if(e.Button == MouseButtons.Left && Properties.ShowDropDown == DevExpress.XtraEditors.Controls.ShowDropDown.SingleClick)
                OpenDropDown();
        }
        void OnMaskBoxKeyDown(object sender, KeyEventArgs e) {
            if(e.KeyCode == Keys.Enter) {
                findTimer.Stop();
                ActionSearch();
                AddRecentSearch();
                e.SuppressKeyPress = true;
            }
            else if(e.KeyCode == Keys.Escape) {
                EditValue = null;
                e.SuppressKeyPress = true;
            }
            else if(e.KeyCode == Keys.Down && e.Alt) {
                OpenDropDown();
                e.SuppressKeyPress = true;
            }
        }
        protected override void OnLeave(EventArgs e) {
            base.OnLeave(e);
            AddRecentSearch();
        }
        /// <summary>Keeps the typed text (shown in the text box, not empty) at the top of the recent searches.</summary>
        void AddRecentSearch() {
            string text = (EditValue as string)?.Trim();
            if(!IsMaskBoxVisible || string.IsNullOrEmpty(text))
                return;
            recentSearches.RemoveAll(x => string.Equals(x, text, StringComparison.CurrentCultureIgnoreCase));
            recentSearches.Insert(0, text);
            if(recentSearches.Count > MaxRecentSearches)
                recentSearches.RemoveRange(MaxRecentSearches, recentSearches.Count - MaxRecentSearches);
        }
        /// <summary>The list of recent searches under the box; choosing one searches for it. Nothing opens without any.</summary>
        void OpenDropDown() {
            if(recentSearches.Count == 0 || !IsHandleCreated)
                return;
            dropDown?.Dispose();
            dropDown = new ContextMenuStrip();
            foreach(string text in recentSearches) {
                string value = text;
                dropDown.Items.Add(new ToolStripMenuItem(value, null, (s, e) => {
                    EditValue = value;
                    MaskBox.SelectionStart = MaskBox.TextLength;
                    MaskBox.Focus();
                }));
            }
            dropDown.Show(this, new Point(MaskBox.Left, Height));
        }
        protected override void Dispose(bool disposing) {
            if(disposing) {
                findTimer.Dispose();
                dropDown?.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>Shows a picture: a raster EditValue, or SvgImage drawn with the view info's palette.</summary>
    public class PictureEdit : BaseEdit {
        SvgImage svgImage;

        public new RepositoryItemPictureEdit Properties { get { return (RepositoryItemPictureEdit)fProperties; } }
        public SvgImage SvgImage {
            get { return svgImage; }
            set {
                svgImage = value;
                Invalidate();
            }
        }
        protected override void CreateRepositoryItem() {
            fProperties = new RepositoryItemPictureEdit();
        }
    }
}
