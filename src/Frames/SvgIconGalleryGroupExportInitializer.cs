/*
 * Fills an icon gallery group for export with only the custom icons from the chosen folders,
 * skipping embedded icons, recoloring each SVG to palette colors at 32x32, then refreshing the
 * category list.
 */
using System;
using SvgIconBuilder.Components;
using SvgIconBuilder.Utils;
using System.Drawing;
using DevExpress.Utils.Svg;
using System.Linq;
using System.Collections.Generic;

namespace SvgIconBuilder.Frames {
    public class SvgIconGalleryGroupExportInitializer : SvgIconGalleryGroupInitializer {
        CustomIconsFolder[] foldersToLoad;
        public SvgIconGalleryGroupExportInitializer(CustomIconsFolder[] foldersToLoad) {
            this.foldersToLoad = foldersToLoad;
        }

        /// <summary>
        /// Left empty so an export group holds no embedded icons.
        /// </summary>
        protected override void LoadEmbeddedIcons(SvgIconGalleryItemGroup iconGroup) {
        }

        protected override void LoadCustomIcons(SvgIconGalleryItemGroup iconGroup) {
            // Folders from settings are kept only if foldersToLoad contains their FolderInfo,
            // compared by that type's equality.
            List<CustomIconsFolderLoadInfo> loadInfos = CustomIconsLoadingService.GetFoldersLoadInfosFromSettings(iconGroup.IconsKind)
                .ToList().Where(x => foldersToLoad.Contains(x.FolderInfo)).ToList();
            loadInfos.ForEach(li => li.UseForcedLoad = true);
            CustomIconsLoadingService.LoadFolderIconsTo(iconGroup, 
                loadInfos,
                false, 
                (svg) => {
                    // RefreshImage takes svg by ref and may replace it, so the lambda returns
                    // whatever instance the second call leaves.
                    SvgImageEditingHelper.RefreshImage(ref svg);
                    SvgImageEditingHelper.ColorizeToPaletteColors(svg);
                    SvgImageEditingHelper.RefreshImage(ref svg);
                    return svg;
                }, new Size(32, 32));
        }

        protected override void OnEndLoad(SvgIconGalleryItemGroup iconGroup) {
            iconGroup.CaptionControl.RefreshCategoryList();
        }
    }
}
