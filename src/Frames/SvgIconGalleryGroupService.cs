/*
 * Gives gallery code access to icon groups through a provider set by Initialize, and fills groups
 * with icons. SvgIconGalleryGroupService forwards group and initializer lookups to the provider
 * and filters a group's items by the categories selected for a name.
 * SvgIconGalleryGroupInitializer loads in a fixed order: clear the group, add the embedded pack
 * icons, add folder icons, then refresh the category list and restore the selected category.
 */
namespace SvgIconBuilder.Frames {
    using System;
    using DevExpress.Utils;
    using System.ComponentModel;
    using System.Collections.Generic;
    using SvgIconBuilder.Components;
    using System.Drawing;
    using System.Linq;

    public class SvgIconGalleryGroupService: IService<IIconGalleryGroupProvider> {
        IIconGalleryGroupProvider provider = null;

        public SvgIconGalleryGroupService() {
        }

        /// <summary>
        /// Must run before GetGroup or GetInitializer, which call the provider directly; Dispose
        /// sets it back to null.
        /// </summary>
        public void Initialize(IIconGalleryGroupProvider provider) {
            this.provider = provider;
        }

        public void Dispose() {
            this.provider = null;
        }

        public SvgIconGalleryItemGroup GetGroup(SvgIconKind iconKind) {
            return provider.GetGroup(iconKind);
        }

        public SvgIconGalleryGroupInitializer GetInitializer() {
            return provider.GetInitializer();
        }

        /// <summary>
        /// Keeps the items whose Category is among the categories the group returns for
        /// categoryName, in the group's item order.
        /// </summary>
        public List<SvgIconGalleryItem> GetCategoryItems(SvgIconGalleryItemGroup group, string categoryName) {
            string[] categories = group.GetSelectedCategories(categoryName);
            return group.Items.OfType<SvgIconGalleryItem>().Where(i => categories.Contains(i.Category)).ToList();
        }
    }

    public class SvgIconGalleryGroupInitializer {
        protected CustomIconsLoadingService CustomIconsLoadingService { 
            get { return Services.GetService<CustomIconsLoadingService>(); }
        }

        #region Main
        public void Initialize(SvgIconGalleryItemGroup iconGroup) {
            OnBeforeLoad(iconGroup);
            LoadEmbeddedIcons(iconGroup);
            LoadCustomIcons(iconGroup);
            OnEndLoad(iconGroup);
        }
        protected virtual void OnBeforeLoad(SvgIconGalleryItemGroup iconGroup) {
            iconGroup.Items.Clear();
        }
        protected virtual void OnEndLoad(SvgIconGalleryItemGroup iconGroup) {
            iconGroup.CaptionControl.RefreshCategoryList();
            CustomIconsLoadingService.RestoreSelectedCategory(iconGroup);
        }
        #endregion

        /// <summary>
        /// An Icon group takes every pack category except "Actions" at 32×32; any other kind takes
        /// only "Actions" at 16×16.
        /// </summary>
        protected virtual void LoadEmbeddedIcons(SvgIconGalleryItemGroup iconGroup) {
            var galleryItems = SvgIconBuilder.Utils.SvgIconPackLoader.LoadIconsWith(
                (string c) => { return iconGroup.IconsKind == SvgIconKind.Icon ? c != "Actions" : c == "Actions"; },
                (i) => { i.ImageOptions.SvgImageSize = iconGroup.IconsKind == SvgIconKind.Icon ? new Size(32, 32) : new Size(16, 16); });
            foreach(var galleryItem in galleryItems) {
                iconGroup.Items.Add(galleryItem);
            }
        }

        protected virtual void LoadCustomIcons(SvgIconGalleryItemGroup iconGroup) {
            CustomIconsLoadingService.LoadFolderIconsTo(iconGroup, null, false, null);
        }

    }
}
