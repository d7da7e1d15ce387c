// Stand-in for DevExpress.Utils.CommonDialogs, written from this program's calls only; not the vendor's code.
using System;

namespace DevExpress.Utils.CommonDialogs {
    /// <summary>A dialog that can be shown modally and reset, independent of WinForms types.</summary>
    public interface ICommonDialog {
        event EventHandler HelpRequest;
        Internal.DialogResult ShowDialog();
        Internal.DialogResult ShowDialog(object owner);
        void Reset();
    }
}

namespace DevExpress.Utils.CommonDialogs.Internal {
    public enum DialogResult {
        None,
        OK,
        Cancel,
        Abort,
        Retry,
        Ignore,
        Yes,
        No
    }
}
