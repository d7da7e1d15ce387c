/*
 * Delegate signature for handlers of a drag leaving, taking DragLeaveEventArgs.
 */
using System.Windows.Forms;

namespace SvgIconBuilder.Utils {
    public delegate void DragLeaveEventHandler(object sender, DragLeaveEventArgs ea);
}
