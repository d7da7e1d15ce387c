// Stand-in for DevExpress.XtraLayout.ViewInfo, written from this program's calls only; not the vendor's code.
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraEditors;

namespace DevExpress.XtraLayout.ViewInfo {
    /// <summary>What a layout item draws, computed from the item.</summary>
    public class BaseLayoutItemViewInfo {
        LabelControlAppearanceObject labelAppearance;

        public BaseLayoutItemViewInfo(BaseLayoutItem owner) {
            Owner = owner;
        }
        public BaseLayoutItem Owner { get; private set; }

        /// <summary>The appearance of the item's text and image.</summary>
        internal LabelControlAppearanceObject LabelAppearance {
            get {
                if(labelAppearance == null)
                    labelAppearance = CreateLabelAppearance();
                return labelAppearance;
            }
        }
        protected virtual LabelControlAppearanceObject CreateLabelAppearance() {
            return new LayoutControlItemViewInfo.LayoutControlItemLabelAppearanceObject(Owner);
        }
    }

    public class LayoutControlItemViewInfo : BaseLayoutItemViewInfo {
        public LayoutControlItemViewInfo(LayoutControlItem owner) : base(owner) {
        }

        /// <summary>The label appearance of an item: its image comes from the item's ImageOptions.</summary>
        public class LayoutControlItemLabelAppearanceObject : LabelControlAppearanceObject {
            readonly BaseLayoutItem owner;

            public LayoutControlItemLabelAppearanceObject(BaseLayoutItem owner) {
                this.owner = owner;
            }
            protected override ImageOptions GetImageOptions() {
                return owner != null ? owner.ImageOptions : null;
            }
        }
    }

    public class EmptySpaceItemViewInfo : BaseLayoutItemViewInfo {
        public EmptySpaceItemViewInfo(EmptySpaceItem owner) : base(owner) {
        }
    }
}
