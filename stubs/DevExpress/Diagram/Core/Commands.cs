// Stand-in for the DevExpress diagram command registry, written from this program's calls only; not the vendor's code.
using System;
using System.Collections.Generic;

namespace DevExpress.Diagram.Core {
    /// <summary>A built-in diagram command, such as Undo.</summary>
    public class DiagramCommandBase {
        internal DiagramCommandBase(string name) {
            Name = name;
        }

        internal string Name { get; }
    }

    /// <summary>
    /// The built-in commands (static) and, per diagram, the handlers that execute them. Undo and
    /// Redo start with handlers that undo and redo the diagram's last transaction; a handler
    /// registered for a command replaces the previous one, which it receives as its base.
    /// </summary>
    public class DiagramCommandsBase {
        internal static readonly DiagramCommandBase UndoCommand = new DiagramCommandBase("Undo");
        internal static readonly DiagramCommandBase RedoCommand = new DiagramCommandBase("Redo");

        public static IReadOnlyDictionary<string, DiagramCommandBase> Commands { get; } = new Dictionary<string, DiagramCommandBase> {
            { UndoCommand.Name, UndoCommand },
            { RedoCommand.Name, RedoCommand }
        };
        public static IEnumerable<DiagramCommandBase> UndoRedoCommands { get; } = new[] { UndoCommand, RedoCommand };

        readonly IDiagramControl diagram;
        readonly Action requerySuggested;
        readonly Dictionary<DiagramCommandBase, Handler> handlers = new Dictionary<DiagramCommandBase, Handler>();

        internal DiagramCommandsBase(IDiagramControl diagram, UndoManager undoManager, Action requerySuggested) {
            this.diagram = diagram;
            this.requerySuggested = requerySuggested;
            RegisterHandlerCore(UndoCommand, (parameter, d, getArgs, baseHandler) => undoManager.Undo(), (parameter, d, baseCanExecute) => undoManager.CanUndo());
            RegisterHandlerCore(RedoCommand, (parameter, d, getArgs, baseHandler) => undoManager.Redo(), (parameter, d, baseCanExecute) => undoManager.CanRedo());
        }

        /// <summary>Runs <paramref name="registerHandlers"/> against this registry; <paramref name="updateCommands"/> asks the diagram to re-query command states afterwards.</summary>
        public void RegisterHandlers(Action<DiagramCommandsBase> registerHandlers, bool updateCommands) {
            registerHandlers(this);
            if(updateCommands)
                requerySuggested();
        }
        /// <summary>
        /// execute gets (parameter, diagram, getArgs, baseHandler); canExecute gets (parameter,
        /// diagram, baseCanExecute). The base delegates run the handler that was registered before.
        /// </summary>
        public void RegisterHandlerCore(DiagramCommandBase command, Action<object, IDiagramControl, Func<object>, Action> execute, Func<object, IDiagramControl, Func<bool>, bool> canExecute) {
            Handler previous;
            handlers.TryGetValue(command, out previous);
            handlers[command] = new Handler(execute, canExecute, previous);
        }
        /// <summary>Runs the command's handler when it can execute; false when it cannot (or has no handler).</summary>
        internal bool Execute(DiagramCommandBase command, object parameter) {
            Handler handler;
            if(!handlers.TryGetValue(command, out handler) || !handler.CanExecuteWith(parameter, diagram))
                return false;
            handler.ExecuteWith(parameter, diagram);
            requerySuggested();
            return true;
        }

        sealed class Handler {
            readonly Action<object, IDiagramControl, Func<object>, Action> execute;
            readonly Func<object, IDiagramControl, Func<bool>, bool> canExecute;
            readonly Handler baseHandler;

            public Handler(Action<object, IDiagramControl, Func<object>, Action> execute, Func<object, IDiagramControl, Func<bool>, bool> canExecute, Handler baseHandler) {
                this.execute = execute;
                this.canExecute = canExecute;
                this.baseHandler = baseHandler;
            }
            public bool CanExecuteWith(object parameter, IDiagramControl diagram) {
                return canExecute(parameter, diagram, () => baseHandler != null && baseHandler.CanExecuteWith(parameter, diagram));
            }
            public void ExecuteWith(object parameter, IDiagramControl diagram) {
                execute(parameter, diagram, () => parameter, () => {
                    if(baseHandler != null)
                        baseHandler.ExecuteWith(parameter, diagram);
                });
            }
        }
    }
}
