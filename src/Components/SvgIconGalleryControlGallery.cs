/*
 * Extends the DevExpress gallery types behind the icon gallery. The gallery keeps its icons in its
 * first group. EndInit attaches a category caption control to that group and arms a one-shot flag,
 * and InitializeIconGroup, called later by the control, then fills the group through
 * SvgIconGalleryGroupService. The group forwards category selection to its caption control and
 * counts nested updates, so the category list is rebuilt and the previous selection restored only
 * when the outermost update ends. Find-panel searches are ANDed with the collection's
 * PrimaryFilterCriteria.
 */
using DevExpress.Data.Filtering;
using DevExpress.Utils;
using DevExpress.Utils.Design;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Ribbon.Gallery;
using DevExpress.XtraBars.Ribbon.ViewInfo;
using SvgIconBuilder.Frames;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

namespace SvgIconBuilder.Components {
    public class SvgIconGalleryControlGallery : GalleryControlGalleryEx, ISupportInitialize {
        public SvgIconGalleryControlGallery() : base() { }
        public SvgIconGalleryControlGallery(GalleryControlEx galleryControl) : base(galleryControl) { }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SvgIconGalleryItemGroup IconGroup {
            get {
                // The icon group is the first group. It is null when there are no groups or the
                // first group is of another type; ApplyFindFilterCore and EndInit return early in
                // that case.
                return Groups.FirstOrDefault() as SvgIconGalleryItemGroup;
            }
        }
        public GalleryItem HotItem {
            get {
                // Item under the last hit test recorded by the view info, or null when there is no
                // hit info or the hit is not over an item.
                return ViewInfo.GetHitInfo()?.GalleryItem;
            }
        }

        protected SvgIconGalleryControlGalleryViewInfo ViewInfo {
            get {
                return base.ViewInfo as SvgIconGalleryControlGalleryViewInfo;
            }
        }
        public SvgIconGalleryControl GalleryControl {
            get {
                return base.GalleryControl as SvgIconGalleryControl;
            }
        }
        protected override BaseGalleryViewInfo CreateViewInfo() {
            return new SvgIconGalleryControlGalleryViewInfo(this);
        }

        /// <summary>
        /// With PrimaryFilterCriteria P and search criteria S, the filter becomes P AND S, or just
        /// S when P is null, so searching only narrows the fixed filter; the gallery is then
        /// redrawn.
        /// </summary>
        protected override void ApplyFindFilterCore(CriteriaOperator criteriaOperator) {
            if(IconGroup == null) return;
            CriteriaOperator filterCriteria = IconGroup.Items.PrimaryFilterCriteria;
            IconGroup.Items.FilterCriteria = (!ReferenceEquals(filterCriteria, null) ? CriteriaOperator.And(filterCriteria, criteriaOperator) : criteriaOperator);
            RefreshGallery();
        }
        /// <summary>
        /// Replaces the group's caption with a category caption control stretched across the
        /// caption area.
        /// </summary>
        void SetGroupCaptionControl(SvgIconGalleryItemGroup group) {
            SvgIconGalleryGroupCaptionControl captionControl = new SvgIconGalleryGroupCaptionControl(group);
            group.CaptionControl = captionControl;
            group.CaptionAlignment = GalleryItemGroupCaptionAlignment.Stretch;
        }
        void ISupportInitialize.BeginInit() {
        }
        bool canInitOnLoad;
        /// <summary>
        /// Runs once component initialization has finished, when the icon group is known. The
        /// caption control is attached here, and the group is marked so it is filled once the
        /// handle exists.
        /// </summary>
        void ISupportInitialize.EndInit() {
            if(IconGroup == null) return;
            SetGroupCaptionControl(IconGroup);
            canInitOnLoad = true;
        }
        /// <summary>
        /// Does nothing unless a prior EndInit found a group. The flag is cleared afterwards, so a
        /// recreated handle does not fill the group a second time.
        /// </summary>
        internal void InitializeIconGroup() {
            if(!canInitOnLoad) return;
            var initializer = Services.GetService<SvgIconGalleryGroupService>().GetInitializer();
            initializer.Initialize(IconGroup);
            canInitOnLoad = false;
        }
    }

