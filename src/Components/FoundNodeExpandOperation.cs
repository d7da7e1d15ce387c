using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;

namespace SvgIconBuilder.Components {
    /// <summary>
    /// Runs over the tree's nodes after a find, for the nodes that hold the text found.
    /// </summary>
    public class FoundNodeExpandOperation : TreeListOperation {
        readonly string findText;

        public FoundNodeExpandOperation(string findText) {
            this.findText = findText;
        }
        public override void Execute(TreeListNode node) {
        }
    }
}
