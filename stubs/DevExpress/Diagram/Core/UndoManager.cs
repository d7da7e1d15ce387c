// Stand-in for the DevExpress diagram undo manager, written from this program's calls only; not the vendor's code.
using System.Collections.Generic;
using DevExpress.Diagram.Core.Native;

namespace DevExpress.Diagram.Core {
    /// <summary>
    /// The undoable transactions of one diagram, most recent last, and those undone since the last
    /// edit (for redo). A new transaction ends the redo history.
    /// </summary>
    public class UndoManager {
        readonly List<DiagramTransaction> undoStack = new List<DiagramTransaction>();
        readonly List<DiagramTransaction> redoStack = new List<DiagramTransaction>();

        internal UndoManager() { }

        public bool CanUndo() {
            return undoStack.Count > 0;
        }
        internal bool CanRedo() {
            return redoStack.Count > 0;
        }
        public void Clear() {
            undoStack.Clear();
            redoStack.Clear();
        }
        internal void Add(DiagramTransaction transaction) {
            undoStack.Add(transaction);
            redoStack.Clear();
        }
        /// <summary>Reverts the most recent transaction; false when there is none.</summary>
        internal bool Undo() {
            if(undoStack.Count == 0)
                return false;
            var transaction = undoStack[undoStack.Count - 1];
            undoStack.RemoveAt(undoStack.Count - 1);
            transaction.Undo();
            redoStack.Add(transaction);
            return true;
        }
        /// <summary>Applies the most recently undone transaction again; false when there is none.</summary>
        internal bool Redo() {
            if(redoStack.Count == 0)
                return false;
            var transaction = redoStack[redoStack.Count - 1];
            redoStack.RemoveAt(redoStack.Count - 1);
            transaction.Redo();
            undoStack.Add(transaction);
            return true;
        }
    }
}
