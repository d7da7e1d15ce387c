// Stand-in for DevExpress.XtraTreeList.Columns, written from this program's calls only; not the vendor's code.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraTreeList.Columns {
    public class TreeListOptionsColumn {
        public TreeListOptionsColumn() {
            AllowSize = true;
            AllowSort = true;
            AllowEdit = true;
        }
        public bool AllowSize { get; set; }
        public bool AllowSort { get; set; }
        public bool AllowEdit { get; set; }
        public bool FixedWidth { get; set; }
    }

    public class TreeListOptionsColumnFilter {
        public TreeListOptionsColumnFilter() {
            AllowFilter = true;
        }
        public bool AllowFilter { get; set; }
    }

    /// <summary>
    /// A column of a tree list: its header caption, width, the editor its cells use
    /// (ColumnEdit) and the appearances of its cells and header.
    /// </summary>
    public class TreeListColumn : Component {
        int? visibleIndex;
        bool visible = true;

        public TreeListColumn() {
            Width = 75;
            OptionsColumn = new TreeListOptionsColumn();
            OptionsFilter = new TreeListOptionsColumnFilter();
            AppearanceCell = new AppearanceObject();
            AppearanceHeader = new AppearanceObject();
        }

        public string Name { get; set; }
        public string FieldName { get; set; }
        /// <summary>The header text.</summary>
        public string Caption { get; set; }
        public int Width { get; set; }
        public RepositoryItem ColumnEdit { get; set; }
        public TreeListOptionsColumn OptionsColumn { get; private set; }
        public TreeListOptionsColumnFilter OptionsFilter { get; private set; }
        public AppearanceObject AppearanceCell { get; private set; }
        public AppearanceObject AppearanceHeader { get; private set; }
        internal TreeList TreeList { get; set; }
        internal int AbsoluteIndex { get; set; }
        bool HasVisibleIndex { get { return visibleIndex.HasValue; } }

        /// <summary>Whether the column shows; a hidden column has VisibleIndex -1.</summary>
        public bool Visible {
            get { return visible; }
            set {
                visible = value;
                TreeList?.Invalidate();
            }
        }
        /// <summary>The position among shown columns; unless set, the order in which the columns were added.</summary>
        public int VisibleIndex {
            get {
                if(!Visible) return -1;
                if(visibleIndex.HasValue) return visibleIndex.Value;
                if(TreeList == null) return AbsoluteIndex;
                return TreeList.Columns.Where(c => c.Visible && !c.HasVisibleIndex).ToList().IndexOf(this);
            }
            set {
                visibleIndex = value;
                visible = value >= 0;
                TreeList?.Invalidate();
            }
        }
    }

    public class TreeListColumnCollection : IEnumerable<TreeListColumn> {
        readonly TreeList treeList;
        readonly List<TreeListColumn> columns = new List<TreeListColumn>();

        internal TreeListColumnCollection(TreeList treeList) {
            this.treeList = treeList;
        }
        internal int Count { get { return columns.Count; } }
        public void AddRange(TreeListColumn[] newColumns) {
            foreach(TreeListColumn column in newColumns) {
                if(columns.Contains(column))
                    continue;
                column.AbsoluteIndex = columns.Count;
                column.TreeList = treeList;
                columns.Add(column);
            }
            treeList.Invalidate();
        }
        public IEnumerator<TreeListColumn> GetEnumerator() {
            return columns.GetEnumerator();
        }
        IEnumerator IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }
    }
}
