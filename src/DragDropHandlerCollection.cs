/*
 * Typed list of drag-drop handlers whose change events DragDropService watches.
 */
using DevExpress.XtraBars.Docking2010.Base;

namespace SvgIconBuilder {
	public class DragDropHandlerCollection : BaseMutableListEx<DragDropHandler> {
	}
}
