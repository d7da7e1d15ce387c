// Stand-in for DevExpress.XtraTreeList events, written from this program's calls only; not the vendor's code.
using System;
using System.Drawing;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.ViewInfo;

namespace DevExpress.XtraTreeList {
    /// <summary>What lies under a point of a tree list.</summary>
    public class TreeListHitInfo {
        internal TreeListHitInfo() {
            HitTest = new TreeListHitTest();
        }
        public TreeListNode Node { get; internal set; }
        public TreeListColumn Column { get; internal set; }
        public bool InColumn { get; internal set; }
        public bool InRow { get; internal set; }
        public bool InRowCell { get; internal set; }
        public bool InRowCheckBox { get; internal set; }
        public TreeListHitTest HitTest { get; private set; }
    }

    public class NodeChangedEventArgs : EventArgs {
        internal NodeChangedEventArgs(TreeListNode node) {
            Node = node;
        }
        /// <summary>
        /// Node is internal in this stub, so handlers outside the assembly cannot read it, whereas
        /// DevExpress node event args expose Node publicly.
        /// </summary>
        internal TreeListNode Node { get; private set; }
    }

    public class RowClickEventArgs : EventArgs {
        internal RowClickEventArgs(TreeListHitInfo hitInfo) {
            HitInfo = hitInfo;
        }
        public TreeListHitInfo HitInfo { get; private set; }
        public TreeListNode Node { get { return HitInfo.Node; } }
    }

    /// <summary>Base of the custom-draw events: set Handled to skip the default drawing.</summary>
    public class CustomDrawEventArgs : EventArgs {
        readonly Action defaultDraw;
        bool defaultDrawn;

        internal CustomDrawEventArgs(GraphicsCache cache, Action defaultDraw) {
            Cache = cache;
            this.defaultDraw = defaultDraw;
        }
        public GraphicsCache Cache { get; private set; }
        public bool Handled { get; set; }
        /// <summary>Draws the element the default way now (at most once).</summary>
        public void DefaultDraw() {
            if(defaultDrawn)
                return;
            defaultDrawn = true;
            defaultDraw();
        }
    }

    public class CustomDrawColumnHeaderEventArgs : CustomDrawEventArgs {
        internal CustomDrawColumnHeaderEventArgs(GraphicsCache cache, TreeListColumn column, ColumnInfo info, ObjectPainter painter, Action defaultDraw)
            : base(cache, defaultDraw) {
            Column = column;
            ObjectArgs = info;
            Painter = painter;
        }
        public TreeListColumn Column { get; private set; }
        public ObjectInfoArgs ObjectArgs { get; private set; }
        public ObjectPainter Painter { get; private set; }
    }

    public class CustomDrawNodeCellEventArgs : CustomDrawEventArgs {
        internal CustomDrawNodeCellEventArgs(GraphicsCache cache, TreeListNode node, TreeListColumn column, BaseEditViewInfo editViewInfo, Action defaultDraw)
            : base(cache, defaultDraw) {
            Node = node;
            Column = column;
            EditViewInfo = editViewInfo;
        }
        public TreeListNode Node { get; private set; }
        /// <summary>
        /// Column is internal here, while DevExpress exposes CustomDrawNodeCellEventArgs.Column
        /// publicly.
        /// </summary>
        internal TreeListColumn Column { get; private set; }
        public BaseEditViewInfo EditViewInfo { get; private set; }
    }

    public class CustomDrawNodeIndentEventArgs : CustomDrawEventArgs {
        internal CustomDrawNodeIndentEventArgs(GraphicsCache cache, TreeListNode node, Rectangle totalIndentBounds, Action defaultDraw)
            : base(cache, defaultDraw) {
            Node = node;
            TotalIndentBounds = totalIndentBounds;
        }
        public TreeListNode Node { get; private set; }
        public Rectangle TotalIndentBounds { get; private set; }
    }

    public class TreeListPaintEventArgs : EventArgs {
        internal TreeListPaintEventArgs(GraphicsCache cache) {
            Cache = cache;
        }
        public GraphicsCache Cache { get; private set; }
    }

    public delegate void NodeChangedEventHandler(object sender, NodeChangedEventArgs e);
    public delegate void RowClickEventHandler(object sender, RowClickEventArgs e);
    public delegate void CustomDrawColumnHeaderEventHandler(object sender, CustomDrawColumnHeaderEventArgs e);
    public delegate void CustomDrawNodeCellEventHandler(object sender, CustomDrawNodeCellEventArgs e);
    public delegate void CustomDrawNodeIndentEventHandler(object sender, CustomDrawNodeIndentEventArgs e);
    public delegate void TreeListPaintEventHandler(object sender, TreeListPaintEventArgs e);
}