    public class SvgIconGalleryControlGalleryViewInfo : GalleryControlGalleryExViewInfo {
        public SvgIconGalleryControlGalleryViewInfo(SvgIconGalleryControlGallery gallery) : base(gallery) { }
        public new SvgIconGalleryControlGallery Gallery { get { return base.Gallery as SvgIconGalleryControlGallery; } }
        /// <summary>
        /// Exposes the protected HitInfo so the gallery can report its hot item.
        /// </summary>
        public RibbonHitInfo GetHitInfo() {
            return HitInfo;
        }
        /// <summary>
        /// The cast yields null for groups that are not SvgIconGalleryItemGroup.
        /// </summary>
        protected override GalleryItemGroupViewInfo CreateGroupInfo(BaseGalleryViewInfo galleryInfo, GalleryItemGroup group) {
            return new SvgIconGalleryItemGroupViewInfo(galleryInfo, group as SvgIconGalleryItemGroup);
        }

        /// <summary>
        /// Makes the protected base TranslateRect reachable within this assembly.
        /// </summary>
        protected internal new Rectangle TranslateRect(Rectangle rect) {
            return base.TranslateRect(rect);
        }
    }

    public class SvgIconGalleryItemGroup : GalleryItemGroup {
        /// <summary>
        /// Depth of nested BeginUpdate calls; EndUpdate and CancelUpdate do the category work only
        /// when it drops back to zero.
        /// </summary>
        int updateCounter;
        public SvgIconGalleryItemGroup() : base() { }
        public SvgIconGalleryItemGroup(GalleryItemGroup sourceGroup) : base(sourceGroup) { }

