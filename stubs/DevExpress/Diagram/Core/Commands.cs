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
    /// The built-in commands (static) and, per diagram, the handlers that execute them. A handler
    /// registered for a command replaces the previous one.
    /// </summary>
    public class DiagramCommandsBase {
        static readonly DiagramCommandBase UndoCommand = new DiagramCommandBase("Undo");
        static readonly DiagramCommandBase RedoCommand = new DiagramCommandBase("Redo");

        public static IReadOnlyDictionary<string, DiagramCommandBase> Commands { get; } = new Dictionary<string, DiagramCommandBase> {
            { UndoCommand.Name, UndoCommand },
            { RedoCommand.Name, RedoCommand }
        };
        public static IEnumerable<DiagramCommandBase> UndoRedoCommands { get; } = new[] { UndoCommand, RedoCommand };

        readonly Action requerySuggested;
        readonly Dictionary<DiagramCommandBase, Handler> handlers = new Dictionary<DiagramCommandBase, Handler>();

        internal DiagramCommandsBase(Action requerySuggested) {
            this.requerySuggested = requerySuggested;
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
            handlers[command] = new Handler(execute, canExecute);
        }

        sealed class Handler {
            public Handler(Action<object, IDiagramControl, Func<object>, Action> execute, Func<object, IDiagramControl, Func<bool>, bool> canExecute) {
                Execute = execute;
                CanExecute = canExecute;
            }
            public Action<object, IDiagramControl, Func<object>, Action> Execute { get; }
            public Func<object, IDiagramControl, Func<bool>, bool> CanExecute { get; }
        }
    }
}
