/*
 * Three top-docked radio buttons, with Default Size checked at the start, offer one choice that
 * SelectedIconSizes reports. OriginalSize changes no choice; it only relabels the middle button
 * with the source width and height through a localized format.
 */
using System.Drawing;
using System.Windows.Forms;
using SvgIconBuilder.Localization;

namespace SvgIconBuilder.Components {
    /// <summary>
    /// Asks which sizes to save an imported icon in: the default size, its source size, or both.
    /// </summary>
    public class IconSizeSelectionDialogControl : UserControl {
        readonly RadioButton defaultSizeButton = new RadioButton { Text = "Default Size", Checked = true, Dock = DockStyle.Top, AutoSize = true };
        readonly RadioButton originalSizeButton = new RadioButton { Dock = DockStyle.Top, AutoSize = true };
        readonly RadioButton allSizesButton = new RadioButton { Text = "Both Sizes", Dock = DockStyle.Top, AutoSize = true };
        Size originalSizeCore;

        public IconSizeSelectionDialogControl() {
            // Top-docked controls stack so that the last one added sits on top. This order
            // therefore shows Default Size first and Both Sizes last.
            Controls.AddRange(new Control[] { allSizesButton, originalSizeButton, defaultSizeButton });
            Size = new Size(240, 80);
            // Labels the middle button before any size is known, as 0 by 0.
            OriginalSize = Size.Empty;
        }
        public IconSizes SelectedIconSizes {
            // Both Sizes is tested first, then the source size; when neither is checked, the
            // result is Default.
            get { return allSizesButton.Checked ? IconSizes.All : originalSizeButton.Checked ? IconSizes.Original : IconSizes.Default; }
        }
        public Size OriginalSize {
            get { return originalSizeCore; }
            set {
                originalSizeCore = value;
                originalSizeButton.Text = string.Format(Localizer.GetString(StringId.IconSizeSelectionDialogOriginalSizeFormat), value.Width, value.Height);
            }
        }
    }
}
