using System;
using System.Linq;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;

namespace SvgIconBuilder.Components {
    /// <summary>
    /// Runs over the tree's nodes after a find, for the nodes that hold the text found: each node
    /// with a text cell that contains the find text, in any case, is expanded. An empty find text
    /// expands nothing.
    /// </summary>
    public class FoundNodeExpandOperation : TreeListOperation {
        readonly string findText;

        public FoundNodeExpandOperation(string findText) {
            this.findText = findText;
        }
        public override void Execute(TreeListNode node) {
            if(string.IsNullOrEmpty(findText)) return;
            bool found = node.TreeList.Columns.Any(column => {
                var text = node.GetValue(column) as string;
                return text != null && text.IndexOf(findText, StringComparison.CurrentCultureIgnoreCase) >= 0;
            });
            if(found) {
                node.Expanded = true;
            }
        }
    }
}
