using System.Drawing;
using System.Windows.Forms;

namespace SvgIconBuilder.Components {
    /// <summary>
    /// Edits the category name of a custom icon folder.
    /// </summary>
    public class CategoryNameChangeDialogControl : UserControl {
        readonly TextBox nameEdit = new TextBox { Dock = DockStyle.Top };

        public CategoryNameChangeDialogControl() {
            Controls.Add(nameEdit);
            Size = new Size(240, 28);
        }
        public string EditName {
            get { return nameEdit.Text; }
            set { nameEdit.Text = value; }
        }
    }
}
