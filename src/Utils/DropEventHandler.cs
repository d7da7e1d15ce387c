/*
 * Delegate signature for handlers of a drop, taking DropEventArgs.
 */
using System.Windows.Forms;

namespace SvgIconBuilder.Utils {
    public delegate void DropEventHandler(object sender, DropEventArgs ea);
}
