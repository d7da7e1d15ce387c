/*
 * Wraps a TransitionManager to show and hide a waiting animation over a control. It raises an
 * event before each indicator starts and another after it stops. Initialize creates the manager
 * and must run before any other member; Dispose disposes it.
 */
#region Using Namespace
using System;
using System.Windows.Forms;
using SvgIconBuilder.Utils;
using DevExpress.Utils.Animation;
#endregion

namespace SvgIconBuilder {
    using SvgIconBuilder.Components;

    /// <summary>
    /// Carries the control over which the waiting indicator is about to appear.
    /// </summary>
    public class WaitingIndicatorShowingEventArgs : EventArgs {
        public WaitingIndicatorShowingEventArgs(Control clientControl) {
            ClientControl = clientControl;
        }

        public Control ClientControl { get; private set; }
    }

    public class TransitionService : IService<BaseForm> {

        public event WaitingIndicatorShowingEventHandler WaitingIndicatorShowing;
        public event WaitingIndicatorHideEventHandler WaitingIndicatorHide;

        #region Fields

        TransitionManager transitionManager;

        BaseForm provider;

        #endregion

        public void Initialize(BaseForm provider) {
            this.provider = provider;
            transitionManager = new TransitionManager();
            transitionManager.CustomTransition += TransitionManager_CustomTransition;
        }

        private void TransitionManager_CustomTransition(ITransition transition, CustomTransitionEventArgs e) {
        }

        #region Methods

        public void Dispose() {
            provider = null;
            transitionManager.Dispose();
        }

        /// <summary>
        /// A null control returns at once, so no event is raised and no indicator starts.
        /// Subscribers are notified before the animation begins.
        /// </summary>
        public void ShowWaitingIndicator(Control control, WaitingAnimatorType indicatorType = WaitingAnimatorType.Default) {
            if(control == null)
                return;
            this.RaiseWaitingIndicatorShowing(control);
            transitionManager.StartWaitingIndicator(control, indicatorType);
        }
        public void ShowWaitingIndicator(Control control, IWaitingIndicatorProperties indicatorProperties) {
            if(control == null)
                return;
            this.RaiseWaitingIndicatorShowing(control);
            transitionManager.StartWaitingIndicator(control, indicatorProperties);
        }
        /// <summary>
        /// Stops the indicator before raising WaitingIndicatorHide, so handlers run after the
        /// animation is gone. The event is raised even when no indicator was shown.
        /// </summary>
        public void HideWaitingIndicator() {
            transitionManager.StopWaitingIndicator();
            this.RaiseWaitingIndicatorHide();
        }

        /// <summary>
        /// With no subscribers the event field is null, so nothing is raised.
        /// </summary>
        protected void RaiseWaitingIndicatorShowing(Control clientControl) {
            if(this.WaitingIndicatorShowing != null)
                this.WaitingIndicatorShowing(this, new WaitingIndicatorShowingEventArgs(clientControl));
        }
        protected void RaiseWaitingIndicatorHide() {
            if(this.WaitingIndicatorHide != null)
                this.WaitingIndicatorHide(this, EventArgs.Empty);
        }

        #endregion

    }
}
