// Stand-in for DevExpress.XtraDiagram.Base handlers, written from this program's calls only; not the vendor's code.
namespace DevExpress.XtraDiagram.Base {
    /// <summary>Handles the mouse and keyboard input of a diagram.</summary>
    public class DiagramControlHandler {
        public DiagramControlHandler(DiagramControl diagram) {
            Diagram = diagram;
        }

        internal DiagramControl Diagram { get; }
    }

    /// <summary>The input handler of the selection layer.</summary>
    public class DefaultSelectionLayerHandler {
    }
}
