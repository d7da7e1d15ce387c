// Stand-in for the DevExpress magnifier dialog, written from this program's calls only; not the vendor's code.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DevExpress.Utils {
    public class MagnifierDialogResult {
        internal MagnifierDialogResult(float zoomFactor) {
            ZoomFactor = zoomFactor;
        }
        public float ZoomFactor { get; private set; }
    }

    /// <summary>
    /// A window that shows the screen around the pointer enlarged. The mouse wheel (or +/-)
    /// changes the zoom; a click, Enter or Esc closes it and reports the zoom in use.
    /// </summary>
    public static class MagnifierDialog {
        const float MinZoom = 1f, MaxZoom = 16f;

        public static MagnifierDialogResult ShowDialog(IWin32Window owner, float zoomFactor) {
            using(var form = new MagnifierForm(Math.Max(MinZoom, Math.Min(MaxZoom, zoomFactor)))) {
                form.ShowDialog(owner);
                return new MagnifierDialogResult(form.ZoomFactor);
            }
        }

        sealed class MagnifierForm : Form {
            readonly Timer timer = new Timer { Interval = 50 };
            Bitmap capture;

            public MagnifierForm(float zoomFactor) {
                ZoomFactor = zoomFactor;
                Text = "Magnifier";
                ClientSize = new Size(240, 240);
                FormBorderStyle = FormBorderStyle.FixedToolWindow;
                StartPosition = FormStartPosition.CenterParent;
                KeyPreview = true;
                DoubleBuffered = true;
                timer.Tick += (s, e) => CaptureScreen();
                timer.Start();
            }

            public float ZoomFactor { get; private set; }

            void CaptureScreen() {
                Size source = new Size(Math.Max(1, (int)(ClientSize.Width / ZoomFactor)), Math.Max(1, (int)(ClientSize.Height / ZoomFactor)));
                Point cursor = Cursor.Position;
                Bitmap bitmap = new Bitmap(source.Width, source.Height);
                try {
                    using(Graphics g = Graphics.FromImage(bitmap))
                        g.CopyFromScreen(new Point(cursor.X - source.Width / 2, cursor.Y - source.Height / 2), Point.Empty, source);
                }
                catch(Exception) {
                    // No screen to read (for example no display): the view stays empty.
                    bitmap.Dispose();
                    return;
                }
                capture?.Dispose();
                capture = bitmap;
                Invalidate();
            }
            void Zoom(float delta) {
                ZoomFactor = Math.Max(MinZoom, Math.Min(MaxZoom, ZoomFactor + delta));
                CaptureScreen();
            }
            protected override void OnPaint(PaintEventArgs e) {
                base.OnPaint(e);
                if(capture == null) return;
                e.Graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
                e.Graphics.PixelOffsetMode = PixelOffsetMode.Half;
                e.Graphics.DrawImage(capture, ClientRectangle);
                e.Graphics.DrawString("x" + ZoomFactor.ToString("0.#"), Font, Brushes.White, 4, 4);
            }
            protected override void OnMouseWheel(MouseEventArgs e) {
                base.OnMouseWheel(e);
                Zoom(e.Delta > 0 ? 1f : -1f);
            }
            protected override void OnMouseClick(MouseEventArgs e) {
                base.OnMouseClick(e);
                Close();
            }
            protected override void OnKeyDown(KeyEventArgs e) {
                base.OnKeyDown(e);
                if(e.KeyCode == Keys.Add || e.KeyCode == Keys.Oemplus) Zoom(1f);
                else if(e.KeyCode == Keys.Subtract || e.KeyCode == Keys.OemMinus) Zoom(-1f);
                else if(e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape) Close();
            }
            protected override void Dispose(bool disposing) {
                if(disposing) {
                    timer.Dispose();
                    capture?.Dispose();
                }
                base.Dispose(disposing);
            }
        }
    }
}
