using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SvgIconBuilder.Components {
    /// <summary>
    /// Edits the category name of a custom icon folder; the client control of the tree's category
    /// edit dialog. Every text change validates the name: a blank name raises Validating with
    /// Cancel set (the dialog disables its OK button), any other raises Validated as well.
    /// </summary>
    public class CategoryNameChangeDialogControl : UserControl {
        readonly TextBox nameEdit = new TextBox { Dock = DockStyle.Top };

        public CategoryNameChangeDialogControl() {
            Controls.Add(nameEdit);
            Size = new Size(240, 28);
            nameEdit.TextChanged += OnNameEditTextChanged;
        }
        /// <summary>
        /// The name without leading and trailing spaces.
        /// </summary>
        public string EditName {
            get { return nameEdit.Text.Trim(); }
            set { nameEdit.Text = value; }
        }

        void OnNameEditTextChanged(object sender, EventArgs e) {
            var args = new CancelEventArgs();
            OnValidating(args);
            if(!args.Cancel) {
                OnValidated(EventArgs.Empty);
            }
        }
        protected override void OnValidating(CancelEventArgs e) {
            e.Cancel = EditName.Length == 0;
            base.OnValidating(e);
        }
        /// <summary>
        /// Each time the dialog shows, the name is selected so that typing replaces it.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e) {
            base.OnVisibleChanged(e);
            if(Visible) {
                nameEdit.Select();
                nameEdit.SelectAll();
            }
        }
    }
}
