/*
 * Delegate signature for handlers of dragging over, taking DragOverEventArgs.
 */
using System.Windows.Forms;

namespace SvgIconBuilder.Utils {
    public delegate void DragOverEventHandler(object sender, DragOverEventArgs ea);
}
