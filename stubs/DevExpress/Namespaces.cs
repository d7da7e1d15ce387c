// Stand-in for DevExpress namespaces, written from this program's calls only; not the vendor's code.
// The program imports these namespaces with `using` but uses no type from them; each needs one type to exist.
namespace DevExpress.Diagram.Core.Commands { internal static class NamespaceMarker { } }
namespace DevExpress.Diagram.Core.Layout { internal static class NamespaceMarker { } }
namespace DevExpress.Diagram.Core.Layout.Native { internal static class NamespaceMarker { } }
namespace DevExpress.Diagram.Core.Localization { internal static class NamespaceMarker { } }
namespace DevExpress.XtraDiagram.Commands { internal static class NamespaceMarker { } }
namespace DevExpress.XtraDiagram.Controls { internal static class NamespaceMarker { } }
namespace DevExpress.XtraDiagram.Diagnostic { internal static class NamespaceMarker { } }
namespace DevExpress.XtraDiagram.Services { internal static class NamespaceMarker { } }
namespace DevExpress.XtraDiagram.Utils { internal static class NamespaceMarker { } }
namespace DevExpress.Data.Internal { internal static class NamespaceMarker { } }
namespace DevExpress.Utils.Controls { internal static class NamespaceMarker { } }
namespace DevExpress.Utils.KeyboardHandler { internal static class NamespaceMarker { } }
namespace DevExpress.Utils.Layout { internal static class NamespaceMarker { } }
namespace DevExpress.XtraEditors.Customization { internal static class NamespaceMarker { } }
namespace DevExpress.XtraEditors.DXErrorProvider { internal static class NamespaceMarker { } }
namespace DevExpress.XtraEditors.Editors { internal static class NamespaceMarker { } }
namespace DevExpress.XtraEditors.Popup { internal static class NamespaceMarker { } }
namespace DevExpress.XtraEditors.Registrator { internal static class NamespaceMarker { } }
namespace DevExpress.XtraTreeList.ViewInfo.Internal { internal static class NamespaceMarker { } }
