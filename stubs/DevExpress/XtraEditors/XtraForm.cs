// Stand-in for DevExpress.XtraEditors.XtraForm, written from this program's calls only; not the vendor's code.
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Skins.XtraForm;
using DevExpress.Utils;

namespace DevExpress.XtraEditors {
    /// <summary>
    /// A Form with a look and feel, a caption appearance, a caption that may hold HTML tags, and a
    /// border painter made by CreateFormBorderPainter.
    /// </summary>
    public class XtraForm : Form {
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
