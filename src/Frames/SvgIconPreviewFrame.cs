using System.Windows.Forms;
using DevExpress.Utils.Svg;

namespace SvgIconBuilder.Frames {
    /// <summary>
    /// The preview page: the builder's icon in the default, dark and monochrome palettes.
    /// </summary>
    public class SvgIconPreviewFrame : UserControl {
        public SvgImage Icon { get; set; }
    }
}
