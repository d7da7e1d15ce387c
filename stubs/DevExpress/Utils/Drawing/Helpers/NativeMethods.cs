// Stand-in for DevExpress.Utils.Drawing.Helpers, written from this program's calls only; not the vendor's code.
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace DevExpress.Utils.Drawing.Helpers {
    /// <summary>
    /// Window helpers for windows of this process. They work on the WinForms controls behind the
    /// handles instead of calling user32, so they also run under Mono on Linux.
    /// </summary>
    public static class NativeMethods {
        static readonly MethodInfo wndProcMethod = typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);

        public struct RECT {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        /// <summary>
        /// Delivers the message to the window procedure of the control with this handle and returns
        /// its result; a handle of no control of this process gives IntPtr.Zero.
        /// </summary>
        public static IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, IntPtr lParam) {
            Control control = Control.FromHandle(hWnd);
            if(control == null)
                return IntPtr.Zero;
            object[] args = { Message.Create(hWnd, msg, new IntPtr(wParam), lParam) };
            wndProcMethod.Invoke(control, args);
            return ((Message)args[0]).Result;
        }

        /// <summary>The window's outer bounds in screen coordinates; false for an unknown handle.</summary>
        public static bool GetWindowRect(IntPtr hWnd, ref RECT rect) {
            Control control = Control.FromHandle(hWnd);
            if(control == null)
                return false;
            Rectangle bounds = control.Parent == null ? control.Bounds : control.Parent.RectangleToScreen(control.Bounds);
            rect.Left = bounds.Left;
            rect.Top = bounds.Top;
            rect.Right = bounds.Right;
            rect.Bottom = bounds.Bottom;
            return true;
        }
    }
}
