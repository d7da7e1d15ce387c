using System.Windows.Forms;

namespace SvgIconBuilder.Frames {
    /// <summary>
    /// The settings page: the custom icon folders of each icon kind.
    /// </summary>
    public class SettingsFrame : UserControl {
    }
}
