/*
 * Registers WinForms controls as drag-drop clients, listens to their native mouse and drag events,
 * and re-raises them as its own six events, with arguments that carry the source and target
 * clients. Each client's info records its drag mode and its root, the topmost registered control
 * above it; roots are recomputed on every registration. A left-button move past the system drag
 * threshold starts an outer drag through DoDragDrop. During DragOver, the adorner view's graphics
 * buffer lets handlers draw feedback, and the view holds the current client, source and position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace SvgIconBuilder.Utils {
	public class DragDropController {
        DragDropAdornerView viewCore;
        /// <summary>
        /// Mouse location where the current left-button move began; null until the first such move
        /// and after any move without the left button.
        /// </summary>
        Point? clickPoint;
        public DragDropController() {
            ClientInfos = new Dictionary<Control, DragDropClientInfo>();
            viewCore = new DragDropAdornerView();
        }
        public void Dispose() {
            // ToArray snapshots the entries because RemoveClient removes from ClientInfos, which
            // would break an enumeration of the live dictionary.
            foreach(var item in ClientInfos.ToArray()) {
                RemoveClient(item.Key);
            }
            View.Dispose();
        }
        protected IDictionary<Control, DragDropClientInfo> ClientInfos { get; private set; }

        #region Events
        public event DragBeginEventHandler DragBegin;
        public event DragOverEventHandler DragOver;
        public event DragLeaveEventHandler DragLeave;
        public event DropEventHandler Drop;
        public event QueryContinueDragEventHandler QueryContinueDrag;
        public event GiveFeedbackEventHandler GiveFeedback;
        #endregion Events
        #region Public Properties
        public DragDropAdornerView View { get { return viewCore; } }
        public Control ClientRoot {
            get {
                if(View.ClientInfo == null) return null;
                return View.ClientInfo.Root;
            }
        }
        public Control Client { get { return View.Client; } }
        public Control Source { get { return View.SourceClient; } }
        #endregion Public Properties
        public void AddClient(Form form, Func<Control, DragMode> dragModeGetter) {
            AddClientRecursive(form, dragModeGetter);
        }
        /// <summary>
        /// Registers the control, then each descendant depth-first; each registration recomputes
        /// roots for every registered control.
        /// </summary>
        void AddClientRecursive(Control control, Func<Control, DragMode> dragModeGetter) {
            if(control != null) AddClient(control, dragModeGetter(control));
            foreach(Control child in control.Controls) {
               AddClientRecursive(child, dragModeGetter);
            }
        }
        /// <summary>
        /// With no arguments, walks up from each registered control, groups the registered controls
        /// met on the way under the highest registered ancestor, then points every grouped info,
        /// and the ancestor's own info, at that ancestor. With a control, returns that highest
        /// registered ancestor's info, or the control's own when none is above it. Example:
        /// registered Form F holds unregistered Panel P, which holds registered Button B. B's walk
        /// collects B, passes P and ends at F, so B.Root and F.Root both become F.
        /// </summary>
        DragDropClientInfo UpdateRootControls(Control client = null, List<DragDropClientInfo> controls = null) {
            if(client == null) {
                var roots = new Dictionary<DragDropClientInfo, List<DragDropClientInfo>>();
                foreach(Control key in ClientInfos.Keys) {
                    var ctrls = new List<DragDropClientInfo>();
                    DragDropClientInfo root = UpdateRootControls(key, ctrls);
                    if(!roots.ContainsKey(root)) roots.Add(root, ctrls);
                    else roots[root].AddRange(ctrls);
                }
                foreach(DragDropClientInfo root in roots.Keys) {
                    foreach(DragDropClientInfo ctrlInfo in roots[root]) {
                        ctrlInfo.Root = root.Client;
                    }
                    root.Root = root.Client;
                }
                return null;
            }
            if(client.Parent == null) {
                if(!ClientInfos.ContainsKey(client)) return null;
                return ClientInfos[client];
            } else {
                var current = ClientInfos.ContainsKey(client) ? ClientInfos[client] : null;
                if(current != null) controls.Add(current);
                var parent = UpdateRootControls(client.Parent, controls);
                // An ancestor's info wins over the current one, so the highest registered control
                // is returned.
                return  parent ?? current;
            }
        }
        public void AddClient(Control client, DragMode dragMode = DragMode.InnerDragging) {
			if(ClientInfos.ContainsKey(client)) return;
			ClientInfos.Add(client, new DragDropClientInfo(client, dragMode));
            SubscribeOnClientDragEvents(client);
            UpdateRootControls();
		}
		public void RemoveClient(Control client) {
            if(!ClientInfos.ContainsKey(client)) return;
            UnsubscribeOnClientDragEvents(client);
            ClientInfos.Remove(client);
        }
        protected void SubscribeOnClientDragEvents(Control client) {
            // AllowDrop must be on for the control to raise DragEnter, DragOver and DragDrop.
            client.AllowDrop = true;
            client.MouseMove += OnClientMouseMove;
            client.DragEnter += OnClientDragEnter;
            client.DragOver += OnClientDragOver;
            client.DragLeave += OnClientDragLeave;
            client.DragDrop += OnClientDragDrop;
            client.QueryContinueDrag += OnQueryContinueDrag;
            client.GiveFeedback += OnClientGiveFeedback;
        }
        protected void UnsubscribeOnClientDragEvents(Control client) {
            client.AllowDrop = false;
            client.MouseMove -= OnClientMouseMove;
            client.DragEnter -= OnClientDragEnter;
            client.DragOver -= OnClientDragOver;
            client.DragLeave -= OnClientDragLeave;
            client.DragDrop -= OnClientDragDrop;
            client.QueryContinueDrag -= OnQueryContinueDrag;
            client.GiveFeedback -= OnClientGiveFeedback;
        }
        protected DragBeginEventArgs CreateDragBeginEventArgs(Point location) {
            return new DragBeginEventArgs(View.SourceClient, View.Client, location);
        }
        protected DragOverEventArgs CreateDragOverEventArgs(Point location, Graphics g, DragEventArgs e) {
            return new DragOverEventArgs(View.SourceClient, View.Client, e.Data) { Graphics = g,
                Location = location,
                Effect = e.Effect
            };
        }
        protected DragLeaveEventArgs CreateDragLeaveEventArgs() {
            return new DragLeaveEventArgs(View.SourceClient, View.Client);
        }
        protected DropEventArgs CreateDropEventArgs(IDataObject data) {
            Point point = View.PointToClient(View.DragPosition); 
            return new DropEventArgs(View.SourceClient, View.Client, point, data);
        }
        protected QueryContinueDragEventArgs CreateQueryContinueDragEventArgs(System.Windows.Forms.QueryContinueDragEventArgs innerArgs) {
            return new QueryContinueDragEventArgs(View.SourceClient, View.Client, innerArgs);
        }
        protected GiveFeedbackEventArgs CreateGiveFeedbackEventArgs(System.Windows.Forms.GiveFeedbackEventArgs innerArgs) {
            return new GiveFeedbackEventArgs(View.SourceClient, View.Client, innerArgs);
        }
        #region RaiseEvents
        protected internal void RaiseBeginDragging(DragBeginEventArgs eventArgs) {
            if(DragBegin != null) DragBegin(this, eventArgs);
        }
        protected internal void RaiseDragOver(DragOverEventArgs eventArgs) {
            if(DragOver != null) DragOver(this, eventArgs);
        }
        protected internal void RaiseDragLeave(DragLeaveEventArgs eventArgs) {
            if(DragLeave != null) DragLeave(this, eventArgs);
        }
        protected internal void RaiseDrop(DropEventArgs eventArgs) {
			if(Drop != null) Drop(this, eventArgs);
        }
        protected internal void RaiseQueryContinueDrag(QueryContinueDragEventArgs eventArgs) {
            if(QueryContinueDrag != null) QueryContinueDrag(this, eventArgs);
        }
        protected internal void RaiseGiveFeedback(GiveFeedbackEventArgs eventArgs) {
            if(GiveFeedback != null) GiveFeedback(this, eventArgs);
        }
        #endregion RaiseEvents
        #region EventHandlers
        void OnClientMouseMove(object sender, MouseEventArgs e) {
            View.Reset();
			// Each move first resets the view. A move without the left button, or with Clicks
			// above zero, clears the start point so the next left-button move starts over.
			if(e.Button != MouseButtons.Left || e.Clicks > 0) {
                clickPoint = null;
				return;
			}
            if(!clickPoint.HasValue) {
                clickPoint = e.Location;
                return;
            }
            // A drag begins once the pointer leaves the threshold box in either axis. With a 4×4
            // DragSize, a start at (10,10) and a move to (12,15) give dx 2 and dy 5, and 5 ≥ 4
            // starts it.
            if(Math.Abs(e.X - clickPoint.Value.X) < SystemInformation.DragSize.Width)
                if(Math.Abs(e.Y - clickPoint.Value.Y) < SystemInformation.DragSize.Height) return;
            SetActualClientInfo(sender, DragMode.OuterDragging);
            SetDragDropData(sender as Control, e.Location);
        }
        void OnClientDragEnter(object sender, DragEventArgs e) {
			SetActualClientInfo(sender, DragMode.InnerDragging);
        }
        void OnClientDragOver(object sender, DragEventArgs e) {
            // e.X and e.Y are screen coordinates, so the point is mapped into the view's
            // coordinates before anything is raised.
            Point point = View.PointToView(new Point(e.X, e.Y));
            if(!View.Update(point, e.Data)) return;
            // The buffer spans the whole root control, so handlers can draw anywhere over it. Get
            // hands out an empty surface unless ModifyMode was left at Append.
            View.GraphicsBuffer.Size = View.ClientInfo.Root.Size;
            DragOverEventArgs args = CreateDragOverEventArgs(point, View.GraphicsBuffer.Get(), e);            
            RaiseDragOver(args);
            e.Effect = args.Effect;
            // A handler that sets Effect to None stops here, without invalidating the view.
            if(e.Effect == DragDropEffects.None) return;
            // Replace draws only the buffer and Append keeps its content for following events.
            // Before draws the buffer under the draw action passed to Flush, and Clear empties it
            // on the next Get.
            View.GraphicsBuffer.FlushMode = args.Handled ? FlushMode.Replace : FlushMode.Before;
            View.GraphicsBuffer.ModifyMode = args.Handled ? ModifyMode.Append : ModifyMode.Clear;
            View.Invalidate();
        }
        void OnClientDragDrop(object sender, DragEventArgs e) {
			// Arguments are built before View.Reset, so they read the client, source and drop
			// position the view holds at that point.
			DropEventArgs args = CreateDropEventArgs(e.Data);
            View.Reset();
			RaiseDrop(args);
			SetActualSourceClientInfo(null);
        }
        void OnClientDragLeave(object sender, EventArgs e) {
            RaiseDragLeave(CreateDragLeaveEventArgs());
            // && binds tighter than ||. The view resets when the root is a Form that is not
            // active, or whenever the cursor is outside the view's bounds.
            if(ClientRoot is Form && Form.ActiveForm != ClientRoot || !View.Bounds.Contains(Cursor.Position)) View.Reset();
		}
		void OnQueryContinueDrag(object sender, System.Windows.Forms.QueryContinueDragEventArgs e) {
            RaiseQueryContinueDrag(CreateQueryContinueDragEventArgs(e));
		}
		void OnClientGiveFeedback(object sender, System.Windows.Forms.GiveFeedbackEventArgs e) {
            var args = CreateGiveFeedbackEventArgs(e);
            RaiseGiveFeedback(args);
        }
        #endregion EventHandlers

		/// <summary>
		/// sender is always a control subscribed in SubscribeOnClientDragEvents, so it is a key of
		/// ClientInfos.
		/// </summary>
		void SetActualClientInfo(object sender, DragMode dragMode) {
			View.DragMode = dragMode;
            View.ClientInfo = ClientInfos[sender as Control];
		}
        void SetActualSourceClientInfo(object sender) {
            View.SourceClientInfo = sender == null ? null : ClientInfos[sender as Control];
        }
		void SetDragDropData(Control source, Point location) {
			if(!View.ClientAllowOuterDrag) return;
			// Read before DragBegin is raised; DoDragDrop below runs on this control.
			Control actualClient = View.ClientInfo.Client;
            SetActualSourceClientInfo(source);
            DragBeginEventArgs args = CreateDragBeginEventArgs(location);
            RaiseBeginDragging(args);
            // A handler must set Data in DragBegin; with none, no drag starts. DoDragDrop blocks
            // until the drag ends, dropped or not, and the source is cleared either way.
            if(args.Data != null) {
                actualClient.DoDragDrop(args.Data, DragDropEffects.All);
            }
            SetActualSourceClientInfo(null);
		}
	}
	/// <summary>
	/// Per-control record of the control, its drag mode and the root that UpdateRootControls
	/// assigns.
	/// </summary>
	public class DragDropClientInfo {
		public DragDropClientInfo(Control client, DragMode dragMode) {
			Client = client;
			DragMode = dragMode;
		}
		/// <summary>
		/// True for the topmost registered control of its group, whose Root is set to itself.
		/// </summary>
		public Boolean IsRoot { get { return Client == Root;  } }
		public Control Root { get; set; }
		public Control Client { get; private set; }
		public DragMode DragMode { get; set; }
        public void Dispose() {
            Client = null;
        }
	}
}
