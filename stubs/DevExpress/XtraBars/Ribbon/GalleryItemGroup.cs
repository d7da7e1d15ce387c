// Stand-in for the DevExpress ribbon gallery groups, written from this program's calls only; not the vendor's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data.Filtering;
using DevExpress.XtraBars.Ribbon.Gallery;

// The tests look at which items a gallery shows.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("SvgIconBuilder.Tests")]

namespace DevExpress.XtraBars.Ribbon {
    /// <summary>
    /// Only two alignments exist in this stub; the DevExpress enumeration also has Center and Far.
    /// </summary>
    public enum GalleryItemGroupCaptionAlignment {
        Near,
        Stretch = 3
    }

    /// <summary>
    /// The items of a group. FilterCriteria decides which of the Visible items show (the search
    /// adapter evaluates it and lists the item properties a text search looks in).
    /// </summary>
    public class GalleryItemCollection : IEnumerable<GalleryItem> {
        readonly List<GalleryItem> items = new List<GalleryItem>();
        SearchDataAdapter searchDataAdapter;
        CriteriaOperator filterCriteria;

        public GalleryItemCollection() {
        }
        public GalleryItemCollection(GalleryItemGroup group) {
            Group = group;
        }

        internal GalleryItemGroup Group { get; private set; }
        /// <summary>The filter of the items; setting it lays the gallery out again.</summary>
        public CriteriaOperator FilterCriteria {
            get { return filterCriteria; }
            set {
                filterCriteria = value;
                SearchDataAdapter.RefreshData();
                Group?.Gallery?.OnItemsChanged();
            }
        }
        internal SearchDataAdapter SearchDataAdapter {
            get {
                if(searchDataAdapter == null) {
                    searchDataAdapter = CreateSearchDataAdapter();
                    searchDataAdapter.SetDataSource(this);
                }
                return searchDataAdapter;
            }
        }
        /// <summary>The items the gallery shows: Visible ones that pass FilterCriteria, in order.</summary>
        internal IEnumerable<GalleryItem> GetVisibleItems() {
            return items.Where(x => x.Visible && SearchDataAdapter.IsFit(x));
        }
        /// <summary>An item's data changed: the filter is evaluated again.</summary>
        internal void OnItemChanged() {
            SearchDataAdapter.RefreshData();
        }

        protected virtual SearchDataAdapter CreateSearchDataAdapter() {
            return new SearchDataAdapter<GalleryItem>();
        }
        public void Add(GalleryItem item) {
            if(item == null || items.Contains(item))
                return;
            if(item.Group != null && item.Group != Group)
                item.Group.Items.Remove(item);
            items.Add(item);
            item.Group = Group;
            OnChanged();
        }
        public void AddRange(GalleryItem[] newItems) {
            foreach(GalleryItem item in newItems) {
                if(item == null || items.Contains(item))
                    continue;
                items.Add(item);
                item.Group = Group;
            }
            OnChanged();
        }
        public void Remove(GalleryItem item) {
            if(!items.Remove(item))
                return;
            item.Group = null;
            OnChanged();
        }
        public bool Contains(GalleryItem item) {
            return items.Contains(item);
        }
        public void Clear() {
            foreach(GalleryItem item in items)
                item.Group = null;
            items.Clear();
            OnChanged();
        }
        void OnChanged() {
            SearchDataAdapter.RefreshData();
            Group?.Gallery?.OnItemsChanged();
        }
        public IEnumerator<GalleryItem> GetEnumerator() {
            return items.GetEnumerator();
        }
        IEnumerator IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// A group of gallery items with an optional caption control shown above them; copying a group
    /// copies its items.
    /// </summary>
    public class GalleryItemGroup {
        /// <summary>
        /// This stub's group has no Caption text or Visible property, unlike DevExpress groups,
        /// which have both.
        /// </summary>
        GalleryItemCollection items;
        Control captionControl;

        public GalleryItemGroup() {
            CaptionControlSize = new Size(100, 16);
        }
        public GalleryItemGroup(GalleryItemGroup sourceGroup) : this() {
            if(sourceGroup == null)
                return;
            CaptionAlignment = sourceGroup.CaptionAlignment;
            CaptionControlSize = sourceGroup.CaptionControlSize;
            foreach(GalleryItem item in sourceGroup.Items)
                Items.Add(item.Clone());
        }

        public GalleryItemCollection Items {
            get {
                if(items == null)
                    items = CreateItemCollection();
                return items;
            }
        }
        public BaseGallery Gallery { get; internal set; }
        public GalleryItemGroupCaptionAlignment CaptionAlignment { get; set; }
        public Size CaptionControlSize { get; set; }
        public Control CaptionControl {
            get { return captionControl; }
            set {
                if(captionControl == value)
                    return;
                captionControl = value;
                Gallery?.OnItemsChanged();
            }
        }

        protected virtual GalleryItemCollection CreateItemCollection() {
            return new GalleryItemCollection(this);
        }
        public List<GalleryItem> GetCheckedItems() {
            return Items.Where(x => x.Checked).ToList();
        }
    }

    /// <summary>
    /// In this stub, groups can only be added and enumerated; the DevExpress group collection can
    /// also remove, clear and index groups.
    /// </summary>
    public class GalleryItemGroupCollection : IEnumerable<GalleryItemGroup> {
        readonly BaseGallery gallery;
        readonly List<GalleryItemGroup> groups = new List<GalleryItemGroup>();

        internal GalleryItemGroupCollection(BaseGallery gallery) {
            this.gallery = gallery;
        }
        public void Add(GalleryItemGroup group) {
            if(group == null || groups.Contains(group))
                return;
            groups.Add(group);
            group.Gallery = gallery;
            gallery.OnItemsChanged();
        }
        public void AddRange(GalleryItemGroup[] newGroups) {
            foreach(GalleryItemGroup group in newGroups)
                Add(group);
        }
        public IEnumerator<GalleryItemGroup> GetEnumerator() {
            return groups.GetEnumerator();
        }
        IEnumerator IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }
    }
}
