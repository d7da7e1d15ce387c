// Stand-in for DevExpress diagram transactions, written from this program's calls only; not the vendor's code.
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraDiagram;

namespace DevExpress.Diagram.Core.Native {
    [Flags]
    public enum TransactionContext {
        /// <summary>The transaction is recorded for undo.</summary>
        Undo = 1,
        CheckBlock = 2,
        /// <summary>A program-defined transaction; it is recorded for undo too.</summary>
        Custom = 4
    }

    /// <summary>A group of changes that is undone as one step.</summary>
    public interface ITransaction {
    }

    /// <summary>The changes of one transaction, applied as they are added, each with the action that reverts it.</summary>
    internal sealed class DiagramTransaction : ITransaction {
        readonly List<KeyValuePair<Action, Action>> steps = new List<KeyValuePair<Action, Action>>();

        internal bool IsEmpty { get { return steps.Count == 0; } }

        internal static DiagramTransaction From(ITransaction transaction) {
            var result = transaction as DiagramTransaction;
            if(result == null)
                throw new ArgumentException("The transaction was not created by a diagram action.", nameof(transaction));
            return result;
        }
        /// <summary>Applies <paramref name="redo"/> now and records it with <paramref name="undo"/>.</summary>
        internal void Do(Action redo, Action undo) {
            redo();
            steps.Add(new KeyValuePair<Action, Action>(redo, undo));
        }
        /// <summary>Reverts the steps, the last one first.</summary>
        internal void Undo() {
            for(int i = steps.Count - 1; i >= 0; i--)
                steps[i].Value();
        }
        /// <summary>Applies the steps again, in their order.</summary>
        internal void Redo() {
            foreach(var step in steps)
                step.Key();
        }
    }

    public class TransactionWithContext {
        public TransactionWithContext(ITransaction transaction, TransactionContext context) {
            Transaction = transaction;
            Context = context;
        }

        internal ITransaction Transaction { get; }
        internal TransactionContext Context { get; }
    }

    /// <summary>Which items are selected once a transaction has run.</summary>
    public class RestoreSelectionInfo {
        RestoreSelectionInfo(IDiagramItem[] items) {
            Items = items;
        }

        internal IDiagramItem[] Items { get; }

        public static RestoreSelectionInfo RestoreSpecificItems(params IDiagramItem[] items) {
            return new RestoreSelectionInfo(items);
        }
    }

    public static class SelectionActions {
        /// <summary>
        /// Runs <paramref name="action"/> as one transaction of <paramref name="diagram"/>. With an
        /// Undo or Custom context the transaction becomes one undo step (when it changed anything).
        /// With <paramref name="restoreSelection"/> and a <paramref name="restoreSelectionInfo"/>,
        /// the items it names that are in the diagram become the selection.
        /// </summary>
        public static void Execute(IDiagramControl diagram, Action<ITransaction> action, TransactionContext context, string description, bool restoreSelection, RestoreSelectionInfo restoreSelectionInfo) {
            var control = DiagramControl.FromCore(diagram);
            var transaction = new DiagramTransaction();
            action(transaction);
            if(!transaction.IsEmpty && (context & (TransactionContext.Undo | TransactionContext.Custom)) != 0)
                control.UndoManager.Add(transaction);
            if(restoreSelection && restoreSelectionInfo != null)
                control.SetSelection(restoreSelectionInfo.Items.OfType<DiagramItem>().Where(x => x.GetDiagram() == control));
            control.RaiseCommandsRequerySuggested();
        }
    }
}
