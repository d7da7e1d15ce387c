// Stand-in for DevExpress.XtraDiagram.Adorners, written from this program's calls only; not the vendor's code.
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using DevExpress.Diagram.Core;
using DevExpress.Utils.Drawing;
using DevExpress.XtraDiagram.Base;
using DevExpress.XtraDiagram.ViewInfo;

namespace DevExpress.XtraDiagram.Adorners {
    /// <summary>Makes the adorners a diagram paints over its items; a diagram asks it for the selection adorner on every paint.</summary>
    public class DiagramAdornerFactory : IAdornerFactory {
        public DiagramAdornerFactory(DiagramControl diagram) {
            Diagram = diagram;
        }

        internal DiagramControl Diagram { get; }

        /// <summary>The adorner that marks the selected items.</summary>
        public virtual DiagramSelectionAdorner CreateSelectionAdorner(DefaultSelectionLayerHandler layerHandler, double? margins, SizeF gripSize, bool isMultiSelection, RotationGripViewInfo rotationGrip, IAdornerController controller) {
            return new DiagramSelectionAdorner(layerHandler, margins, gripSize, isMultiSelection, rotationGrip, controller);
        }
    }

    /// <summary>The frame and grips drawn around the selection.</summary>
    public class DiagramSelectionAdorner {
        public DiagramSelectionAdorner(DefaultSelectionLayerHandler layerHandler, double? margins, SizeF gripSize, bool isMultiSelection, RotationGripViewInfo rotationGrip, IAdornerController controller) {
            LayerHandler = layerHandler;
            Margins = margins;
            GripSize = gripSize;
            IsMultiSelection = isMultiSelection;
            RotationGrip = rotationGrip;
            Controller = controller;
        }

        internal DefaultSelectionLayerHandler LayerHandler { get; }
        internal double? Margins { get; }
        internal SizeF GripSize { get; }
        internal bool IsMultiSelection { get; }
        internal RotationGripViewInfo RotationGrip { get; }
        internal IAdornerController Controller { get; }

        /// <summary>Paints a dashed frame around each selected item (the diagram root excluded), with a grip at each corner of a single selection.</summary>
        public virtual void Draw(GraphicsCache cache, DiagramControlViewInfo viewInfo) {
            var graphics = cache.Graphics;
            float margin = (float)(Margins ?? 0d);
            foreach(var item in viewInfo.OwnerControl.SelectedItems.Where(x => !(x is DiagramRoot)).ToList()) {
                var state = graphics.Save();
                viewInfo.ApplyItemTransform(graphics, item);
                var rect = new RectangleF(-margin, -margin, item.Width + 2 * margin, item.Height + 2 * margin);
                using(var pen = new Pen(Color.FromArgb(80, 80, 80), 0) { DashStyle = DashStyle.Dash })
                    graphics.DrawRectangle(pen, rect.X, rect.Y, rect.Width, rect.Height);
                if(!IsMultiSelection) {
                    float zoom = viewInfo.OwnerControl.OptionsView.ZoomFactor;
                    var grip = new SizeF(GripSize.Width / zoom, GripSize.Height / zoom);
                    foreach(var corner in new[] { rect.Location, new PointF(rect.Right, rect.Top), new PointF(rect.Right, rect.Bottom), new PointF(rect.Left, rect.Bottom) }) {
                        var gripRect = new RectangleF(corner.X - grip.Width / 2, corner.Y - grip.Height / 2, grip.Width, grip.Height);
                        graphics.FillRectangle(Brushes.White, gripRect);
                        using(var pen = new Pen(Color.FromArgb(80, 80, 80), 0))
                            graphics.DrawRectangle(pen, gripRect.X, gripRect.Y, gripRect.Width, gripRect.Height);
                    }
                }
                graphics.Restore(state);
            }
        }
    }
}
