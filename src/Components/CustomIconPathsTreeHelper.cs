using System.Collections.Generic;
using SvgIconBuilder.Frames;

namespace SvgIconBuilder.Components {
    /// <summary>
    /// Fills a CustomIconPathsTree with the custom icon folders of its icon kind.
    /// </summary>
    public class CustomIconPathsTreeHelper {
        readonly CustomIconPathsTree owner;

        public CustomIconPathsTreeHelper(CustomIconPathsTree owner) {
            this.owner = owner;
        }
        public void RefreshHierarchy(IEnumerable<CustomIconsFolderLoadInfo> customPathLoadInfos) {
        }
    }
}
