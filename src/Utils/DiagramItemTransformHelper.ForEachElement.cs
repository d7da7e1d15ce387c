using System;
using DevExpress.XtraDiagram;

namespace SvgIconBuilder.Utils {
    public static partial class DiagramItemTransformHelper {
        /// <summary>
        /// Calls the action on the item, then on every item inside it, depth first.
        /// </summary>
        internal static void ForEachElement(DiagramItem item, Action<DiagramItem> action) {
            action(item);
            var container = item as DiagramContainer;
            if(container == null)
                return;
            foreach(var child in container.Items)
                ForEachElement(child, action);
        }
    }
}
