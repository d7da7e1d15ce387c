// Stand-in for DevExpress.Utils, written from this program's calls only; not the vendor's code.
namespace DevExpress.Utils {
    public enum DefaultBoolean {
        True,
        False,
        Default
    }

    // The zero value of the alignment and wrap enums means "not set": the appearance then uses
    // its defaults (near, top, no wrap).
    public enum HorzAlignment {
        Center = 2
    }

    public enum VertAlignment {
        Default = 0,
        Top = 1,
        Center = 2
    }

    public enum WordWrap {
        Wrap = 1,
        NoWrap = 2
    }

    public enum ToolTipAnchor {
    }
}
