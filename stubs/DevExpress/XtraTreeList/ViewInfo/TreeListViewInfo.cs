// Stand-in for DevExpress.XtraTreeList.ViewInfo, written from this program's calls only; not the vendor's code.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList.ViewInfo {
    /// <summary>A cell under a point: the editor view info it is drawn with.</summary>
    public class CellInfo {
        internal CellInfo(BaseEditViewInfo editorViewInfo) {
            EditorViewInfo = editorViewInfo;
        }
        public BaseEditViewInfo EditorViewInfo { get; private set; }
    }

    public class TreeListHitTest {
        public CellInfo CellInfo { get; internal set; }
    }

    /// <summary>The paint info of a column header.</summary>
    public class ColumnInfo : ObjectInfoArgs {
        internal ColumnInfo(TreeListColumn column) {
            Column = column;
        }
        internal TreeListColumn Column { get; private set; }
        public Rectangle CaptionRect { get; internal set; }
    }

    /// <summary>Draws a column header: a raised box with the caption.</summary>
    sealed class ColumnHeaderPainter : ObjectPainter {
        public override void DrawObject(ObjectInfoArgs e) {
            ColumnInfo info = e as ColumnInfo;
            if(info == null || e.Graphics == null)
                return;
            ControlPaint.DrawButton(e.Graphics, info.Bounds, ButtonState.Flat);
            AppearanceObject appearance = info.Column.AppearanceHeader;
            TextRenderer.DrawText(e.Graphics, info.Column.Caption ?? string.Empty, appearance.Options.UseFont ? appearance.Font : Control.DefaultFont,
                info.CaptionRect, SystemColors.ControlText, TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        }
    }

    /// <summary>A horizontal or vertical line of a row, filled with its appearance's colour.</summary>
    public class LineInfo {
        internal LineInfo(Rectangle bounds, AppearanceObject appearance) {
            Bounds = bounds;
            Appearance = appearance;
        }
        public Rectangle Bounds { get; private set; }
        public AppearanceObject Appearance { get; private set; }
    }

    public class RowInfo {
        internal RowInfo(TreeListNode node, Rectangle bounds) {
            Node = node;
            Bounds = bounds;
            Lines = new List<LineInfo>();
        }
        internal TreeListNode Node { get; private set; }
        internal Rectangle Bounds { get; private set; }
        public List<LineInfo> Lines { get; private set; }
    }

    public class RowInfoCollection {
        readonly Dictionary<TreeListNode, RowInfo> rows = new Dictionary<TreeListNode, RowInfo>();

        public RowInfo this[TreeListNode node] {
            get {
                RowInfo row;
                return node != null && rows.TryGetValue(node, out row) ? row : null;
            }
        }
        internal void Clear() {
            rows.Clear();
        }
        internal void Add(RowInfo row) {
            rows[row.Node] = row;
        }
        internal IEnumerable<RowInfo> All { get { return rows.Values; } }
    }

    /// <summary>Where the header and the rows of a tree list go.</summary>
    public class TreeListViewInfo {
        internal TreeListViewInfo() {
            RowsInfo = new RowInfoCollection();
        }
        public RowInfoCollection RowsInfo { get; private set; }
        public int RowHeight { get; internal set; }
    }
}
