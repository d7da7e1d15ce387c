// Stand-in for DevExpress.XtraLayout items, written from this program's calls only; not the vendor's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraLayout.ViewInfo;
using Padding = DevExpress.XtraLayout.Utils.Padding;

namespace DevExpress.XtraLayout {
    public enum SizeConstraintsType {
        Custom = 2
    }

    /// <summary>
    /// A rectangle of a layout: Location and Size are relative to the content area of the group
    /// that holds it; Padding is the space round its content.
    /// </summary>
    public class BaseLayoutItem : Component, ISupportInitialize {
        BaseLayoutItemViewInfo viewInfo;
        LayoutVisibility visibility;

        public BaseLayoutItem() {
            TextVisible = true;
            ImageOptions = new ImageOptions();
        }

        public string Name { get; set; }
        public string Text { get; set; }
        public string CustomizationFormText { get; set; }
        public object Tag { get; set; }
        public Point Location { get; set; }
        public Size Size { get; set; }
        public Size MinSize { get; set; }
        public Size MaxSize { get; set; }
        public Size TextSize { get; set; }
        public bool TextVisible { get; set; }
        public bool AllowHotTrack { get; set; }
        public Padding Padding { get; set; }
        public SizeConstraintsType SizeConstraintsType { get; set; }
        /// <summary>The image shown with the item's text.</summary>
        public ImageOptions ImageOptions { get; private set; }
        public LayoutVisibility Visibility {
            get { return visibility; }
            set {
                visibility = value;
                Owner?.PerformLayout();
            }
        }
        internal LayoutControlGroup Parent { get; set; }
        internal LayoutControl Owner { get { return Parent != null ? Parent.Owner : OwnerCore; } }
        internal LayoutControl OwnerCore { get; set; }
        internal Rectangle Bounds { get { return new Rectangle(Location, Size); } }
        internal BaseLayoutItemViewInfo ViewInfo {
            get {
                if(viewInfo == null)
                    viewInfo = CreateViewInfo();
                return viewInfo;
            }
        }

        protected virtual BaseLayoutItemViewInfo CreateViewInfo() {
            return new BaseLayoutItemViewInfo(this);
        }
        /// <summary>
        /// Moves the item next to target, into target's group: Left puts it where target was and
        /// shifts target (and what lies right of it on its row) right; Bottom puts it under target
        /// with target's width. In a table group the item only joins the group: its
        /// OptionsTableLayoutItem places it there.
        /// </summary>
        public void Move(BaseLayoutItem target, InsertType insertType, MoveType moveType = MoveType.Outside) {
            if(target == null || target == this || target.Parent == null)
                return;
            CloseGap();
            Parent?.RemoveItem(this);
            LayoutControlGroup group = target.Parent;
            if(group.LayoutMode != LayoutMode.Table && insertType == InsertType.Left) {
                Point location = target.Location;
                foreach(BaseLayoutItem item in group.Items.Where(i => i.Location.Y == location.Y && i.Location.X >= location.X))
                    item.Location = new Point(item.Location.X + Size.Width, item.Location.Y);
                Location = location;
            }
            else if(group.LayoutMode != LayoutMode.Table) {
                foreach(BaseLayoutItem item in group.Items.Where(i => i.Location.Y >= target.Bounds.Bottom))
                    item.Location = new Point(item.Location.X, item.Location.Y + Size.Height);
                Location = new Point(target.Location.X, target.Bounds.Bottom);
                Size = new Size(target.Size.Width, Size.Height);
            }
            group.AddItem(this);
            Owner?.PerformLayout();
        }
        // Items after this one on its row move left, and items below it move up, into its space.
        void CloseGap() {
            if(Parent == null)
                return;
            Rectangle bounds = Bounds;
            foreach(BaseLayoutItem item in Parent.Items.Where(i => i != this).ToList()) {
                if(item.Location.Y == bounds.Y && item.Location.X > bounds.X)
                    item.Location = new Point(item.Location.X - bounds.Width, item.Location.Y);
                else if(item.Location.Y >= bounds.Bottom && item.Location.X < bounds.Right && item.Bounds.Right > bounds.X)
                    item.Location = new Point(item.Location.X, item.Location.Y - bounds.Height);
            }
        }
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() {
            Owner?.PerformLayout();
        }
    }

    public class OptionsTableLayoutItem {
        public int RowIndex { get; set; }
        public int RowSpan { get; set; }
        public int ColumnIndex { get; set; }
        public int ColumnSpan { get; set; }
    }

    /// <summary>An item that holds a control; the control fills the item less its padding.</summary>
    public class LayoutControlItem : BaseLayoutItem {
        Control control;
        bool contentVisible = true;

        public LayoutControlItem() {
            Padding = new Padding(2, 2, 2, 2);
            OptionsTableLayoutItem = new OptionsTableLayoutItem();
        }

