// Stand-in for DevExpress.XtraTreeList.Nodes.Operations, written from this program's calls only; not the vendor's code.
using System.Linq;

namespace DevExpress.XtraTreeList.Nodes.Operations {
    /// <summary>Work done on each node that a TreeListNodesIterator visits.</summary>
    public abstract class TreeListOperation {
        public abstract void Execute(TreeListNode node);
    }

    public class TreeListNodesIterator {
        readonly TreeList treeList;

        internal TreeListNodesIterator(TreeList treeList) {
            this.treeList = treeList;
        }
        /// <summary>Runs the operation on every node, in order.</summary>
        public void DoOperation(TreeListOperation operation) {
            foreach(TreeListNode node in treeList.Nodes.ToList())
                operation.Execute(node);
        }
    }
}
