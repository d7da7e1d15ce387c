/*
 * Delegate signature for handlers deciding whether dragging continues, taking
 * QueryContinueDragEventArgs.
 */
using System.Windows.Forms;

namespace SvgIconBuilder.Utils {
    public delegate void QueryContinueDragEventHandler(object sender, QueryContinueDragEventArgs ea);
}
