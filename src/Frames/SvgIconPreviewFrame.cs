/*
 * Shows a single SVG image side by side in three items of a LayoutControl, one per palette id in
 * PaletteIds. Setting Icon gives the same image to every item and repaints the layout.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils.Svg;
using DevExpress.XtraLayout;
using SvgIconBuilder.Components;
using SvgIconBuilder.Utils;

namespace SvgIconBuilder.Frames {
    /// <summary>
    /// The preview page: the builder's icon in the default, dark and monochrome palettes, one
    /// PreviewItem each (its Tag names the palette).
    /// </summary>
    public class SvgIconPreviewFrame : UserControl {
        static readonly string[] PaletteIds = { IconPalettes.DefaultPaletteId, IconPalettes.DarkPaletteId, IconPalettes.MonochromePaletteId };
        readonly LayoutControl layoutControl = new LayoutControl { Dock = DockStyle.Fill };
        readonly PreviewItem[] previewItems = new PreviewItem[PaletteIds.Length];
        SvgImage iconCore;

        public SvgIconPreviewFrame() {
            for(int i = 0; i < PaletteIds.Length; i++) {
                // Items sit in one row, 260 square and 280 apart, so the left edges fall at 20,
                // 300 and 580, with a 20 gap between neighbours.
                previewItems[i] = new PreviewItem { Tag = PaletteIds[i], TextVisible = false, Location = new Point(20 + i * 280, 20), Size = new Size(260, 260) };
                // The image is drawn at 192 by 192 inside each 260 item.
                previewItems[i].ImageOptions.SvgImageSize = new Size(192, 192);
            }
            layoutControl.Root.Items.AddRange(previewItems);
            Controls.Add(layoutControl);
        }
        public SvgImage Icon {
            get { return iconCore; }
            set {
                iconCore = value;
                foreach(var item in previewItems)
                    item.ImageOptions.SvgImage = value;
                // Repaints the layout so the items show the new image at once.
                layoutControl.Invalidate();
            }
        }
    }
}
