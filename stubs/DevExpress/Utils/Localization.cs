// Stand-in for the DevExpress localizer base classes, written from this program's calls only; not the vendor's code.
using System.Collections.Generic;
using System.Globalization;
using System.Resources;

namespace DevExpress.Utils.Localization {
    /// <summary>A table of strings per id; the active localizer comes from a provider.</summary>
    public abstract class XtraLocalizer<T> where T : struct {
        static Internal.DefaultActiveLocalizerProvider<T> provider;
        Dictionary<T, string> table;

        /// <summary>
        /// Active has only a getter here, while DevExpress localizers can also be assigned, as in
        /// GridLocalizer.Active = new MyGridLocalizer(). This stub cannot switch localizers that
        /// way, and it gives null until a subclass calls SetActiveLocalizerProvider.
        /// </summary>
        public static XtraLocalizer<T> Active {
            get { return provider == null ? null : provider.GetActiveLocalizer(); }
        }
        protected static void SetActiveLocalizerProvider(Internal.DefaultActiveLocalizerProvider<T> value) {
            provider = value;
        }
        public abstract XtraLocalizer<T> CreateResXLocalizer();
        protected abstract void PopulateStringTable();
        protected void AddString(T id, string str) {
            table[id] = str;
        }
        public virtual string GetLocalizedString(T id) {
            if(table == null) {
                table = new Dictionary<T, string>();
                PopulateStringTable();
            }
            string result;
            return table.TryGetValue(id, out result) ? result : string.Empty;
        }
    }

    /// <summary>Reads "TypeName.IdName" from the resources; the embedded localizer backs a missing key.</summary>
    public abstract class XtraResXLocalizer<T> : XtraLocalizer<T> where T : struct {
        readonly XtraLocalizer<T> embeddedLocalizer;
        ResourceManager manager;

        protected XtraResXLocalizer(XtraLocalizer<T> embeddedLocalizer) {
            this.embeddedLocalizer = embeddedLocalizer;
        }
        protected abstract ResourceManager CreateResourceManagerCore();
        public override XtraLocalizer<T> CreateResXLocalizer() {
            return this;
        }
        protected override void PopulateStringTable() { }
        public override string GetLocalizedString(T id) {
            if(manager == null)
                manager = CreateResourceManagerCore();
            string result = null;
            try {
                result = manager.GetString(typeof(T).Name + "." + id, CultureInfo.CurrentUICulture);
            }
            catch(MissingManifestResourceException) { }
            return result ?? embeddedLocalizer.GetLocalizedString(id);
        }
    }
}

namespace DevExpress.Utils.Localization.Internal {
    public class DefaultActiveLocalizerProvider<T> where T : struct {
        readonly XtraLocalizer<T> localizer;
        public DefaultActiveLocalizerProvider(XtraLocalizer<T> defaultLocalizer) {
            localizer = defaultLocalizer;
        }
        public XtraLocalizer<T> GetActiveLocalizer() {
            return localizer;
        }
    }
}
