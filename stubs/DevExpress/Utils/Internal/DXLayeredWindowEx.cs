// Stand-in for DevExpress.Utils.Internal layered windows, written from this program's calls only; not the vendor's code.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils.Drawing;

namespace DevExpress.Utils.Internal {
    /// <summary>
    /// A borderless window laid over another window, painted by DrawCore. Its background colour is
    /// its transparency key, so only what DrawCore paints shows.
    /// </summary>
    public class DXLayeredWindowEx : IDisposable {
        static readonly Color TransparentKey = Color.FromArgb(255, 0, 255);
        OverlayForm form;
        Size size;

        public bool IsCreated { get { return form != null && !form.IsDisposed; } }
        public bool IsVisible { get { return IsCreated && form.Visible; } }
        public Size Size {
            get { return size; }
            set {
                size = value;
                if(IsCreated) form.Size = value;
            }
        }
        public Rectangle Bounds { get { return IsCreated ? form.Bounds : new Rectangle(Point.Empty, size); } }

        /// <summary>Creates the window as an owned window of the given form.</summary>
        public void Create(Form owner) {
            if(IsCreated)
                return;
            form = new OverlayForm(this) { Owner = owner, Size = size };
        }
        /// <summary>Shows the window at a screen location, without activating it.</summary>
        public void Show(Point location) {
            if(!IsCreated)
                return;
            form.Location = location;
            form.Size = size;
            if(!form.Visible)
                form.Show(form.Owner);
        }
        public void Hide() {
            if(IsCreated)
                form.Hide();
        }
        public void Invalidate() {
            if(IsCreated)
                form.Invalidate();
        }
        protected virtual void DrawCore(GraphicsCache cache) {
        }
        public virtual void Dispose() {
            if(form != null) {
                form.Dispose();
                form = null;
            }
        }

        sealed class OverlayForm : Form {
            readonly DXLayeredWindowEx owner;

            public OverlayForm(DXLayeredWindowEx owner) {
                this.owner = owner;
                FormBorderStyle = FormBorderStyle.None;
                ShowInTaskbar = false;
                StartPosition = FormStartPosition.Manual;
                BackColor = TransparentKey;
                TransparencyKey = TransparentKey;
                DoubleBuffered = true;
            }
            protected override bool ShowWithoutActivation { get { return true; } }
            protected override void OnPaint(PaintEventArgs e) {
                base.OnPaint(e);
                using(var cache = new GraphicsCache(e.Graphics))
                    owner.DrawCore(cache);
            }
        }
    }
}
