/*
 * Names each stage of a drag-and-drop operation, from drag start to drop.
 */
using System.Windows.Forms;

namespace SvgIconBuilder {
    public enum DragDropEventType {
        BeginDrag,
        QueryContinueDrag,
        GiveFeedback,
        DragOver,
        DragLeave,
        Drop,        
    }
}
