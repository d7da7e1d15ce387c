// Stand-in for DevExpress.XtraEditors.ColorPickDialogControl, written from this program's calls only; not the vendor's code.
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace DevExpress.XtraEditors {
    /// <summary>
    /// A colour picker to host in a dialog: a swatch of the current colour, a grid of basic colours
    /// to click, a "#RRGGBB" box to type a colour into, and a button that opens the system colour
    /// dialog. Without AllowTransparency every colour is made opaque.
    /// </summary>
    public class ColorPickDialogControl : UserControl {
        static readonly Color[] BasicColors = {
            Color.FromArgb(0xD1, 0x1C, 0x1C), Color.FromArgb(0xFF, 0xB1, 0x15), Color.FromArgb(0xFF, 0xFF, 0x00), Color.FromArgb(0x03, 0x9C, 0x23),
            Color.FromArgb(0x00, 0xB4, 0xB4), Color.FromArgb(0x11, 0x77, 0xD7), Color.FromArgb(0x7B, 0x2F, 0xBE), Color.FromArgb(0xE0, 0x4E, 0xA0),
            Color.Black, Color.FromArgb(0x40, 0x40, 0x40), Color.FromArgb(0x72, 0x72, 0x72), Color.FromArgb(0xA0, 0xA0, 0xA0),
            Color.FromArgb(0xD0, 0xD0, 0xD0), Color.White, Color.FromArgb(0x80, 0x40, 0x00), Color.FromArgb(0x00, 0x40, 0x80)
        };
        readonly Panel swatch;
        readonly TextBox hexBox;
        readonly Button moreButton;
        Color color = Color.Black;
        bool updatingText;

        public ColorPickDialogControl() {
            AllowTransparency = true;
            Size = new Size(256, 80);
            swatch = new Panel { Bounds = new Rectangle(0, 0, 48, 48), BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle };
            Controls.Add(swatch);
            for(int i = 0; i < BasicColors.Length; i++) {
                Color basic = BasicColors[i];
                var cell = new Panel { Bounds = new Rectangle(56 + (i % 8) * 25, (i / 8) * 25, 22, 22), BackColor = basic, BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle, Cursor = Cursors.Hand };
                cell.Click += (s, e) => Color = Color.FromArgb(color.IsEmpty ? 255 : color.A, basic);
                Controls.Add(cell);
            }
            hexBox = new TextBox { Bounds = new Rectangle(0, 56, 80, 22), MaxLength = 7 };
            hexBox.TextChanged += (s, e) => OnHexTextChanged();
            Controls.Add(hexBox);
            moreButton = new Button { Bounds = new Rectangle(88, 55, 100, 24), Text = "More colors..." };
            moreButton.Click += (s, e) => PickColor();
            Controls.Add(moreButton);
            UpdateView();
        }

        public bool AllowTransparency { get; set; }
        public Color Color {
            get { return color; }
            set {
                color = AllowTransparency || value.IsEmpty ? value : Color.FromArgb(255, value);
                UpdateView();
            }
        }

        void UpdateView() {
            swatch.BackColor = Color.FromArgb(255, color);
            updatingText = true;
            hexBox.Text = string.Format("#{0:X2}{1:X2}{2:X2}", color.R, color.G, color.B);
            updatingText = false;
        }
        /// <summary>A complete "#RRGGBB" (or "RRGGBB") sets the colour, keeping its alpha.</summary>
        void OnHexTextChanged() {
            if(updatingText)
                return;
            string text = hexBox.Text.Trim().TrimStart('#');
            int rgb;
            if(text.Length != 6 || !int.TryParse(text, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out rgb))
                return;
            color = Color.FromArgb(AllowTransparency && !color.IsEmpty ? color.A : 255, (rgb >> 16) & 0xFF, (rgb >> 8) & 0xFF, rgb & 0xFF);
            swatch.BackColor = Color.FromArgb(255, color);
        }
        void PickColor() {
            using(var dialog = new ColorDialog { Color = Color.FromArgb(255, color), FullOpen = true }) {
                Form owner = FindForm();
                if(dialog.ShowDialog(owner) == DialogResult.OK)
                    Color = AllowTransparency ? Color.FromArgb(color.A, dialog.Color) : dialog.Color;
                // The hosting dialog takes the keyboard back (Enter, Escape) once the colour dialog is gone.
                owner?.Activate();
                hexBox.Focus();
            }
        }
    }
}
