// Stand-in for DevExpress.XtraEditors controls, written from this program's calls only; not the vendor's code.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors {
    /// <summary>A component that gives its look to the controls that name it (for example a layout control).</summary>
    public interface IStyleController {
    }

    /// <summary>
    /// Unlike the library's BaseButton, which comes from its own skinned base control rather than
    /// from the WinForms Button, this stub is a plain Button, so standard button behaviour and
    /// painting apply.
    /// </summary>
    public class BaseButton : Button {
    }

    public class SimpleButtonImageOptions : ImageOptions {
        public ImageLocation Location { get; set; }
        public ImageAlignToText ImageToTextAlignment { get; set; }
    }

    /// <summary>A push button with an appearance and image options.</summary>
    public class SimpleButton : BaseButton {
        bool allowFocus = true;

        public SimpleButton() {
            Appearance = new AppearanceObject();
            ImageOptions = new SimpleButtonImageOptions();
            ShowFocusRectangle = DefaultBoolean.Default;
        }

        public AppearanceObject Appearance { get; private set; }
        public SimpleButtonImageOptions ImageOptions { get; private set; }
        /// <summary>
        /// This stub only stores the controller and never applies its look, whereas in the library
        /// a StyleController supplies the control's appearance and look and feel.
        /// </summary>
        public IStyleController StyleController { get; set; }
        public DefaultBoolean ShowFocusRectangle { get; set; }

        /// <summary>Whether the button takes the focus when clicked or tabbed to.</summary>
        public bool AllowFocus {
            get { return allowFocus; }
            set {
                allowFocus = value;
                SetStyle(ControlStyles.Selectable, value);
                TabStop = value;
            }
        }
        protected override bool ShowFocusCues {
            get { return ShowFocusRectangle != DefaultBoolean.False && base.ShowFocusCues; }
        }
        /// <summary>Takes the appearance font and the image (the SVG drawn at SvgImageSize) once the button is created.</summary>
        protected override void OnCreateControl() {
            // The appearance font and image are read once, when the handle is created, so later
            // changes to Appearance or ImageOptions do not show in this stub; the library's button
            // updates when they change.
            base.OnCreateControl();
            if(Appearance.Options.UseFont)
                Font = Appearance.Font;
            Size imageSize = ImageOptions.SvgImageSize.IsEmpty ? new Size(32, 32) : ImageOptions.SvgImageSize;
            Image image = ImageOptions.GetImage(imageSize, true, null);
            if(image == null)
                return;
            Image = image;
            if(ImageOptions.Location == ImageLocation.TopCenter) {
                ImageAlign = ContentAlignment.TopCenter;
                TextImageRelation = TextImageRelation.ImageAboveText;
            }
            else {
                ImageAlign = ContentAlignment.MiddleCenter;
                TextImageRelation = ImageOptions.ImageToTextAlignment == ImageAlignToText.LeftCenter ? TextImageRelation.ImageBeforeText : TextImageRelation.Overlay;
            }
        }
    }

    /// <summary>
    /// A button that stays pressed. Buttons of one parent that share a GroupIndex (0 or more) act
    /// as radio buttons; with GroupIndex -1 a click toggles the button.
    /// </summary>
    public class CheckButton : SimpleButton {
        bool checkedCore;

        public CheckButton() {
            GroupIndex = -1;
        }

        public int GroupIndex { get; set; }
        public bool Checked {
            get { return checkedCore; }
            set {
                if(checkedCore == value)
                    return;
                checkedCore = value;
                if(value)
                    UncheckGroup();
                Invalidate();
                OnCheckedChanged(EventArgs.Empty);
            }
        }
        public event EventHandler CheckedChanged;

        protected virtual void OnCheckedChanged(EventArgs e) {
            CheckedChanged?.Invoke(this, e);
        }
        void UncheckGroup() {
            if(GroupIndex < 0 || Parent == null)
                return;
            foreach(Control control in Parent.Controls) {
                CheckButton other = control as CheckButton;
                if(other != null && other != this && other.GroupIndex == GroupIndex)
                    other.Checked = false;
            }
        }
        protected override void OnClick(EventArgs e) {
            Checked = GroupIndex >= 0 ? true : !Checked;
            base.OnClick(e);
        }
        protected override void OnPaint(PaintEventArgs pevent) {
            base.OnPaint(pevent);
            if(Checked)
                ControlPaint.DrawBorder3D(pevent.Graphics, ClientRectangle, Border3DStyle.Sunken);
        }
    }

    /// <summary>A Panel whose border is set with BorderStyles.</summary>
    public class PanelControl : Panel, ISupportInitialize {
        BorderStyles borderStyle;

        public PanelControl() {
            base.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        }
        public new BorderStyles BorderStyle {
            get { return borderStyle; }
            set {
                borderStyle = value;
                base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
            }
        }
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    /// <summary>A Label with an appearance; the appearance font, colour and alignment apply to the text.</summary>
    public class LabelControl : Label {
        public LabelControl() {
            Appearance = new AppearanceObject();
        }
        public AppearanceObject Appearance { get; private set; }
        public bool AllowHtmlString { get; set; }
        /// <summary>
        /// As with the button, the controller is kept but never applied here.
        /// </summary>
        public IStyleController StyleController { get; set; }

        protected override void OnPaint(PaintEventArgs e) {
            // With AllowHtmlString this stub strips the tags and draws plain text, whereas the
            // library's LabelControl renders HTML-inspired formatting such as bold, italic and
            // colour.
            string text = AllowHtmlString ? System.Text.RegularExpressions.Regex.Replace(Text ?? string.Empty, "<[^>]*>", string.Empty) : Text;
            using(StringFormat format = Appearance.GetStringFormat()) {
                Font font = Appearance.Options.UseFont ? Appearance.GetFont() : Font;
                Color color = Appearance.Options.UseForeColor ? Appearance.ForeColor : ForeColor;
                using(var brush = new SolidBrush(color))
                    e.Graphics.DrawString(text, font, brush, ClientRectangle, format);
            }
        }
    }

    /// <summary>A line across the middle of the control.</summary>
    public class SeparatorControl : Control, ISupportInitialize {
        Orientation lineOrientation = Orientation.Horizontal;

        public SeparatorControl() {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }
        public Orientation LineOrientation {
            get { return lineOrientation; }
            set {
                lineOrientation = value;
                Invalidate();
            }
        }
        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            Rectangle r = ClientRectangle;
            if(LineOrientation == Orientation.Horizontal)
                e.Graphics.DrawLine(SystemPens.ControlDark, r.Left, r.Top + r.Height / 2, r.Right, r.Top + r.Height / 2);
            else
                e.Graphics.DrawLine(SystemPens.ControlDark, r.Left + r.Width / 2, r.Top, r.Left + r.Width / 2, r.Bottom);
        }
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    /// <summary>
    /// Two panels and a splitter. Horizontal puts the panels side by side; SplitterPosition is the
    /// size of the fixed panel (Panel2 when FixedPanel is Panel2, Panel1 otherwise). A position
    /// set before the control is big enough to hold it is applied once it is.
    /// </summary>
    public class SplitContainerControl : SplitContainer {
        SplitFixedPanel fixedPanel;
        int splitterPosition = -1;

        public SplitContainerControl() {
            Horizontal = true;
        }
        public bool Horizontal {
            get { return Orientation == Orientation.Vertical; }
            set {
                Orientation = value ? Orientation.Vertical : Orientation.Horizontal;
                ApplySplitterPosition();
            }
        }
        public new SplitFixedPanel FixedPanel {
            get { return fixedPanel; }
            set {
                fixedPanel = value;
                base.FixedPanel = value == SplitFixedPanel.Panel2 ? System.Windows.Forms.FixedPanel.Panel2 : System.Windows.Forms.FixedPanel.Panel1;
                ApplySplitterPosition();
            }
        }
        public int SplitterPosition {
            get {
                if(splitterPosition >= 0)
                    return splitterPosition;
                return fixedPanel == SplitFixedPanel.Panel2 ? TotalLength - SplitterDistance - SplitterWidth : SplitterDistance;
            }
            set {
                splitterPosition = value;
                ApplySplitterPosition();
            }
        }
        int TotalLength { get { return Orientation == Orientation.Vertical ? Width : Height; } }
        void ApplySplitterPosition() {
            if(splitterPosition < 0)
                return;
            int distance = fixedPanel == SplitFixedPanel.Panel2 ? TotalLength - splitterPosition - SplitterWidth : splitterPosition;
            if(distance > Panel1MinSize && distance < TotalLength - Panel2MinSize - SplitterWidth) {
                SplitterDistance = distance;
                splitterPosition = -1;
            }
        }
        protected override void OnSizeChanged(EventArgs e) {
            base.OnSizeChanged(e);
            ApplySplitterPosition();
        }
    }
}
