/*
 * Argument types for the drag controller's events. All carry the drag source and the client under
 * the pointer. The data-bearing ones expose the dragged IDataObject through a typed getter. The
 * query-continue and feedback ones wrap the WinForms arguments and write changes straight through
 * to them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SvgIconBuilder.Utils {
	public class DragDropEventArgs : EventArgs {
		public DragDropEventArgs(Control source, Control client) {
			Client = client;
			Source = source;
		}
		public Control Source { get; set; }
		public Control Client { get; set; }
	}
	public class DragDropDataEventArgs : DragDropEventArgs {
		public DragDropDataEventArgs(Control source, Control client, IDataObject data) : base(source, client) {
			Data = data;
		}
		public IDataObject Data { get; private set; }
		/// <summary>
		/// With a format name, that format is looked up; without one, T's type is. Absent data
		/// gives null, while data that is present but not a T makes the cast throw
		/// InvalidCastException.
		/// </summary>
		public T GetData<T>(String dataFormat = null) where T : class {
			if (dataFormat != null) {
				if (!Data.GetDataPresent(dataFormat)) return null;
				return (T)Data.GetData(dataFormat);
			}
			if(!Data.GetDataPresent(typeof(T))) return null;
			return (T)Data.GetData(typeof(T));
		}
	}
	public class DragOverEventArgs : DragDropDataEventArgs, IDisposable {
		public DragOverEventArgs(Control source, Control client, IDataObject data) : base(source, client, data) { }
		public void Dispose() {
			Graphics.Dispose();
		}
		/// <summary>
		/// In the adorner view's coordinates, as mapped by the controller from the screen point.
		/// </summary>
		public Point Location { get; set; }
		public Graphics Graphics { get; set; }
		/// <summary>
		/// Read back by the controller after DragOver: Handled chooses the buffer's flush and
		/// modify modes, and Effect becomes the native drag effect.
		/// </summary>
		public bool Handled { get; set; }
		public DragDropEffects Effect { get; set; }
	}
	public class DragLeaveEventArgs : DragDropEventArgs {
        public DragLeaveEventArgs(Control source, Control client) : base(source, client) { }
	}
	public class DragBeginEventArgs : DragDropEventArgs {
		public DragBeginEventArgs(Control source, Control client, Point location) : base(source, client) {
			Location = location;
		}
		public Object Data { get; set; }
		/// <summary>
		/// Mouse position relative to the source control where the drag started.
		/// </summary>
		public Point Location { get; set; }
	}
	public class DropEventArgs : DragDropDataEventArgs {
		public DropEventArgs(Control source, Control client, Point location, IDataObject data) : base(source, client, data) {
			Location = location;
		}
		public Point Location { get; set; }
	}
	public class QueryContinueDragEventArgs : DragDropEventArgs {
		System.Windows.Forms.QueryContinueDragEventArgs innerArgs;
		public QueryContinueDragEventArgs(Control source, Control client, System.Windows.Forms.QueryContinueDragEventArgs innerArgs) : base(source, client) {
			this.innerArgs = innerArgs;
		}
		public DragAction Action {
			get { return innerArgs.Action; }
			// Writes into the native arguments, so setting DragAction.Cancel ends the drag.
			set { innerArgs.Action = value; }
		}
		public Boolean EscapePressed {
			get { return innerArgs.EscapePressed; }
		}
		public Int32 KeyState {
			get { return innerArgs.KeyState; }
		}
	}
	public class GiveFeedbackEventArgs : DragDropEventArgs {
		System.Windows.Forms.GiveFeedbackEventArgs innerArgs;
		public GiveFeedbackEventArgs(Control source, Control client, System.Windows.Forms.GiveFeedbackEventArgs innerArgs) : base(source, client) {
			this.innerArgs = innerArgs;
		}
		public DragDropEffects Effect {
			get { return innerArgs.Effect; }
		}
		public Boolean UseDefaultCursors {
			get { return innerArgs.UseDefaultCursors; }
			set { innerArgs.UseDefaultCursors = value;  }
		}
	}
}
