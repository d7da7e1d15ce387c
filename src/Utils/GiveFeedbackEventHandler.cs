/*
 * Delegate signature for drag feedback handlers, taking Windows Forms GiveFeedbackEventArgs.
 */
using System.Windows.Forms;

namespace SvgIconBuilder.Utils {
    public delegate void GiveFeedbackEventHandler(object sender, GiveFeedbackEventArgs ea);
}
