/*
 * Delegate signature for handlers of a drag start, taking DragBeginEventArgs.
 */
using System.Windows.Forms;

namespace SvgIconBuilder.Utils {
    public delegate void DragBeginEventHandler(object sender, DragBeginEventArgs ea);
}
