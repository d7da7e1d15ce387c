// Stand-in for DevExpress.XtraTreeList.Nodes, written from this program's calls only; not the vendor's code.
using System.Collections;
using System.Collections.Generic;
using DevExpress.XtraTreeList.Columns;

namespace DevExpress.XtraTreeList.Nodes {
    /// <summary>A row of a tree list: one value per column, and a Tag.</summary>
    public class TreeListNode {
        readonly Dictionary<TreeListColumn, object> values = new Dictionary<TreeListColumn, object>();

        internal TreeListNode(TreeList treeList) {
            TreeList = treeList;
        }

        public object Tag { get; set; }
        public TreeList TreeList { get; private set; }
        /// <summary>Whether the node's child rows show; the nodes here are all top-level and have none.</summary>
        public bool Expanded { get; set; }

        public object GetValue(TreeListColumn column) {
            object value;
            return column != null && values.TryGetValue(column, out value) ? value : null;
        }
        /// <summary>Stores the value of the column and raises the tree list's NodeChanged.</summary>
        public void SetValue(TreeListColumn column, object value) {
            if(column == null)
                return;
            values[column] = value;
            TreeList?.OnNodeChanged(this);
        }
        public string GetDisplayText(TreeListColumn column) {
            object value = GetValue(column);
            return value == null ? string.Empty : value.ToString();
        }
        internal void SetValueCore(TreeListColumn column, object value) {
            values[column] = value;
        }
    }

    /// <summary>The top-level nodes of a tree list.</summary>
    public class TreeListNodes : IEnumerable<TreeListNode> {
        readonly TreeList treeList;
        readonly List<TreeListNode> nodes = new List<TreeListNode>();

        internal TreeListNodes(TreeList treeList) {
            this.treeList = treeList;
        }
        internal int Count { get { return nodes.Count; } }
        internal int IndexOf(TreeListNode node) {
            return nodes.IndexOf(node);
        }
        internal void AddCore(TreeListNode node) {
            nodes.Add(node);
        }
        internal bool RemoveCore(TreeListNode node) {
            return nodes.Remove(node);
        }
        /// <summary>Removes every node.</summary>
        public void Clear() {
            nodes.Clear();
            treeList.OnNodesCleared();
        }
        public IEnumerator<TreeListNode> GetEnumerator() {
            return nodes.GetEnumerator();
        }
        IEnumerator IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }
    }
}
