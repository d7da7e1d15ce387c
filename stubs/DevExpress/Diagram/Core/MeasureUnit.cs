// Stand-in for DevExpress.Diagram.Core measure units, written from this program's calls only; not the vendor's code.
namespace DevExpress.Diagram.Core {
    /// <summary>
    /// The unit in which a diagram measures and snaps; a program derives its own units from it.
    /// The grid shows a line every GridCellSize logical units, and items moved with the mouse move
    /// by whole cells.
    /// </summary>
    public class MeasureUnit {
        protected MeasureUnit(double gridCellSize) {
            GridCellSize = gridCellSize;
        }

        internal double GridCellSize { get; }
    }
}
