/*
 * Shows a layered overlay window over the form of the current drop target and repaints it from a
 * graphics buffer. The view's drag mode flags are matched against the client's flags to decide
 * whether a drop is allowed. Invalidate creates and shows the window on demand before repainting,
 * and Reset hides it and forgets the client. The window raises Paint from its own draw pass, which
 * the view handles by calling Draw.
 */
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Drawing.Helpers;
using DevExpress.Utils.Internal;
using DevExpress.Utils.Svg;
using System.Drawing;
using System.Windows.Forms;

namespace SvgIconBuilder.Utils {
    public class DragDropAdornerView {
        /// <summary>
        /// Created once in the constructor and reused for every drag; Dispose unsubscribes the
        /// paint handler before disposing it.
        /// </summary>
        DragDropAdornerWindow adornerWindow;
        GraphicsBuffer graphicsBufferCore;
        public DragDropAdornerView() {
            adornerWindow = new DragDropAdornerWindow();
            adornerWindow.Paint += OnAdornerWindowPaint;
            DragMode = DragMode.None;
        }
        public void Dispose() {
            GraphicsBuffer.Dispose();
            if(adornerWindow != null) {
                adornerWindow.Paint -= OnAdornerWindowPaint;
                adornerWindow.Dispose();
            }
        }
        public DragDropAdornerWindow Window {
            get { return adornerWindow; }
        }
        public Rectangle Bounds {
            get { return adornerWindow.Bounds; }
        }
        public DragMode DragMode { get; set; }
        public GraphicsBuffer GraphicsBuffer {
            get {
                if(graphicsBufferCore == null) graphicsBufferCore = new GraphicsBuffer(Size.Empty);
                return graphicsBufferCore;
            }
        }
        /// <summary>
        /// True when the view's mode and the client's mode share any flag, e.g. view InnerDragging
        /// against client InnerDragging|FileDrop. ClientInfo must be set here and in the three
        /// properties below.
        /// </summary>
        public bool AllowDragDrop { get { return (DragMode & ClientInfo.DragMode) != 0; } }
        public bool ClientAllowInnerDrag { get { return (ClientInfo.DragMode & DragMode.InnerDragging) != 0; } }
        public bool ClientAllowOuterDrag { get { return (ClientInfo.DragMode & DragMode.OuterDragging) != 0; } }
        public bool ClientAllowFileDrop { get { return (ClientInfo.DragMode & DragMode.FileDrop) != 0; } }
        public DragDropClientInfo SourceClientInfo { get; set; }
        public DragDropClientInfo ClientInfo { get; set; }
        public Control SourceClient { get { return SourceClientInfo != null ? SourceClientInfo.Client : null; } }
        public Control Client { get { return ClientInfo != null ? ClientInfo.Client : null; } }
        
        public Point DragPosition { get; set; }

        private void OnAdornerWindowPaint(object sender, PaintEventArgs e) {
            Draw(e.Graphics);
        }

        /// <summary>
        /// Maps a view point to screen coordinates by adding the root's location, then lets the
        /// client control map that into its own coordinates.
        /// </summary>
        public Point PointToClient(Point pt) {
            pt = PointToScreen(pt);
            return Client.PointToClient(pt);
        }
        /// <summary>
        /// Inverse of PointToScreen: with the root at (100, 50), view point (10, 10) maps to screen
        /// (110, 60) and back.
        /// </summary>
        public Point PointToView(Point pt) {
            return new Point(pt.X - ClientInfo.Root.Location.X, pt.Y - ClientInfo.Root.Location.Y);
        }
        public Point PointToScreen(Point pt) {
            return new Point(pt.X + ClientInfo.Root.Location.X, pt.Y + ClientInfo.Root.Location.Y);
        }
        
        public bool Update(Point location, IDataObject data) {
            DragPosition = location;
            return true;
        }

        /// <summary>
        /// Creates the window for the client's form on first use and sizes and places it over the
        /// form only while it is hidden, so a shown window keeps its size.
        /// </summary>
        public void Invalidate() {
            if(Client == null) return;
            var form = Client.FindForm();
            if(!adornerWindow.IsCreated) adornerWindow.Create(form);
            if(!adornerWindow.IsVisible) {
                adornerWindow.Size = form.Size;
                adornerWindow.Show(form.Location);
            }
            adornerWindow.Invalidate();
        }
        public void Reset() {
            adornerWindow.Invalidate();
            adornerWindow.Hide();
            ClientInfo = null;
        }
        public void Hide() {
            adornerWindow.Hide();
        }
        public void Draw(Graphics g) {
            GraphicsBuffer.Flush(g, gfx => { });
        }
}

/// <summary>
/// Relays its draw pass as a Paint event whose rectangle covers the whole window.
/// </summary>
public class DragDropAdornerWindow : DXLayeredWindowEx {
  public event PaintEventHandler Paint; protected override void DrawCore(GraphicsCache cache) {
    if(Paint != null) Paint(this, new PaintEventArgs(cache.Graphics, new Rectangle(0, 0, Size.Width, Size.Height)));
  }
}
}
