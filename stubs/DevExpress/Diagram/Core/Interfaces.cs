// Stand-in for DevExpress.Diagram.Core interfaces, written from this program's calls only; not the vendor's code.
using System;

namespace DevExpress.Diagram.Core {
    /// <summary>An item of a diagram. DevExpress.XtraDiagram.DiagramItem is the implementation.</summary>
    public interface IDiagramItem {
    }

    /// <summary>An item drawn from a shape geometry.</summary>
    public interface IDiagramShapeBase : IDiagramItem {
        DevExpress.Diagram.Core.Shapes.ShapeGeometry ShapeGeometry { get; }
        string ContentBase { get; }
        /// <summary>The area of the text editor, in the item's own coordinates.</summary>
        System.Windows.Rect EditorBounds { get; }
    }

    /// <summary>A diagram. DevExpress.XtraDiagram.DiagramControl is the implementation.</summary>
    public interface IDiagramControl {
        /// <summary>Raised when the state that commands depend on may have changed (an edit, the selection).</summary>
        event EventHandler CommandsRequerySuggested;
        IAdornerFactory CreateAdornerFactory();
        void RaiseSelectionChanged();
    }

    /// <summary>Creates the adorners (selection frames and the like) of a diagram.</summary>
    public interface IAdornerFactory {
    }

    /// <summary>Drives an adorner from user input.</summary>
    public interface IAdornerController {
    }
}
