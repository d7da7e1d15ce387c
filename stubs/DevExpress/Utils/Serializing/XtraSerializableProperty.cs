// Stand-in for DevExpress.Utils.Serializing, written from this program's calls only; not the vendor's code.
using System;

namespace DevExpress.Utils.Serializing {
    public enum XtraSerializationVisibility {
        Hidden,
        Content
    }

    /// <summary>Marks a property that layout serialization writes, and how.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class XtraSerializablePropertyAttribute : Attribute {
        public XtraSerializablePropertyAttribute() {
        }
        public XtraSerializablePropertyAttribute(XtraSerializationVisibility visibility) {
            Visibility = visibility;
        }
        // Null: the property's value itself is written.
        internal XtraSerializationVisibility? Visibility { get; private set; }
    }
}
