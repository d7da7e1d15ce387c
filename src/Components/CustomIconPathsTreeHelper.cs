using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraTreeList.Nodes;
using SvgIconBuilder.Frames;

namespace SvgIconBuilder.Components {
    /// <summary>
    /// Fills a CustomIconPathsTree with the custom icon folders of its icon kind: one top-level
    /// node per folder, Tag the folder's load info, values unchecked, path and category name
    /// (without the "custom:" prefix). Nodes are matched to folders by their Tag, so a node that
    /// stays keeps its check.
    /// </summary>
    public class CustomIconPathsTreeHelper {
        readonly CustomIconPathsTree owner;

        public CustomIconPathsTreeHelper(CustomIconPathsTree owner) {
            this.owner = owner;
        }
        /// <summary>
        /// With null, the whole list is brought in line with the loading service; otherwise only
        /// the given folders: a folder the service no longer holds loses its node, a new one gets a
        /// node at the end, and a known one gets its path and category name again. Without the
        /// service (the designer) nothing changes.
        /// </summary>
        public void RefreshHierarchy(IEnumerable<CustomIconsFolderLoadInfo> customPathLoadInfos) {
            var service = owner.CustomIconsLoadingService;
            if(service == null) return;
            var treeList = owner.TreeList;
            var folders = service.GetCustomIconsFoldersLoadInfos(owner.IconsKind);
            var changed = customPathLoadInfos != null
                ? customPathLoadInfos.ToList()
                : treeList.Nodes.Select(n => n.Tag as CustomIconsFolderLoadInfo).Concat(folders).ToList();
            treeList.BeginUpdate();
            foreach(var loadInfo in changed.Distinct()) {
                var node = treeList.Nodes.FirstOrDefault(n => Equals(n.Tag, loadInfo));
                if(!folders.Contains(loadInfo)) {
                    treeList.DeleteNode(node);
                }
                else if(node == null) {
                    node = treeList.AppendNode(new object[] { false, loadInfo.FolderInfo.Path, loadInfo.DisplayAlias }, null);
                    node.Tag = loadInfo;
                }
                else {
                    UpdateNodeValues(node, loadInfo);
                }
            }
            treeList.EndUpdate();
        }

        void UpdateNodeValues(TreeListNode node, CustomIconsFolderLoadInfo loadInfo) {
            var columns = owner.TreeList.Columns.ToArray();
            if(!Equals(node.GetValue(columns[1]), loadInfo.FolderInfo.Path)) {
                node.SetValue(columns[1], loadInfo.FolderInfo.Path);
            }
            if(!Equals(node.GetValue(columns[2]), loadInfo.DisplayAlias)) {
                node.SetValue(columns[2], loadInfo.DisplayAlias);
            }
        }
    }
}