        public Control Control {
            get { return control; }
            set {
                control = value;
                NaturalControlSize = value != null ? value.Size : Size.Empty;
                Owner?.PerformLayout();
            }
        }
        /// <summary>The control's size when the item got it: what the control needs unless its content says more.</summary>
        internal Size NaturalControlSize { get; private set; }
        public bool ContentVisible {
            get { return contentVisible; }
            set {
                contentVisible = value;
                Owner?.PerformLayout();
            }
        }
        public int BestFitWeight { get; set; }
        public OptionsTableLayoutItem OptionsTableLayoutItem { get; private set; }

        protected override BaseLayoutItemViewInfo CreateViewInfo() {
            return new LayoutControlItemViewInfo(this);
        }
    }

    /// <summary>Blank space in a layout.</summary>
    public class EmptySpaceItem : BaseLayoutItem {
        protected override BaseLayoutItemViewInfo CreateViewInfo() {
            return new EmptySpaceItemViewInfo(this);
        }
    }

    /// <summary>A text (with its image) in a layout.</summary>
    public class SimpleLabelItem : EmptySpaceItem {
    }

    public class ColumnDefinition {
        public SizeType SizeType { get; set; }
        public double Width { get; set; }
    }

    public class RowDefinition {
        public SizeType SizeType { get; set; }
        public double Height { get; set; }
    }

    public class DefinitionCollection<T> : IEnumerable<T> {
        readonly List<T> items = new List<T>();

        public void AddRange(T[] definitions) {
            items.AddRange(definitions);
        }
        public IEnumerator<T> GetEnumerator() {
            return items.GetEnumerator();
        }
        IEnumerator IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }
    }

    public class OptionsTableLayoutGroup {
        public OptionsTableLayoutGroup() {
            ColumnDefinitions = new DefinitionCollection<ColumnDefinition>();
            RowDefinitions = new DefinitionCollection<RowDefinition>();
        }
        public DefinitionCollection<ColumnDefinition> ColumnDefinitions { get; private set; }
        public DefinitionCollection<RowDefinition> RowDefinitions { get; private set; }
    }

    public class LayoutItemCollection : IEnumerable<BaseLayoutItem> {
        readonly LayoutControlGroup owner;
        readonly List<BaseLayoutItem> items = new List<BaseLayoutItem>();

        internal LayoutItemCollection(LayoutControlGroup owner) {
            this.owner = owner;
        }
        public void AddRange(BaseLayoutItem[] newItems) {
            foreach(BaseLayoutItem item in newItems)
                owner.AddItem(item);
        }
        internal void AddCore(BaseLayoutItem item) {
            if(!items.Contains(item))
                items.Add(item);
        }
        internal void RemoveCore(BaseLayoutItem item) {
            items.Remove(item);
        }
        public IEnumerator<BaseLayoutItem> GetEnumerator() {
            return items.GetEnumerator();
        }
        IEnumerator IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// A group of items. Its padding counts when its borders show, or when
    /// EnableIndentsWithoutBorders is True.
    /// </summary>
    public class LayoutControlGroup : BaseLayoutItem {
        public LayoutControlGroup() {
            Items = new LayoutItemCollection(this);
            AppearanceItemCaption = new AppearanceObject();
            OptionsTableLayoutGroup = new OptionsTableLayoutGroup();
            EnableIndentsWithoutBorders = DefaultBoolean.Default;
            GroupBordersVisible = true;
        }

        public LayoutItemCollection Items { get; private set; }
        public AppearanceObject AppearanceItemCaption { get; private set; }
        public DefaultBoolean EnableIndentsWithoutBorders { get; set; }
        public bool GroupBordersVisible { get; set; }
        public LayoutMode LayoutMode { get; set; }
        public OptionsTableLayoutGroup OptionsTableLayoutGroup { get; private set; }
        internal Padding ContentPadding {
            get { return GroupBordersVisible || EnableIndentsWithoutBorders == DefaultBoolean.True ? Padding : new Padding(); }
        }

        internal void AddItem(BaseLayoutItem item) {
            if(item.Parent != null && item.Parent != this)
                item.Parent.RemoveItem(item);
            item.Parent = this;
            Items.AddCore(item);
        }
        internal void RemoveItem(BaseLayoutItem item) {
            Items.RemoveCore(item);
            if(item.Parent == this)
                item.Parent = null;
        }
        internal IEnumerable<BaseLayoutItem> AllItems() {
            foreach(BaseLayoutItem item in Items) {
                yield return item;
                LayoutControlGroup group = item as LayoutControlGroup;
                if(group != null)
                    foreach(BaseLayoutItem child in group.AllItems())
                        yield return child;
            }
        }
    }
}
