// Stand-in for DevExpress.Diagram.Core enumerations, written from this program's calls only; not the vendor's code.
namespace DevExpress.Diagram.Core {
    public enum ContainerDragMode {
        ByAnyPoint
    }

    public enum PointerToolDragMode {
        ByEntireBounds
    }

    public enum DiagramScrollMode {
        Page,
        Touch
    }

    public enum CanvasSizeMode {
        Fill
    }

    public enum ItemsChangedAction {
        Insert,
        Remove
    }

    public enum DiagramActionStage {
        Finished
    }

    public enum ModifySelectionMode {
        ReplaceSelection
    }

    public enum Direction {
        Up,
        Down,
        Left,
        Right
    }
}
