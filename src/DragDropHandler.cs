/*
 * Base for drag-and-drop participants that a DragDropService feeds with controller events. Each
 * internal Process method passes its event to the matching virtual On method only while IsActive
 * holds, which by default means the owner control is visible. Subclasses override only the On
 * methods they need. The service calls Attach and Detach as the handler enters or leaves its
 * Handlers collection, setting the service used to convert points between adorner and screen
 * coordinates.
 */
using System;
using Control = System.Windows.Forms.Control;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.Utils.Base;
using SvgIconBuilder.Components;
using SvgIconBuilder.Utils;

namespace SvgIconBuilder {
	public abstract class DragDropHandler : IBaseObject, IDisposable {
		Control owner;
		bool isDisposingCore;
		DragDropService serviceCore;
		public DragDropHandler(Control owner) {
			this.owner = owner;
		}
		/// <summary>
		/// Dispose sets this before OnDispose runs and nothing resets it, so overrides can tell
		/// they are being called during teardown.
		/// </summary>
		public bool IsDisposing { get { return isDisposingCore; } }
		public void Dispose() {
			isDisposingCore = true;
			OnDispose();
			owner = null;
		}
		protected virtual void OnDispose() { }
		/// <summary>
		/// Subscriptions are accepted and dropped; the event is never raised.
		/// </summary>
		event EventHandler IBaseObject.Disposed { add { } remove { } }
		public virtual bool IsActive { get { return owner.Visible; } }
		internal void ProcessBeginDrag(object sender, DragBeginEventArgs ea) {
			if(!IsActive) return;
			OnProcessBeginDrag(sender, ea);
		}
		protected virtual void OnProcessBeginDrag(object sender, DragBeginEventArgs ea) { }
		internal void ProcessQueryContinueDrag(object sender, QueryContinueDragEventArgs ea) {
			if(!IsActive) return;
			OnProcessQueryContinueDrag(sender, ea);
		}
		protected virtual void OnProcessQueryContinueDrag(object sender, QueryContinueDragEventArgs ea) { }
		internal void ProcessGiveFeedback(object sender, GiveFeedbackEventArgs ea) {
			if(!IsActive) return;
			OnProcessGiveFeedback(sender, ea);
		}
		protected virtual void OnProcessGiveFeedback(object sender, GiveFeedbackEventArgs ea) { }
		internal void ProcessDragOver(object sender, DragOverEventArgs ea) {
			if(!IsActive) return;
			OnProcessDragOver(sender, ea);
		}
		protected virtual void OnProcessDragOver(object sender, DragOverEventArgs ea) { }
		internal void ProcessDragLeave(object sender, DragLeaveEventArgs ea) {
			if(!IsActive) return;
			OnProcessDragLeave(sender, ea);
		}
		protected virtual void OnProcessDragLeave(object sender, DragLeaveEventArgs ea) { }
		internal void ProcessDrop(object sender, DropEventArgs ea) {
			if(!IsActive) return;
			OnProcessDrop(sender, ea);
		}
		protected virtual void OnProcessDrop(object sender, DropEventArgs ea) { }
		internal void Attach(DragDropService service) {
			serviceCore = service;
		}
		internal void Detach(DragDropService service) {
			serviceCore = null;
		}
		/// <summary>
		/// Works only while attached; before Attach or after Detach, serviceCore is null.
		/// </summary>
		protected System.Drawing.Point AdornerPointToScreen(Point point) {
			return serviceCore.AdornerPointToScreen(point);
		}
		protected Point ScreenPointToAdorner(Point point) {
			return serviceCore.ScreenPointToAdorner(point);
		}
	}
}
