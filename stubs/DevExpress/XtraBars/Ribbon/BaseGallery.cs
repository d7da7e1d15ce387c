// Stand-in for the DevExpress ribbon galleries, written from this program's calls only; not the vendor's code.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraBars.Ribbon.Gallery;
using DevExpress.XtraBars.Ribbon.ViewInfo;

namespace DevExpress.XtraBars.Ribbon {
    public class GalleryAppearances {
        public GalleryAppearances() {
            GroupCaption = new AppearanceObject();
        }
        public AppearanceObject GroupCaption { get; private set; }
    }

    /// <summary>A link of a gallery shown in a ribbon bar item.</summary>
    public class RibbonGalleryBarItemLink {
    }

    public class GalleryItemEventArgs : EventArgs {
        public GalleryItemEventArgs(BaseGallery gallery, GalleryItem item) {
            Gallery = gallery;
            Item = item;
        }
        public BaseGallery Gallery { get; private set; }
        public GalleryItem Item { get; private set; }
    }

    public class GalleryItemClickEventArgs : GalleryItemEventArgs {
        public GalleryItemClickEventArgs(RibbonGalleryBarItemLink link, BaseGallery gallery, GalleryItem item) : base(gallery, item) {
        }
    }

    public delegate void GalleryItemEventHandler(object sender, GalleryItemEventArgs e);
    public delegate void GalleryItemClickEventHandler(object sender, GalleryItemClickEventArgs e);

    /// <summary>
    /// Groups of items laid out in rows. Clicking an item checks it as ItemCheckMode says,
    /// double-clicking raises ItemDoubleClick; check changes raise ItemCheckedChanged.
    /// </summary>
    public class BaseGallery : Component {
        BaseGalleryViewInfo viewInfo;
        int updateCount;

        public BaseGallery() {
            Groups = new GalleryItemGroupCollection(this);
            Appearance = new GalleryAppearances();
            ImageSize = new Size(32, 32);
            FixedImageSize = true;
            DrawImageBackground = true;
            ShowGroupCaption = true;
            ScaleImages = DefaultBoolean.Default;
        }

        public GalleryItemGroupCollection Groups { get; private set; }
        public GalleryAppearances Appearance { get; private set; }
        public Size ImageSize { get; set; }
        public bool FixedImageSize { get; set; }
        public bool UseMaxImageSize { get; set; }
        public bool DrawImageBackground { get; set; }
        public bool ShowGroupCaption { get; set; }
        public HorzAlignment ContentHorzAlignment { get; set; }
        public ImageLayoutMode ItemImageLayout { get; set; }
        public DefaultBoolean ScaleImages { get; set; }
        public ShowScrollBar ShowScrollBar { get; set; }
        public ItemCheckMode ItemCheckMode { get; set; }
        /// <summary>The control that shows the gallery.</summary>
        public virtual Control OwnerControl { get { return null; } }
        internal bool IsLockUpdate { get { return updateCount > 0; } }

        protected BaseGalleryViewInfo ViewInfo {
            get {
                if(viewInfo == null)
                    viewInfo = CreateViewInfo();
                return viewInfo;
            }
        }
        internal BaseGalleryViewInfo ViewInfoCore { get { return ViewInfo; } }

        public event GalleryItemEventHandler ItemCheckedChanged;
        public event GalleryItemClickEventHandler ItemDoubleClick;

        protected virtual BaseGalleryViewInfo CreateViewInfo() {
            return new BaseGalleryViewInfo(this);
        }
        public void BeginUpdate() {
            updateCount++;
        }
        public void EndUpdate() {
            if(updateCount > 0 && --updateCount == 0)
                RefreshGallery();
        }
        /// <summary>Ends an update without laying the gallery out again.</summary>
        public void CancelUpdate() {
            if(updateCount > 0)
                updateCount--;
        }
        /// <summary>Lays the items out again and repaints.</summary>
        public void RefreshGallery() {
            if(IsLockUpdate)
                return;
            ViewInfo.IsReady = false;
            OwnerControl?.Invalidate(true);
        }
        protected void Invalidate(GalleryItem item) {
            OwnerControl?.Invalidate(true);
        }
        internal void OnItemsChanged() {
            RefreshGallery();
        }
        internal void OnItemChanged(GalleryItem item, bool updateLayout) {
            if(updateLayout)
                RefreshGallery();
            else
                Invalidate(item);
        }
        internal void OnItemCheckedChanged(GalleryItem item) {
            OnCheckedChanged(item, false);
        }

        /// <summary>
        /// Sets the item's check and applies ItemCheckMode (a checked item unchecks the others
        /// quietly). A changed check goes through OnCheckedChanged; an unchanged one raises
        /// ItemCheckedChanged only when raiseEvent is set. forceSetItemCheck is passed on to
        /// OnCheckedChanged.
        /// </summary>
        public void SetItemCheck(GalleryItem item, bool value, bool raiseEvent, bool forceSetItemCheck) {
            if(item == null)
                return;
            bool changed = item.SetCheckedCore(value);
            if(value)
                UncheckOthers(item);
            if(changed)
                OnCheckedChanged(item, forceSetItemCheck);
            else if(raiseEvent)
                RaiseItemCheckedChangedEvent(item);
        }
        void UncheckOthers(GalleryItem item) {
            if(ItemCheckMode != ItemCheckMode.Single && ItemCheckMode != ItemCheckMode.SingleCheck)
                return;
            foreach(GalleryItemGroup group in Groups)
                foreach(GalleryItem other in group.Items.Where(x => x != item && x.Checked).ToList())
                    other.SetCheckedCore(false);
        }
        /// <summary>The item's check changed: applies the check mode and raises ItemCheckedChanged.</summary>
        protected virtual void OnCheckedChanged(GalleryItem item, bool forceSetItemCheck) {
            SetItemCheck(item, item.Checked, true, forceSetItemCheck);
            Invalidate(item);
        }
        protected void RaiseItemCheckedChangedEvent(GalleryItem item) {
            ItemCheckedChanged?.Invoke(this, new GalleryItemEventArgs(this, item));
        }
        /// <summary>
        /// A click on an item: Single checks it, SingleCheck toggles it; then OnItemClickCore runs.
        /// </summary>
        internal void OnItemClick(GalleryItem item) {
            if(ItemCheckMode == ItemCheckMode.Single)
                item.Checked = true;
            else if(ItemCheckMode == ItemCheckMode.SingleCheck)
                item.Checked = !item.Checked;
            OnItemClickCore(null, this, item);
        }
        /// <summary>Runs after an item is clicked and its check applied.</summary>
        protected virtual void OnItemClickCore(RibbonGalleryBarItemLink inRibbonGalleryLink, BaseGallery gallery, GalleryItem item) {
        }
        internal void OnItemDoubleClick(GalleryItem item) {
            ItemDoubleClick?.Invoke(this, new GalleryItemClickEventArgs(null, this, item));
        }
        protected override void Dispose(bool disposing) {
            if(disposing && viewInfo != null)
                viewInfo.ClearImages();
            base.Dispose(disposing);
        }
    }
}
