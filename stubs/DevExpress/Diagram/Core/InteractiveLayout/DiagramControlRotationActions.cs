// Stand-in for DevExpress diagram rotation actions, written from this program's calls only; not the vendor's code.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using DevExpress.Diagram.Core.Native;
using DevExpress.XtraDiagram;

namespace DevExpress.Diagram.Core.InteractiveLayout {
    public enum ItemsActionSource {
        Keyboard
    }

    public static class DiagramControlRotationActions {
        /// <summary>
        /// Turns each item by <paramref name="angle"/> degrees about <paramref name="center"/>
        /// (diagram coordinates) as steps of the transaction: its centre moves around the point and
        /// its Angle drops by <paramref name="angle"/>, kept within [0, 360). A positive angle turns
        /// clockwise on screen; since a positive Angle shows counterclockwise (as the SVG export's
        /// rotate(-Angle) draws it), -90 turns an item left both on screen and in the saved SVG.
        /// <paramref name="snap"/> asks for snapping of the result, which this stand-in does not do.
        /// </summary>
        public static void RotateItems(IDiagramControl diagram, IEnumerable<IDiagramItem> items, double angle, ItemsActionSource source, System.Windows.Point center, bool snap, TransactionWithContext transaction) {
            foreach(var item in items.Cast<DiagramItem>().ToList()) {
                var bounds = item.GetAbsoluteBounds();
                var offset = DiagramItem.RotateVector(bounds.X + bounds.Width / 2 - center.X, bounds.Y + bounds.Height / 2 - center.Y, -angle);
                var parentLocation = item.ParentItem != null ? item.ParentItem.GetAbsoluteBounds().Location : PointF.Empty;
                var newBounds = new RectangleF(
                    (float)(center.X + offset.X - bounds.Width / 2 - parentLocation.X),
                    (float)(center.Y + offset.Y - bounds.Height / 2 - parentLocation.Y),
                    bounds.Width, bounds.Height);
                float newAngle = (float)(((item.Angle - angle) % 360 + 360) % 360);
                var properties = TypeDescriptor.GetProperties(item);
                DiagramPropertyActions.SetItemProperty(transaction.Transaction, item, newBounds, properties["Bounds"]);
                DiagramPropertyActions.SetItemProperty(transaction.Transaction, item, newAngle, properties["Angle"]);
            }
        }
    }
}
