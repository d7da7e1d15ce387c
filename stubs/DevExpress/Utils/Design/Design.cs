// Stand-in for DevExpress.Utils.Design, written from this program's calls only; not the vendor's code.
using System;

namespace DevExpress.Utils.Design {
    /// <summary>Names the item type that the designer's collection editor creates.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class DXCollectionEditorItemInfoAttribute : Attribute {
        public DXCollectionEditorItemInfoAttribute(Type itemType) {
            ItemType = itemType;
        }
        public Type ItemType { get; private set; }
    }

    public static class AssemblyInfo {
        /// <summary>The assembly that design-time type names refer to: this stand-in.</summary>
        public const string SRAssemblySharedLib = "DevExpress";
    }
}
