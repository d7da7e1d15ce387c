// Stand-in for DevExpress.XtraLayout.Utils, written from this program's calls only; not the vendor's code.
namespace DevExpress.XtraLayout.Utils {
    /// <summary>Space round the content of a layout item.</summary>
    public struct Padding {
        public Padding(int left, int right, int top, int bottom) {
            Left = left;
            Right = right;
            Top = top;
            Bottom = bottom;
        }
        public int Left { get; set; }
        public int Right { get; set; }
        public int Top { get; set; }
        public int Bottom { get; set; }
    }

    public enum LayoutMode {
        Table = 2
    }

    public enum InsertType {
        Left,
        Bottom = 3
    }

    public enum MoveType {
        Outside
    }

    public enum LayoutVisibility {
        Never = 1
    }
}
