// Stand-in for DevExpress.XtraTreeList options, written from this program's calls only; not the vendor's code.
using DevExpress.Utils;

namespace DevExpress.XtraTreeList {
    public enum FindMode {
        Always = 1
    }

    public enum TreeListBestFitMode {
        Full = 3
    }

    public enum DrawFocusRectStyle {
        None
    }

    public class TreeListOptionsBehavior {
        public DefaultBoolean AllowExpandAnimation { get; set; }
    }

    /// <summary>
    /// Unlike DevExpress, which starts AllowColumnMoving and the column menu option as true, these
    /// stub option classes leave their bools false until the program sets them.
    /// </summary>
    public class TreeListOptionsCustomization {
        public bool AllowColumnMoving { get; set; }
    }

    public class TreeListOptionsDragAndDrop {
        public bool ExpandNodeOnDrag { get; set; }
        public bool InsertNodesInSelectionOrder { get; set; }
    }

    public class TreeListOptionsFind {
        public bool AllowFindPanel { get; set; }
        public bool AllowIncrementalSearch { get; set; }
        public bool ExpandNodesOnIncrementalSearch { get; set; }
        public int FindDelay { get; set; }
        public FindMode FindMode { get; set; }
        public bool ShowSearchNavButtons { get; set; }
    }

    public class TreeListOptionsMenu {
        public bool EnableColumnMenu { get; set; }
        public bool EnableFooterMenu { get; set; }
    }

    public class TreeListOptionsSelection {
        public bool EnableAppearanceFocusedCell { get; set; }
        public bool EnableAppearanceFocusedRow { get; set; }
    }

    public class TreeListOptionsView {
        public TreeListOptionsView() {
            ShowIndicator = true;
            ShowRoot = true;
            ShowVertLines = true;
            ShowFirstLines = true;
        }
        public TreeListBestFitMode BestFitMode { get; set; }
        public DrawFocusRectStyle FocusRectStyle { get; set; }
        public bool ShowFirstLines { get; set; }
        public DefaultBoolean ShowHierarchyIndentationLines { get; set; }
        public bool ShowIndicator { get; set; }
        public bool ShowRoot { get; set; }
        public DefaultBoolean ShowTreeLines { get; set; }
        public bool ShowVertLines { get; set; }
    }
}
