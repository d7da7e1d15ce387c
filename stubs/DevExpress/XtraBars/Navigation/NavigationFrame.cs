// Stand-in for DevExpress.XtraBars.Navigation, written from this program's calls only; not the vendor's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Data.Utils;
using DevExpress.Utils.Animation;

namespace DevExpress.XtraBars.Navigation {
    public class NavigationPageBase : Panel {
    }

    public class NavigationPage : NavigationPageBase {
    }

    public class NavigationPageCollection : IEnumerable<NavigationPageBase> {
        readonly NavigationFrame owner;
        readonly List<NavigationPageBase> pages = new List<NavigationPageBase>();

        internal NavigationPageCollection(NavigationFrame owner) {
            this.owner = owner;
        }
        internal int Count { get { return pages.Count; } }
        internal NavigationPageBase this[int index] { get { return pages[index]; } }
        internal int IndexOf(NavigationPageBase page) {
            return pages.IndexOf(page);
        }
        public void AddRange(NavigationPageBase[] items) {
            foreach(NavigationPageBase page in items) {
                if(pages.Contains(page))
                    continue;
                pages.Add(page);
                owner.OnPageAdded(page);
            }
        }
        public IEnumerator<NavigationPageBase> GetEnumerator() {
            return pages.GetEnumerator();
        }
        IEnumerator IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }
    }

    public class SelectedPageChangingEventArgs : EventArgs {
        internal SelectedPageChangingEventArgs(NavigationPageBase oldPage, NavigationPageBase page) {
            OldPage = oldPage;
            Page = page;
        }
        internal NavigationPageBase OldPage { get; private set; }
        public NavigationPageBase Page { get; private set; }
    }

    public class SelectedPageChangedEventArgs : EventArgs {
        internal SelectedPageChangedEventArgs(NavigationPageBase oldPage, NavigationPageBase page) {
            OldPage = oldPage;
            Page = page;
        }
        internal NavigationPageBase OldPage { get; private set; }
        internal NavigationPageBase Page { get; private set; }
    }

    public class TransitionCreatedEventArgs : EventArgs {
        internal TransitionCreatedEventArgs(ITransition transition) {
            Transition = transition;
        }
        public ITransition Transition { get; private set; }
    }

    public delegate void SelectedPageChangingEventHandler(object sender, SelectedPageChangingEventArgs e);
    public delegate void SelectedPageChangedEventHandler(object sender, SelectedPageChangedEventArgs e);
    public delegate void TransitionCreatedEventHandler(object sender, TransitionCreatedEventArgs e);

    /// <summary>
    /// Shows one of its pages at a time, filling the frame. Selecting a page raises
    /// SelectedPageChanging before the switch and SelectedPageChanged after it.
    /// </summary>
    public class NavigationFrame : Panel, ISupportInitialize {
        NavigationPageBase selectedPage;

        public NavigationFrame() {
            Pages = new NavigationPageCollection(this);
            TransitionAnimationProperties = new TransitionAnimationProperties();
        }

        public NavigationPageCollection Pages { get; private set; }
        public TransitionAnimationProperties TransitionAnimationProperties { get; private set; }
        /// <summary>
        /// TransitionType and TransitionAnimationProperties are only stored in this stub, and a new
        /// SelectedPage shows at once, unlike DevExpress, which animates the page switch with the
        /// chosen transition.
        /// </summary>
        public Transitions TransitionType { get; set; }
        public int SelectedPageIndex { get { return selectedPage == null ? -1 : Pages.IndexOf(selectedPage); } }
        public NavigationPageBase SelectedPage {
            get { return selectedPage; }
            set {
                if(selectedPage == value)
                    return;
                NavigationPageBase oldPage = selectedPage;
                SelectedPageChanging?.Invoke(this, new SelectedPageChangingEventArgs(oldPage, value));
                selectedPage = value;
                UpdatePagesVisibility();
                SelectedPageChanged?.Invoke(this, new SelectedPageChangedEventArgs(oldPage, value));
            }
        }

        public event SelectedPageChangingEventHandler SelectedPageChanging;
        public event SelectedPageChangedEventHandler SelectedPageChanged;
        /// <summary>
        /// This event is never raised in this stub, unlike DevExpress, which raises it when a page
        /// transition is created.
        /// </summary>
        public event TransitionCreatedEventHandler TransitionCreated;

        internal void OnPageAdded(NavigationPageBase page) {
            if(page.Parent != this)
                Controls.Add(page);
            UpdatePagesVisibility();
        }
        protected override void OnControlAdded(ControlEventArgs e) {
            base.OnControlAdded(e);
            NavigationPageBase page = e.Control as NavigationPageBase;
            if(page == null)
                return;
            page.Dock = DockStyle.Fill;
            page.Visible = page == selectedPage;
        }
        void UpdatePagesVisibility() {
            foreach(Control control in Controls) {
                NavigationPageBase page = control as NavigationPageBase;
                if(page != null)
                    page.Visible = page == selectedPage;
            }
        }
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() {
            UpdatePagesVisibility();
        }
    }
}
