// Stand-in for DevExpress.XtraEditors.XtraForm, written from this program's calls only; not the vendor's code.
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Skins.XtraForm;
using DevExpress.Utils;

namespace DevExpress.XtraEditors {
    /// <summary>
    /// A Form with a look and feel, a caption appearance, a caption that may hold HTML tags, and a
    /// border painter made by CreateFormBorderPainter. The painter draws the caption (its image and
    /// buttons) in a band at the top of the client area and takes the mouse there; a borderless
    /// form has no caption.
    /// </summary>
    public class XtraForm : Form {
        public XtraForm() {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
            Padding = new Padding(0, FormPainter.CaptionHeight, 0, 0);
        }
        bool HasCaption { get { return FormBorderStyle != FormBorderStyle.None; } }
        protected override void OnLoad(System.EventArgs e) {
            if(!HasCaption)
                Padding = new Padding(0);
            base.OnLoad(e);
        }
        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            if(HasCaption)
                FormPainter.Draw(e.Graphics);
        }
        protected override void OnMouseDown(MouseEventArgs e) {
            FormPainter.OnMouseDown(e);
            base.OnMouseDown(e);
        }
        protected override void OnMouseMove(MouseEventArgs e) {
            FormPainter.OnMouseMove(e);
            base.OnMouseMove(e);
        }
        protected override void OnMouseUp(MouseEventArgs e) {
            FormPainter.OnMouseUp(e);
            base.OnMouseUp(e);
        }
        protected override void OnMouseLeave(System.EventArgs e) {
            FormPainter.OnMouseMove(new MouseEventArgs(MouseButtons.None, 0, -1, -1, 0));
            base.OnMouseLeave(e);
        }
        readonly UserLookAndFeel lookAndFeel = new UserLookAndFeel();
        readonly AppearanceObject appearance = new AppearanceObject();
        FormPainter formPainter;
        string htmlText;

        public UserLookAndFeel LookAndFeel { get { return lookAndFeel; } }
        public AppearanceObject Appearance { get { return appearance; } }
        public FormBorderEffect FormBorderEffect { get; set; }

        /// <summary>Whether the caption has the system (close) box.</summary>
        public bool CloseBox {
            get { return ControlBox; }
            set { ControlBox = value; }
        }
        /// <summary>The caption text with HTML tags; the window title shows it without the tags.</summary>
        public string HtmlText {
            get { return htmlText; }
            set {
                htmlText = value;
                Text = value == null ? string.Empty : Regex.Replace(value, "<[^>]*>", string.Empty);
            }
        }
        // The painter of the caption and border, created on first use.
        internal FormPainter FormPainter {
            get {
                if(formPainter == null)
                    formPainter = CreateFormBorderPainter();
                return formPainter;
            }
        }
        protected virtual FormPainter CreateFormBorderPainter() {
            return new FormPainter(this, LookAndFeel);
        }
    }
}
