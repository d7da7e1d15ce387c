// Stand-in for DevExpress.Utils.Menu, written from this program's calls only; not the vendor's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace DevExpress.Utils.Menu {
    public class DXMenuItemImageOptions : ImageOptions {
    }

    /// <summary>A menu command: caption, image, tag, Click.</summary>
    public class DXMenuItem : IDisposable {
        public DXMenuItem() {
            Visible = true;
            ImageOptions = new DXMenuItemImageOptions();
        }
        public DXMenuItem(string caption) : this() {
            Caption = caption;
        }

        public string Caption { get; set; }
        public bool BeginGroup { get; set; }
        public bool Visible { get; set; }
        public object Tag { get; set; }
        public DXMenuItemImageOptions ImageOptions { get; private set; }

        public event EventHandler Click;

        /// <summary>Runs when the item is chosen in a shown menu.</summary>
        internal virtual void PerformClick() {
            Click?.Invoke(this, EventArgs.Empty);
        }
        public virtual void Dispose() {
            Click = null;
        }
    }

    /// <summary>A menu item with a check mark that choosing it toggles.</summary>
    public class DXMenuCheckItem : DXMenuItem {
        bool checkedCore;

        public DXMenuCheckItem() { }
        public DXMenuCheckItem(string caption) : base(caption) { }
        public DXMenuCheckItem(string caption, bool check) : base(caption) {
            checkedCore = check;
        }
        public DXMenuCheckItem(string caption, bool check, Image image, EventHandler checkedChanged) : this(caption, check) {
            ImageOptions.Image = image;
            if(checkedChanged != null)
                CheckedChanged += checkedChanged;
        }

        public bool Checked {
            get { return checkedCore; }
            set {
                if(checkedCore == value)
                    return;
                checkedCore = value;
                CheckedChanged?.Invoke(this, EventArgs.Empty);
            }
        }
        public event EventHandler CheckedChanged;

        internal override void PerformClick() {
            Checked = !Checked;
            base.PerformClick();
        }
    }

    public class DXMenuItemCollection : IEnumerable<DXMenuItem> {
        readonly List<DXMenuItem> items = new List<DXMenuItem>();

        public void Add(DXMenuItem item) {
            items.Add(item);
        }
        public void Remove(DXMenuItem item) {
            items.Remove(item);
        }
        public void Clear() {
            items.Clear();
        }
        public IEnumerator<DXMenuItem> GetEnumerator() {
            return items.GetEnumerator();
        }
        IEnumerator IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }
    }

    public class DXMenuItemEventArgs : EventArgs {
        public DXMenuItemEventArgs(DXMenuItem item) {
            Item = item;
        }
        public DXMenuItem Item { get; private set; }
    }

    public delegate void DXMenuItemEventHandler(object sender, DXMenuItemEventArgs e);

    /// <summary>
    /// A context menu; MenuManagerHelper.ShowMenu shows it. BeforePopup comes before it opens,
    /// ItemClick after an item is chosen, CloseUp once it has closed.
    /// </summary>
    public class DXPopupMenu : DXMenuItem {
        public DXPopupMenu() {
            Items = new DXMenuItemCollection();
        }

        public DXMenuItemCollection Items { get; private set; }

        public event EventHandler BeforePopup;
        public event DXMenuItemEventHandler ItemClick;
        public event EventHandler CloseUp;

        protected virtual void OnBeforePopup() {
            BeforePopup?.Invoke(this, EventArgs.Empty);
        }
        internal void RaiseBeforePopup() {
            OnBeforePopup();
        }
        internal void RaiseItemClick(DXMenuItem item) {
            ItemClick?.Invoke(this, new DXMenuItemEventArgs(item));
        }
        internal void RaiseCloseUp() {
            CloseUp?.Invoke(this, EventArgs.Empty);
        }
        public override void Dispose() {
            foreach(DXMenuItem item in Items)
                item.Dispose();
            Items.Clear();
            BeforePopup = null;
            ItemClick = null;
            CloseUp = null;
            base.Dispose();
        }
    }
}
