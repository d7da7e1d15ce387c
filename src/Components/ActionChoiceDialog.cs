/*
 * Collects named, typed arguments through the With overloads, then on ShowDialog uses reflection
 * to find a public static MessageBox.Show overload whose parameter names, positions and types
 * match those arguments exactly, and invokes it. The arguments live in an ordered list that With
 * appends to and Reset clears, so the list must hold exactly one With call's entries when the
 * dialog is shown. RunDialog records the actual DialogResult, and the ShowDialog overrides return
 * that value instead of the OK/Cancel that CommonDialog derives from RunDialog's bool. The
 * ICommonDialog members forward to these methods and translate the result into the DevExpress
 * enum.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.Utils.CommonDialogs;
using SvgIconBuilder.Localization;

namespace SvgIconBuilder.Components {
    public class ActionChoiceDialog : CommonDialog, ICommonDialog {
        /// <summary>
        /// Ordered (name, declared type, value) records. List order is the argument order passed to
        /// Show, and the type comes from SetParameter's generic argument, not from the runtime
        /// value.
        /// </summary>
        System.Collections.Generic.List<Tuple<string, Type, object>> parameters = new System.Collections.Generic.List<Tuple<string, Type, object>>();
        /// <summary>
        /// Null until RunDialog runs; Reset sets it back to null.
        /// </summary>
        DialogResult? dialogResult;
        public void With(string messageBoxText, bool wrapText = false) {
            SetParameter("messageBoxText", messageBoxText);
            SetParameter("wrapText", wrapText);
        }
        public void With(
            string messageBoxText, IWin32Window owner, bool wrapText = false) {
            SetParameter("messageBoxText", messageBoxText);
            SetParameter("owner", owner);
            SetParameter("wrapText", wrapText);
        }
        /// <summary>
        /// This overload records Nullable&lt;StringId&gt; and StringId?[] as types, so it can only
        /// match a Show overload declared with those types, while the string overload below matches
        /// one declared with string and string[].
        /// </summary>
        public void With(
            StringId? messageBoxText, IWin32Window owner, MessageBoxButtons buttons, StringId?[] buttonsText = null,
            MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Button1, Control control = null,
            MessageBoxDefaultButton? longButton = null, bool wrapText = false) {
            SetParameter("messageBoxText", messageBoxText);
            SetParameter("owner", owner);
            SetParameter("buttons", buttons);
            SetParameter("buttonsText", buttonsText);
            SetParameter("defaultButton", defaultButton);
            SetParameter("control", control);
            SetParameter("longButton", longButton);
            SetParameter("wrapText", wrapText);
        }
        public void With(
            string messageBoxText, IWin32Window owner, MessageBoxButtons buttons, string[] buttonsText = null, 
            MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Button1, Control control = null, 
            MessageBoxDefaultButton? longButton = null, bool wrapText = false) {
            SetParameter("messageBoxText", messageBoxText);
            SetParameter("owner", owner);
            SetParameter("buttons", buttons);
            SetParameter("buttonsText", buttonsText);
            SetParameter("defaultButton", defaultButton);
            SetParameter("control", control);
            SetParameter("longButton", longButton);
            SetParameter("wrapText", wrapText);
        }
        /// <summary>
        /// Returns the value stored under "control", cast to T. It throws NullReferenceException if
        /// no recorded "control" exists, and InvalidCastException if the control is not a T.
        /// </summary>
        public T GetClientControl<T>() where T : Control {
            return GetParameter<T>("control");
        }
        /// <summary>
        /// typeof(T) is the compile-time type, so passing a null string still records
        /// typeof(string), which is what the reflection match compares.
        /// </summary>
        void SetParameter<T>(string propName, T value) {
            parameters.Add(new Tuple<string, Type, object>(propName, typeof(T), value));
        }
        T GetParameter<T>(string propName) {
            Tuple<string, Type, object> p = parameters.FirstOrDefault(x => x.Item1 == propName);
            return (T)p.Item3;
        }
        /// <summary>
        /// Position is the index of the first record with this name, so it equals the argument
        /// index only while names are not repeated.
        /// </summary>
        int GetParameterPosition(string propName) {
            Tuple<string, Type, object> param = GetParameterRecord(propName);
            return parameters.IndexOf(param);
        }
        Tuple<string, Type, object> GetParameterRecord(string propName) {
            return parameters.FirstOrDefault(x => x.Item1 == propName);
        }
        /// <summary>
        /// A candidate must be named Show, have exactly as many parameters as there are records,
        /// and for every record have a parameter at the same index with the same name and identical
        /// type. For example, With("text", true) records messageBoxText:string at 0 and
        /// wrapText:bool at 1, so only a two-parameter Show(string messageBoxText, bool wrapText)
        /// qualifies. If nothing matches, mi is null and the Invoke call throws
        /// NullReferenceException.
        /// </summary>
        DialogResult InvokeMatchedFormShowMethod() {
            MethodInfo mi = typeof(MessageBox).GetMethods(BindingFlags.Public | BindingFlags.Static)
                .FirstOrDefault(x => {
                    var mParams = x.GetParameters();
                    return x.Name == "Show" && mParams.Count() == this.parameters.Count && this.parameters.All(p =>
                        mParams.Any(mp => mp.Position == GetParameterPosition(p.Item1) &&  mp.Name == p.Item1 && mp.ParameterType == p.Item2));
                });
            // Values are passed in list order, which matches the positions checked above. The
            // static call gets a null target.
            return (DialogResult)mi.Invoke(null, parameters.Select(x => x.Item3).ToArray());
        }
        public override void Reset() {
            parameters.Clear();
            this.dialogResult = null;
        }
        /// <summary>
        /// The hwndOwner supplied by CommonDialog is not used. The owner reaches Show only through
        /// the recorded "owner" argument.
        /// </summary>
        protected override bool RunDialog(IntPtr hwndOwner) {
            dialogResult = InvokeMatchedFormShowMethod();
            return dialogResult == DialogResult.OK;
        }
        /// <summary>
        /// Routes the interface event to CommonDialog's own HelpRequest event.
        /// </summary>
        event EventHandler ICommonDialog.HelpRequest {
            add { base.HelpRequest += value; }
            remove { base.HelpRequest -= value; }
        }
        /// <summary>
        /// base.ShowDialog calls RunDialog but only yields OK or Cancel, so the stored result is
        /// returned to keep values such as Yes, No or Abort.
        /// </summary>
        public new DialogResult ShowDialog(IWin32Window owner) {
            base.ShowDialog(owner);
            return dialogResult.Value;
        }
        public new DialogResult ShowDialog() {
            base.ShowDialog();
            return dialogResult.Value;
        }
        DevExpress.Utils.CommonDialogs.Internal.DialogResult ICommonDialog.ShowDialog() {
            return Convert(this.ShowDialog());
        }
        DevExpress.Utils.CommonDialogs.Internal.DialogResult ICommonDialog.ShowDialog(object owner) {
            // An owner that is not an IWin32Window is passed on as null.
            return Convert(this.ShowDialog(owner as IWin32Window));
        }
        void ICommonDialog.Reset() {
            Reset();
        }
        /// <summary>
        /// Maps each matching WinForms value to the DevExpress enum; None and any other value map
        /// to None.
        /// </summary>
        DevExpress.Utils.CommonDialogs.Internal.DialogResult Convert(DialogResult result) {
            switch(result) {
                case DialogResult.OK: return DevExpress.Utils.CommonDialogs.Internal.DialogResult.OK;
                case DialogResult.Cancel: return DevExpress.Utils.CommonDialogs.Internal.DialogResult.Cancel;
                case DialogResult.Abort: return DevExpress.Utils.CommonDialogs.Internal.DialogResult.Abort;
                case DialogResult.Retry: return DevExpress.Utils.CommonDialogs.Internal.DialogResult.Retry;
                case DialogResult.Ignore: return DevExpress.Utils.CommonDialogs.Internal.DialogResult.Ignore;
                case DialogResult.Yes: return DevExpress.Utils.CommonDialogs.Internal.DialogResult.Yes;
                case DialogResult.No: return DevExpress.Utils.CommonDialogs.Internal.DialogResult.No;
                default: return DevExpress.Utils.CommonDialogs.Internal.DialogResult.None;
            }
        }
    }
}
