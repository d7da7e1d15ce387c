/*
 * Connects one form's controls to a DragDropController and fans the controller's six drag events
 * out to registered handlers. Initialize must run first: it creates the Handlers collection, hooks
 * its change notifications, then creates the controller. Each handler added to Handlers has its
 * Process methods subscribed to the controller and is attached to this service; removal undoes
 * both. EnsureClients registers the form and every descendant with the controller. The point
 * conversions go through the controller's adorner view.
 */
using System;
using System.Drawing;
using DevExpress.XtraBars.Docking2010.Base;
using SvgIconBuilder.Components;
using SvgIconBuilder.Utils;

namespace SvgIconBuilder {
	public class DragDropService : IService<BaseForm>, IDisposable {
		BaseForm provider;
		DragDropController controller;
		public void Initialize(BaseForm provider) {
			this.provider = provider;
			InitializeHandlerCollection();
			InitializeController();
		}
		public void Dispose() {
			provider = null;
			controller.Dispose();
			Handlers.Clear();
			UnsubscribeOfCollectionChanged();
		}
		public DragDropHandlerCollection Handlers { get; private set;  }		
		void InitializeController() {
			controller = CreateController();
		}
		public void EnsureClients() {
			// A control's Tag selects its drag mode when it holds a DragMode value; any other Tag,
			// including null, gives DragMode.None.
			controller.AddClient(provider, ctrl => ctrl.Tag is DragMode ? (DragMode)ctrl.Tag : DragMode.None);
		}
		DragDropController CreateController() {
			return new DragDropController();
		}
		void InitializeHandlerCollection() {
			Handlers = CreateHandlerCollection();
			SubscribeOnCollectionChanged();
		}
		protected virtual DragDropHandlerCollection CreateHandlerCollection() {
			return new DragDropHandlerCollection();
		}
		void SubscribeOnCollectionChanged() {
			Handlers.CollectionChanged += OnHandlersCollectionChanged;
		}
		void UnsubscribeOfCollectionChanged() {
			Handlers.CollectionChanged -= OnHandlersCollectionChanged;
		}
		void SubscribeHandlerOnEvents(DragDropHandler handler) {
			controller.DragBegin += handler.ProcessBeginDrag;
			controller.DragLeave += handler.ProcessDragLeave;
			controller.DragOver += handler.ProcessDragOver;
			controller.Drop += handler.ProcessDrop;
			controller.GiveFeedback += handler.ProcessGiveFeedback;
			controller.QueryContinueDrag += handler.ProcessQueryContinueDrag;
		}
		void UnsubscribeHandlerOfEvents(DragDropHandler handler) {
			controller.DragBegin -= handler.ProcessBeginDrag;
			controller.DragLeave -= handler.ProcessDragLeave;
			controller.DragOver -= handler.ProcessDragOver;
			controller.Drop -= handler.ProcessDrop;
			controller.GiveFeedback -= handler.ProcessGiveFeedback;
			controller.QueryContinueDrag -= handler.ProcessQueryContinueDrag;
		}
		/// <summary>
		/// Only element additions and removals are acted on; other change kinds are ignored.
		/// </summary>
		void OnHandlersCollectionChanged(CollectionChangedEventArgs<DragDropHandler> ea) {
			if(ea.ChangedType == CollectionChangedType.ElementAdded) {
				SubscribeHandlerOnEvents(ea.Element);
				ea.Element.Attach(this);
			}
			if(ea.ChangedType == CollectionChangedType.ElementRemoved) {
				UnsubscribeHandlerOfEvents(ea.Element);
				ea.Element.Detach(this);
			}
		}
		public Point AdornerPointToScreen(Point point) {
			return controller.View.PointToScreen(point);
		}
		public Point ScreenPointToAdorner(Point point) {
			return controller.View.PointToView(point);
		}
	}
}
