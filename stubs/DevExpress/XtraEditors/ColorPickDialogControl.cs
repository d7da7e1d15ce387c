// Stand-in for DevExpress.XtraEditors.ColorPickDialogControl, written from this program's calls only; not the vendor's code.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraEditors {
    /// <summary>
    /// A colour picker to host in a dialog: a swatch of the current colour and a button that opens
    /// the system colour dialog. Without AllowTransparency every colour is made opaque.
    /// </summary>
    public class ColorPickDialogControl : UserControl {
        readonly Panel swatch;
        readonly Button pickButton;
        Color color = Color.Black;

        public ColorPickDialogControl() {
            AllowTransparency = true;
            Size = new Size(240, 60);
            swatch = new Panel { Dock = DockStyle.Left, Width = 80, BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle, BackColor = color };
            pickButton = new Button { Dock = DockStyle.Fill, Text = "..." };
            swatch.Click += (s, e) => PickColor();
            pickButton.Click += (s, e) => PickColor();
            Controls.Add(pickButton);
            Controls.Add(swatch);
        }

        public bool AllowTransparency { get; set; }
        public Color Color {
            get { return color; }
            set {
                color = AllowTransparency || value.IsEmpty ? value : Color.FromArgb(255, value);
                swatch.BackColor = Color.FromArgb(255, color);
            }
        }

        void PickColor() {
            using(var dialog = new ColorDialog { Color = Color.FromArgb(255, color), FullOpen = true }) {
                if(dialog.ShowDialog(FindForm()) == DialogResult.OK)
                    Color = AllowTransparency ? Color.FromArgb(color.A, dialog.Color) : dialog.Color;
            }
        }
    }
}
