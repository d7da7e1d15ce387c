// Stand-in for DevExpress.Utils.Animation, written from this program's calls only; not the vendor's code.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Data.Utils;

namespace DevExpress.Utils.Animation {
    public enum Transitions {
        Fade
    }

    public enum WaitingAnimatorType {
        Default
    }

    /// <summary>One page-change animation.</summary>
    public interface ITransition {
        EasingMode EasingMode { get; set; }
    }

    /// <summary>Settings of a waiting indicator.</summary>
    public interface IWaitingIndicatorProperties {
    }

    public class TransitionAnimationProperties {
        /// <summary>Length of the animation, in milliseconds.</summary>
        public int FrameInterval { get; set; }
    }

    public class CustomTransitionEventArgs : EventArgs {
    }

    public delegate void CustomTransitionEventHandler(ITransition transition, CustomTransitionEventArgs e);

    /// <summary>
    /// Runs transitions and waiting indicators. A waiting indicator marks the control busy (wait
    /// cursor over it and its children) until StopWaitingIndicator.
    /// </summary>
    public class TransitionManager : Component {
        readonly List<Control> waitingControls = new List<Control>();

        public event CustomTransitionEventHandler CustomTransition;

        public void StartWaitingIndicator(Control control, WaitingAnimatorType animatorType) {
            StartWaitingIndicatorCore(control);
        }
        public void StartWaitingIndicator(Control control, IWaitingIndicatorProperties properties) {
            StartWaitingIndicatorCore(control);
        }
        void StartWaitingIndicatorCore(Control control) {
            if(control == null || waitingControls.Contains(control))
                return;
            waitingControls.Add(control);
            control.UseWaitCursor = true;
            control.Update();
        }
        public void StopWaitingIndicator() {
            foreach(Control control in waitingControls) {
                if(!control.IsDisposed)
                    control.UseWaitCursor = false;
            }
            waitingControls.Clear();
        }
        protected override void Dispose(bool disposing) {
            if(disposing) {
                StopWaitingIndicator();
                CustomTransition = null;
            }
            base.Dispose(disposing);
        }
    }
}
