// Stand-in for DevExpress.Skins.XtraForm, written from this program's calls only; not the vendor's code.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;

namespace DevExpress.Skins.XtraForm {
    /// <summary>
    /// Paints a caption band at the top of the form and runs its own caption buttons. Draw fills
    /// the band, draws the icon and text, then gives each button its Bounds from right to left and
    /// paints it in a state taken from the hot and pressed fields. The mouse handlers set those
    /// fields by hit-testing against the Bounds from that layout. WMNCHitTest reports the band as
    /// the caption, except over a button (client) and over the icon (system menu).
    /// FormCaptionButtonKind declares no members in this stub, unlike DevExpress, whose enum names
    /// the standard caption buttons such as Close, Minimize and Maximize.
    /// </summary>
    [Flags]
    public enum FormCaptionButtonKind {
    }

    public enum FormCaptionButtonAction {
    }

    /// <summary>A button of the form caption, hit-tested by its Bounds; it shows its Text.</summary>
    public class FormCaptionButton {
        public Rectangle Bounds { get; set; }
        public string Text { get; set; }
    }

    /// <summary>
    /// The caption buttons. The window manager draws the standard ones, so CreateButtons starts the
    /// list empty and subclasses add their own.
    /// </summary>
    public class FormCaptionButtonCollection : CollectionBase {
        public FormCaptionButtonCollection(FormPainter owner) {
            Owner = owner;
        }
        public FormPainter Owner { get; private set; }
        public FormCaptionButton this[int index] { get { return (FormCaptionButton)List[index]; } }

        /// <summary>
        /// This stub ignores visibleButtons and only clears the list. DevExpress instead creates
        /// the standard caption buttons named by that argument.
        /// </summary>
        public virtual void CreateButtons(FormCaptionButtonKind visibleButtons) {
            Clear();
        }
        public void Insert(int index, FormCaptionButton button) {
            List.Insert(index, button);
        }
        /// <summary>The button under the mouse (form coordinates), or null.</summary>
        public FormCaptionButton GetButton(MouseEventArgs e, FormPainter painter) {
            foreach(FormCaptionButton button in List) {
                if(button.Bounds.Contains(e.Location))
                    return button;
            }
            return null;
        }
    }

    /// <summary>
    /// Paints a form caption (background, icon, text, buttons) and tracks the mouse over its
    /// buttons.
    /// </summary>
    public class FormPainter {
        const int WM_NCHITTEST = 0x84, HTCLIENT = 1, HTCAPTION = 2, HTSYSMENU = 3;
        readonly Control owner;
        readonly ISkinProvider provider;
        readonly SkinElement captionElement = new SkinElement("FormCaption");
        FormCaptionButtonCollection buttons;
        FormCaptionButton hotButton, pressedButton;

        public FormPainter(Control owner, ISkinProvider provider) {
            this.owner = owner;
            this.provider = provider;
        }

        public XtraEditors.XtraForm XtraFormOwner { get { return owner as XtraEditors.XtraForm; } }
        public IntPtr Handle { get { return owner.IsHandleCreated ? owner.Handle : IntPtr.Zero; } }
        public FormCaptionButtonCollection Buttons {
            get {
                if(buttons == null) {
                    buttons = CreateFormCaptionButtonCollection();
                    buttons.CreateButtons(default(FormCaptionButtonKind));
                }
                return buttons;
            }
        }
        /// <summary>The height of the caption band that XtraForm keeps at the top of its client area.</summary>
        internal const int CaptionHeight = 34;
        Rectangle CaptionBounds { get { return new Rectangle(0, 0, owner.ClientSize.Width, CaptionHeight); } }
        public Rectangle IconBounds {
            get {
                Size size = GetIconSize();
                Rectangle caption = CaptionBounds;
                return new Rectangle(caption.X + GetIconLeftMargin(), caption.Y + (caption.Height - size.Height) / 2, size.Width, size.Height);
            }
        }

