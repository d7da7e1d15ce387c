/*
 * Keeps a per-instance registry of dialog objects keyed by an arbitrary id, so each dialog is
 * created once and reused on later requests. Initialize must run first because it creates the
 * registry. Init and Query add entries, Show looks one up, shows it modally and returns a WinForms
 * DialogResult, and Dispose disposes every registered dialog that implements IDisposable.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SvgIconBuilder.Components;
using SvgIconBuilder.Utils;
using DevExpress.Utils.CommonDialogs;

namespace SvgIconBuilder {
    public class DialogService : IService<Form> {
        Form provider;
        /// <summary>
        /// Maps each caller-chosen id to the dialog created for it, comparing ids with their own
        /// Equals and GetHashCode.
        /// </summary>
        Dictionary<object, object> registredDialogs;

        public void Initialize(Form provider) {
            this.provider = provider;
            registredDialogs = new Dictionary<object, object>();
        }

        #region Methods
        public void Dispose() {
            foreach(var dlg in registredDialogs.Values)
                (dlg as IDisposable)?.Dispose();
            provider = null;
        }
        /// <summary>
        /// Returns the existing dialog when the id is already registered. If that dialog is not a
        /// T, the cast throws InvalidCastException instead of creating a new dialog.
        /// </summary>
        public T Init<T>(object dialogId) where T : CommonDialog, new() {
            if(registredDialogs.ContainsKey(dialogId))
                return (T)registredDialogs[dialogId];
            T dlg = new T();
            registredDialogs.Add(dialogId, dlg);
            return dlg;
        }
        /// <summary>
        /// Gives the same result as Init, but looks the id up once with TryGetValue and falls back
        /// to Init only when it is missing.
        /// </summary>
        public T Query<T>(object dialogId) where T : CommonDialog, new() {
            object dlg;
            if(!registredDialogs.TryGetValue(dialogId, out dlg))
                dlg = Init<T>(dialogId);
            return (T)dlg;
        }
        public DialogResult Show(object dialogId, IWin32Window owner = null) {
            if(owner == null)
                owner = Form.ActiveForm ?? this.provider.FindForm();
            if(!registredDialogs.ContainsKey(dialogId))
                return DialogResult.None;
            object dlg = registredDialogs[dialogId];

            // The dialog is tried first as ICommonDialog, whose result type goes through Convert,
            // then as CommonDialog, which already returns a WinForms result. Anything else yields
            // None, as does an unknown id.
            ICommonDialog dlgX = dlg as ICommonDialog;
            if(dlgX != null)
                return Convert(dlgX.ShowDialog(owner));

            CommonDialog dlgW = dlg as CommonDialog;
            if(dlgW != null)
                return dlgW.ShowDialog(owner);

            return DialogResult.None;
        }
        /// <summary>
        /// Maps each listed value to the WinForms value of the same name; any other value becomes
        /// None.
        /// </summary>
        System.Windows.Forms.DialogResult Convert(DevExpress.Utils.CommonDialogs.Internal.DialogResult result) {
            switch(result) {
                case DevExpress.Utils.CommonDialogs.Internal.DialogResult.OK: return System.Windows.Forms.DialogResult.OK;
                case DevExpress.Utils.CommonDialogs.Internal.DialogResult.Cancel: return System.Windows.Forms.DialogResult.Cancel;
                case DevExpress.Utils.CommonDialogs.Internal.DialogResult.Abort: return System.Windows.Forms.DialogResult.Abort;
                case DevExpress.Utils.CommonDialogs.Internal.DialogResult.Retry: return System.Windows.Forms.DialogResult.Retry;
                case DevExpress.Utils.CommonDialogs.Internal.DialogResult.Ignore: return System.Windows.Forms.DialogResult.Ignore;
                case DevExpress.Utils.CommonDialogs.Internal.DialogResult.Yes: return System.Windows.Forms.DialogResult.Yes;
                case DevExpress.Utils.CommonDialogs.Internal.DialogResult.No: return System.Windows.Forms.DialogResult.No;
                default: return System.Windows.Forms.DialogResult.None;
            }
        }
        #endregion
    }
}
