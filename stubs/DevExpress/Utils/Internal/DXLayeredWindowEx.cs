// Stand-in for DevExpress.Utils.Internal layered windows, written from this program's calls only; not the vendor's code.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using DevExpress.Utils.Drawing;

namespace DevExpress.Utils.Internal {
    /// <summary>
    /// A layer over a window, painted by DrawCore, that lets the mouse and drag and drop through.
    /// Without a compositing window manager an X11 window can be neither see-through nor passed
    /// through, so the layer is drawn onto the owner window's control under it instead of into a
    /// window of its own: the control is repainted first, then the layer's picture goes on top.
    /// </summary>
    public class DXLayeredWindowEx : IDisposable {
        Form owner;
        Control paintedControl;
        Point location;
        bool visible;

        public bool IsCreated { get { return owner != null && !owner.IsDisposed; } }
        public bool IsVisible { get { return IsCreated && visible; } }
        public Size Size { get; set; }
        public Rectangle Bounds { get { return new Rectangle(location, Size); } }

        /// <summary>Lays the layer over the given form.</summary>
        public void Create(Form owner) {
            this.owner = owner;
        }
        /// <summary>Shows the layer at a screen location.</summary>
        public void Show(Point location) {
            if(!IsCreated)
                return;
            this.location = location;
            visible = true;
        }
        public void Hide() {
            visible = false;
            Restore();
        }
        /// <summary>Draws the layer again over the control under it.</summary>
        public void Invalidate() {
            if(!IsVisible || Size.Width <= 0 || Size.Height <= 0)
                return;
            using(var picture = new Bitmap(Size.Width, Size.Height, PixelFormat.Format32bppArgb)) {
                using(var graphics = Graphics.FromImage(picture)) {
                    graphics.Clear(Color.Transparent);
                    using(var cache = new GraphicsCache(graphics))
                        DrawCore(cache);
                }
                Rectangle painted = GetPaintedBounds(picture);
                Control control = painted.IsEmpty ? null : FindControl(new Point(location.X + painted.X + painted.Width / 2, location.Y + painted.Y + painted.Height / 2));
                if(control != paintedControl)
                    Restore();
                paintedControl = control;
                if(control == null)
                    return;
                control.Refresh();
                Point origin = control.PointToScreen(Point.Empty);
                using(var graphics = control.CreateGraphics())
                    graphics.DrawImageUnscaled(picture, location.X - origin.X, location.Y - origin.Y);
            }
        }
        protected virtual void DrawCore(GraphicsCache cache) {
        }
        public virtual void Dispose() {
            Hide();
            owner = null;
        }

        void Restore() {
            if(paintedControl != null && !paintedControl.IsDisposed)
                paintedControl.Invalidate();
            paintedControl = null;
        }
        /// <summary>The deepest visible control of the owner under the screen point.</summary>
        Control FindControl(Point screenPoint) {
            Control found = null;
            for(Control control = owner; control != null; control = control.GetChildAtPoint(control.PointToClient(screenPoint), GetChildAtPointSkip.Invisible))
                found = control;
            return found;
        }
        static Rectangle GetPaintedBounds(Bitmap picture) {
            int left = picture.Width, top = picture.Height, right = -1, bottom = -1;
            var data = picture.LockBits(new Rectangle(Point.Empty, picture.Size), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            try {
                var row = new int[picture.Width];
                for(int y = 0; y < picture.Height; y++) {
                    System.Runtime.InteropServices.Marshal.Copy(data.Scan0 + y * data.Stride, row, 0, picture.Width);
                    for(int x = 0; x < picture.Width; x++) {
                        if((row[x] >> 24) == 0)
                            continue;
                        left = Math.Min(left, x);
                        right = Math.Max(right, x);
                        top = Math.Min(top, y);
                        bottom = y;
                    }
                }
            }
            finally {
                picture.UnlockBits(data);
            }
            return right < 0 ? Rectangle.Empty : Rectangle.FromLTRB(left, top, right + 1, bottom + 1);
        }
    }
}