        protected virtual FormCaptionButtonCollection CreateFormCaptionButtonCollection() {
            return new FormCaptionButtonCollection(this);
        }
        /// <summary>The caption text appearance: the owner's font and text colour.</summary>
        protected virtual AppearanceObject GetTextAppearance() {
            var appearance = new AppearanceObject();
            appearance.Font = owner.Font;
            appearance.ForeColor = owner.ForeColor;
            return appearance;
        }
        protected SkinElementInfo GetCaptionInfo() {
            return new SkinElementInfo(captionElement, CaptionBounds);
        }
        protected virtual Size GetIconSize() {
            Form form = owner as Form;
            return form != null && form.ShowIcon && form.Icon != null ? SystemInformation.SmallIconSize : Size.Empty;
        }
        protected virtual int GetIconLeftMargin() {
            return GetCaptionInfo().Element.ContentMargins.Left;
        }
        public virtual void DrawIcon(GraphicsCache cache) {
            Form form = owner as Form;
            if(form == null || form.Icon == null || GetIconSize().IsEmpty)
                return;
            cache.Graphics.DrawIcon(form.Icon, IconBounds);
        }
        protected virtual void DrawBackground(GraphicsCache cache) {
            ObjectPainter.DrawObject(cache, SkinElementPainter.Default, GetCaptionInfo());
        }
        protected virtual void DrawText(GraphicsCache cache) {
            AppearanceObject appearance = GetTextAppearance();
            Rectangle caption = CaptionBounds;
            Rectangle icon = IconBounds;
            Rectangle textBounds = Rectangle.FromLTRB(Math.Max(caption.Left, icon.Right), caption.Top, caption.Right, caption.Bottom);
            using(StringFormat format = appearance.GetStringFormat())
                cache.Graphics.DrawString(owner.Text, appearance.GetFont(), appearance.GetForeBrush(cache), textBounds, format);
        }
        protected virtual ObjectState CalcButtonState(FormCaptionButton button) {
            if(!owner.Enabled)
                return ObjectState.Disabled;
            ObjectState state = ObjectState.Normal;
            if(button == hotButton)
                state |= ObjectState.Hot;
            if(button == pressedButton)
                state |= ObjectState.Pressed;
            return state;
        }
        /// <summary>Draws the caption band: background, icon, text, then the buttons right-aligned.</summary>
        internal void Draw(Graphics graphics) {
            using(var cache = new GraphicsCache(graphics)) {
                DrawBackground(cache);
                DrawIcon(cache);
                DrawText(cache);
            }
            LayoutButtons(graphics);
            foreach(FormCaptionButton button in Buttons)
                DrawButton(graphics, button, CalcButtonState(button));
        }
        void LayoutButtons(Graphics graphics) {
            int right = CaptionBounds.Right - 4;
            var font = owner.Font;
            for(int i = Buttons.Count - 1; i >= 0; i--) {
                var button = Buttons[i];
                int width = (int)graphics.MeasureString(button.Text ?? string.Empty, font).Width + 24;
                button.Bounds = new Rectangle(right - width, 3, width, CaptionHeight - 6);
                right -= width + 2;
            }
        }
        void DrawButton(Graphics graphics, FormCaptionButton button, ObjectState state) {
            Color back = (state & ObjectState.Pressed) != 0 ? SystemColors.ControlDark : (state & ObjectState.Hot) != 0 ? SystemColors.ControlLight : SystemColors.Control;
            using(var brush = new SolidBrush(back))
                graphics.FillRectangle(brush, button.Bounds);
            graphics.DrawRectangle(SystemPens.ControlDark, button.Bounds);
            Color fore = state == ObjectState.Disabled ? SystemColors.GrayText : SystemColors.ControlText;
            TextRenderer.DrawText(graphics, button.Text, owner.Font, button.Bounds, fore, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
        /// <summary>Gives the painter a window message first; true means it was handled.</summary>
        public virtual bool DoWndProc(ref Message msg) {
            if(msg.Msg == WM_NCHITTEST) {
                WMNCHitTest(ref msg);
                return true;
            }
            return false;
        }
        /// <summary>Sets the hit-test result for the screen point of the message.</summary>
        protected virtual void WMNCHitTest(ref Message msg) {
            int packed = (int)msg.LParam.ToInt64();
            Point screen = new Point((short)(packed & 0xFFFF), (short)((packed >> 16) & 0xFFFF));
            Point pt = new Point(screen.X - owner.Left, screen.Y - owner.Top);
            int result = HTCLIENT;
            if(CaptionBounds.Contains(pt)) {
                FormCaptionButton button = Buttons.GetButton(new MouseEventArgs(MouseButtons.None, 0, pt.X, pt.Y, 0), this);
                result = button != null ? HTCLIENT : IconBounds.Contains(pt) ? HTSYSMENU : HTCAPTION;
            }
            msg.Result = new IntPtr(result);
        }
        public virtual bool OnMouseDown(MouseEventArgs e) {
            pressedButton = Buttons.GetButton(e, this);
            if(pressedButton != null && CalcButtonState(pressedButton) == ObjectState.Disabled)
                pressedButton = null;
            if(pressedButton != null)
                RedrawButtons();
            return pressedButton != null;
        }
        public virtual bool OnMouseUp(MouseEventArgs e) {
            FormCaptionButton pressed = pressedButton;
            pressedButton = null;
            if(pressed == null)
                return false;
            if(Buttons.GetButton(e, this) == pressed)
                OnClick(e, default(FormCaptionButtonAction));
            RedrawButtons();
            return true;
        }
        public virtual bool OnMouseMove(MouseEventArgs e) {
            FormCaptionButton button = Buttons.GetButton(e, this);
            if(button != hotButton) {
                hotButton = button;
                RedrawButtons();
            }
            return button != null;
        }
        /// <summary>A caption button was clicked; the standard buttons belong to the window manager.</summary>
        protected virtual void OnClick(MouseEventArgs e, FormCaptionButtonAction kind) {
        }
        protected void RedrawButtons() {
            owner.Invalidate(CaptionBounds);
        }
    }
}
