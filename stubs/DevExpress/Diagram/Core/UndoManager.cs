// Stand-in for the DevExpress diagram undo manager, written from this program's calls only; not the vendor's code.
using System.Collections.Generic;
using DevExpress.Diagram.Core.Native;

namespace DevExpress.Diagram.Core {
    /// <summary>The undoable transactions of one diagram, most recent last.</summary>
    public class UndoManager {
        readonly List<DiagramTransaction> undoStack = new List<DiagramTransaction>();

        internal UndoManager() { }

        public bool CanUndo() {
            return undoStack.Count > 0;
        }
        public void Clear() {
            undoStack.Clear();
        }
        internal void Add(DiagramTransaction transaction) {
            undoStack.Add(transaction);
        }
    }
}