        /// <summary>
        /// Makes Items an SvgIconGalleryItemCollection, the type the Items property below casts to.
        /// </summary>
        protected override GalleryItemCollection CreateItemCollection() {
            return new SvgIconGalleryItemCollection(this);
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new SvgIconGalleryControlGallery Gallery {
            get {
                return (base.Gallery as SvgIconGalleryControlGallery);
            }
        }
        [DevExpress.XtraEditors.DXCategory("Appearance")]
        public new SvgIconGalleryGroupCaptionControl CaptionControl {
            get { return base.CaptionControl as SvgIconGalleryGroupCaptionControl; }
            set {
                base.CaptionControl = value;
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new SvgIconGalleryItemCollection Items {
            get {
                return base.Items as SvgIconGalleryItemCollection;
            }
        }
        [DefaultValue(SvgIconKind.Icon)]
        public SvgIconKind IconsKind { get; set; }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string SelectedCategory {
            get { return CaptionControl?.SelectedCategory; }
            set {
                if(CaptionControl == null) return;
                CaptionControl.SelectedCategory = value;
            }
        }

        public void AddCategory(string categoryName) {
            CaptionControl?.AddCategory(categoryName);
        }
        public void RemoveCategory(string categoryName) {
            CaptionControl?.RemoveCategory(categoryName);
        }
        public bool ContainsCategory(string categoryName) {
            return GetMenuCategories().Contains(categoryName);
        }
        public void SetCategoryVisibility(string categoryName, bool value) {
            CaptionControl?.SetCategoryVisibility(categoryName, value);
        }
        public string[] GetSelectedCategories(string displayCategory) {
            return CaptionControl?.GetActualSelectedCategories(displayCategory);
        }
        public string[] GetMenuCategories() {
            return CaptionControl?.GetMenuCategories();
        }
        /// <summary>
        /// The order matters: the caption control refreshes its category filter first, then the
        /// item filter is re-evaluated on reloaded data, and then the gallery redraws with the
        /// result.
        /// </summary>
        public void RefreshCategoryFilter() {
            CaptionControl?.RefreshCategoryFilter();
            Items.ForceRefreshFilter();
            Gallery.RefreshGallery();
        }
        internal void RaiseSelectedCategoryChanged(string oldValue, string value) {
            if(SelectedCategoryChanged != null) {
                SelectedCategoryChanged(this, new SelectedCategoryChangedEventArgs(oldValue, value));
            }
        }

        public event SelectedCategoryChangedEventHandler SelectedCategoryChanged;

        /// <summary>
        /// Each call also enters a gallery update, so each BeginUpdate must be paired with one
        /// EndUpdate or CancelUpdate.
        /// </summary>
        public void BeginUpdate() {
            updateCounter++;
            Gallery.BeginUpdate();
        }

        /// <summary>
        /// Example: after two BeginUpdate calls, the first EndUpdate only takes the counter to 1
        /// and ends one gallery update. The second takes it to 0, rebuilds the category list, ends
        /// the gallery update, restores the earlier selection if the rebuilt menu still lists it,
        /// and refreshes the filter.
        /// </summary>
        public void EndUpdate() {
            // Captured before the list is rebuilt so it can be put back afterwards.
            string oldSelectedCategory = SelectedCategory;
            if(--updateCounter == 0) {
                CaptionControl?.RefreshCategoryList();
            }
            Gallery.EndUpdate();
            if(updateCounter == 0) {
                // Without a caption control the null-conditional yields null, which is not true,
                // so nothing is restored.
                if(GetMenuCategories()?.Any(x => x == oldSelectedCategory) == true)
                    SelectedCategory = oldSelectedCategory;

                CaptionControl?.RefreshCategoryFilter();
            }
        }

        /// <summary>
        /// Same steps as EndUpdate, except that the gallery update is cancelled rather than ended.
        /// </summary>
        public void CancelUpdate() {
            string oldSelectedCategory = SelectedCategory;
            if(--updateCounter == 0) {
                CaptionControl?.RefreshCategoryList();
            }
            Gallery.CancelUpdate();
            if(updateCounter == 0) {
                if(GetMenuCategories()?.Any(x => x == oldSelectedCategory) == true)
                    SelectedCategory = oldSelectedCategory;

                CaptionControl?.RefreshCategoryFilter();
            }
        }
    }

    public class SvgIconGalleryItemGroupViewInfo : ExGalleryItemGroupViewInfo {
        public SvgIconGalleryItemGroupViewInfo(BaseGalleryViewInfo viewInfo, SvgIconGalleryItemGroup group) : base(viewInfo, group) { }
        public new SvgIconGalleryControlGalleryViewInfo GalleryInfo { get { return base.GalleryInfo as SvgIconGalleryControlGalleryViewInfo; } }
        public new SvgIconGalleryControlGallery Gallery { get { return base.Gallery as SvgIconGalleryControlGallery; } }
    }

    public class SvgIconGalleryItemCollection : GalleryItemCollection {
        /// <summary>
        /// Set by CreateSearchDataAdapter and used by ForceRefreshFilter.
        /// </summary>
        SearchDataAdapter searchDataAdapterCore;
        public SvgIconGalleryItemCollection() : base() { }
        public SvgIconGalleryItemCollection(GalleryItemGroup group) : base(group) { }
        /// <summary>
        /// The adapter is typed to SvgIconGalleryItem, so it works with that type's members, such
        /// as Category.
        /// </summary>
        protected override SearchDataAdapter CreateSearchDataAdapter() {
            return searchDataAdapterCore = new SearchDataAdapter<SvgIconGalleryItem>();
        }

        /// <summary>
        /// Clears the filter, reloads the adapter's data and reapplies the same criteria, so an
        /// unchanged filter is evaluated again on current item values such as an edited Category.
        /// </summary>
        internal void ForceRefreshFilter() {
            var oldFilterCriteria = FilterCriteria;
            FilterCriteria = null;
            searchDataAdapterCore.RefreshData();
            FilterCriteria = oldFilterCriteria;
        }

        public new CriteriaOperator FilterCriteria {
            get { return base.FilterCriteria; }
            set { base.FilterCriteria = value; }
        }
        /// <summary>
        /// Fixed part of the filter that ApplyFindFilterCore combines with the find text; null
        /// means there is no fixed part.
        /// </summary>
        public CriteriaOperator PrimaryFilterCriteria { get; set; }
    }

    public class SvgIconGalleryItem : GalleryItem {
        string categoryCore = string.Empty;
        public SvgIconGalleryItem() : base() { }

        public SvgIconGalleryItem(GalleryItem source) : base(source) { }

        public SvgIconGalleryItem(Image image, string caption, string description) : base(image, caption, description) { }

        public SvgIconGalleryItem(Image image, Image hoverImage, string caption, string description, int imageIndex, int hoverImageIndex, object tag, string hint) : base(image, hoverImage, caption, description, imageIndex, hoverImageIndex, tag, hint) { }

        public SvgIconGalleryItem(Image image, Image hoverImage, string caption, string description, int imageIndex, int hoverImageIndex, object tag, string hint, bool itemChecked) : base(image, hoverImage, caption, description, imageIndex, hoverImageIndex, tag, hint, itemChecked) { }

        public SvgIconGalleryItem(Image image, Image hoverImage, string caption, string description, int imageIndex, int hoverImageIndex, object tag, string hint, bool visible, bool itemChecked) : base(image, hoverImage, caption, description, imageIndex, hoverImageIndex, tag, hint, visible, itemChecked) { }

        public void Dispose() {
            ImageOptions?.Dispose();
        }

        public new SvgIconGalleryControlGallery Gallery {
            get {
                return (base.Gallery as SvgIconGalleryControlGallery);
            }
        }

        /// <summary>
        /// Null is stored as an empty string, and assigning the current value again raises no
        /// property-change notification.
        /// </summary>
        [SearchColumn]
        public virtual string Category {
            get {
                return categoryCore;
            }
            set {
                if(value == null)
                    value = string.Empty;
                if(categoryCore == value)
                    return;
                categoryCore = value;
                OnPropertiesChanged("Category");
            }
        }

        /// <summary>
        /// These follow the component-model ShouldSerialize/Reset naming pattern: Category is
        /// persisted only when it is non-empty, and a reset sets it to empty.
        /// </summary>
        bool ShouldSerializeCategory() {
            return !string.IsNullOrEmpty(Category);
        }
        void ResetCategory() {
            Category = string.Empty;
        }

        /// <summary>
        /// Lets base code that creates items produce this type rather than a plain GalleryItem.
        /// </summary>
        protected override GalleryItem CreateItem() {
            return new SvgIconGalleryItem();
        }
    }

    /// <summary>
    /// Differs from SvgIconGalleryItem only in its type, which CreateItem keeps for items created
    /// by the base.
    /// </summary>
    public class SvgEmbeddedIconGalleryItem : SvgIconGalleryItem {
        public SvgEmbeddedIconGalleryItem() : base() { }
        public SvgEmbeddedIconGalleryItem(GalleryItem source) : base(source) { }

        public SvgEmbeddedIconGalleryItem(Image image, string caption, string description) : base(image, caption, description) { }

        public SvgEmbeddedIconGalleryItem(Image image, Image hoverImage, string caption, string description, int imageIndex, int hoverImageIndex, object tag, string hint) : base(image, hoverImage, caption, description, imageIndex, hoverImageIndex, tag, hint) { }

        public SvgEmbeddedIconGalleryItem(Image image, Image hoverImage, string caption, string description, int imageIndex, int hoverImageIndex, object tag, string hint, bool itemChecked) : base(image, hoverImage, caption, description, imageIndex, hoverImageIndex, tag, hint, itemChecked) { }

        public SvgEmbeddedIconGalleryItem(Image image, Image hoverImage, string caption, string description, int imageIndex, int hoverImageIndex, object tag, string hint, bool visible, bool itemChecked) : base(image, hoverImage, caption, description, imageIndex, hoverImageIndex, tag, hint, visible, itemChecked) { }

        protected override GalleryItem CreateItem() {
            return new SvgEmbeddedIconGalleryItem();
        }
    }

    public class SvgCustomIconGalleryItem : SvgIconGalleryItem {
        public SvgCustomIconGalleryItem() : base() { }
        public SvgCustomIconGalleryItem(GalleryItem source) : base(source) { }

        public SvgCustomIconGalleryItem(Image image, string caption, string description) : base(image, caption, description) { }

        public SvgCustomIconGalleryItem(Image image, Image hoverImage, string caption, string description, int imageIndex, int hoverImageIndex, object tag, string hint) : base(image, hoverImage, caption, description, imageIndex, hoverImageIndex, tag, hint) { }

        public SvgCustomIconGalleryItem(Image image, Image hoverImage, string caption, string description, int imageIndex, int hoverImageIndex, object tag, string hint, bool itemChecked) : base(image, hoverImage, caption, description, imageIndex, hoverImageIndex, tag, hint, itemChecked) { }

        public SvgCustomIconGalleryItem(Image image, Image hoverImage, string caption, string description, int imageIndex, int hoverImageIndex, object tag, string hint, bool visible, bool itemChecked) : base(image, hoverImage, caption, description, imageIndex, hoverImageIndex, tag, hint, visible, itemChecked) { }

        protected override GalleryItem CreateItem() {
            return new SvgCustomIconGalleryItem();
        }
    }
    /// <summary>
    /// Carries the category selected before and after a change.
    /// </summary>
    public class SelectedCategoryChangedEventArgs : EventArgs {
        public SelectedCategoryChangedEventArgs(string oldValue, string value) {
            this.OldValue = oldValue;
            this.Value = value;
        }
        public string OldValue { get; private set; }
        public string Value { get; private set; }
    }
}
