/*
 * Handles dragging SVG icons from the builder's gallery controls onto the icon surface through the
 * DragDropHandler hooks. Begin drag packs the hot gallery item, drag over sizes the viewport and
 * draws a half-transparent preview, drag leave restores the surface, and drop adds the icon.
 * Between calls it keeps the last hit icon area and the surface container hidden under the
 * preview. That container is shown again when the target area changes, the drag leaves the surface
 * or the drop lands. Over any other client, only a small thumbnail follows the cursor.
 */
namespace SvgIconBuilder.Frames {
    using DevExpress.Diagram.Core;
    using DevExpress.Utils;
    using DevExpress.Utils.Svg;
    using DevExpress.XtraBars.Ribbon;
    using DevExpress.XtraDiagram;
    using SvgIconBuilder.Components;
    using SvgIconBuilder.Utils;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.Linq;
    using System.Windows.Forms;
    using QueryContinueDragEventArgs = SvgIconBuilder.Utils.QueryContinueDragEventArgs;
    using GiveFeedbackEventArgs = SvgIconBuilder.Utils.GiveFeedbackEventArgs;

    public class SvgIconDragDropHandler: DragDropHandler {
        private SvgIconBuilderFrame owner;

        public SvgIconDragDropHandler(SvgIconBuilderFrame owner) : base(owner) {
            this.owner = owner;
        }

        public SvgIconSurface Surface { get { return owner.SvgIconSurface; } }

        /// <summary>
        /// Only a drag from an SvgIconGalleryControl with a hot item gets data; the item is stored
        /// in a one-element array, the shape GetIconFromEventArgs reads back.
        /// </summary>
        protected override void OnProcessBeginDrag(object sender, DragBeginEventArgs ea) {
            if(!(ea.Client is SvgIconGalleryControl))
                return;
            SvgIconGalleryControl client = ea.Client as SvgIconGalleryControl;
            GalleryItem hotItem = client.Gallery.HotItem;
            if(hotItem == null)
                return;
            ea.Data = new SvgIconGalleryItem[] { hotItem as SvgIconGalleryItem };
        }

        protected override void OnProcessQueryContinueDrag(object sender, QueryContinueDragEventArgs ea) {
            // When a drag from a gallery ends in a drop, message 0x202 is sent to the gallery's
            // window; OnProcessDrop sends the same message.
            if(ea.Source is GalleryControl && ea.Action == DragAction.Drop) {
                DevExpress.Utils.Drawing.Helpers.NativeMethods.SendMessage(ea.Source.Handle, 0x202, 0, System.IntPtr.Zero);
            }
        }
        protected override void OnProcessGiveFeedback(object sender, GiveFeedbackEventArgs ea) {
            // Default drag cursors are turned off for every drag this handler sees.
            ea.UseDefaultCursors = false;
        }

        /// <summary>
        /// Returns the first item of the array stored at drag start, or null if the array is empty.
        /// </summary>
        SvgIconGalleryItem GetIconFromEventArgs(DragDropDataEventArgs ea) {
            var data = ea.GetData<SvgIconGalleryItem[]>();
            return data.FirstOrDefault();
        }
        /// <summary>
        /// Hit area from the previous drag-over pass, null when there is none; comparing it with
        /// the new one decides whether the preview is redrawn.
        /// </summary>
        IconArea? iconHitArea;
        /// <summary>
        /// Surface container currently hidden under the preview.
        /// </summary>
        SvgElementContainer hitContainer;
        /// <summary>
        /// Three outcomes. A source other than an icon gallery resets the hit area and leaves the
        /// event unhandled. Over any client other than the surface, a thumbnail follows the cursor.
        /// Over the surface, the viewport is sized, a preview rectangle is found for the cursor,
        /// and the preview stands in for the container at that area.
        /// </summary>
        protected override void OnProcessDragOver(object sender, DragOverEventArgs ea) {
            if(!(ea.Source is SvgIconGalleryControl)) {
                iconHitArea = null;
                return;
            }

            if(ea.Client != Surface) {
                iconHitArea = null;
                DrawIconThumbnail(ea, GetIconFromEventArgs(ea));
                ea.Effect = DragDropEffects.Move;
                ea.Handled = true;
                return;
            }
            ea.Effect = DragDropEffects.Move;
            ea.Handled = true;

            var galleryItem = GetIconFromEventArgs(ea);
            SvgImage image = galleryItem.ImageOptions.SvgImage;
            // Items from iconGallery are treated as large icons and resize the viewport to the
            // image size or to the existing center icon.
            var isLargeIcon = ea.Source == owner.iconGallery;
            // The image is passed by ref, so the adjusted version is the one used for the
            // viewport, the hit test and the preview below.
            Surface.IconService.AdjustIconImageToViewport(ref image, isLargeIcon);
            var iconContainer = Surface.IconService.GetIconContainerByArea(IconArea.Center);
            // A small icon with no center icon present leaves the viewport as it is.
            if(isLargeIcon || iconContainer != null) {
                Surface.ViewPort = CalcViewPortBounds(image, isLargeIcon, iconContainer);
                Surface.FitToRect(Surface.ViewPort);
            }

            // The drag location is mapped from adorner to screen to surface client coordinates
            // before the hit test.
            Point pointOnShapes = Surface.PointToClient(AdornerPointToScreen(ea.Location));
            IconArea? iconHitAreaOld = iconHitArea;
            var actualIconPreviewBounds = Surface.GetDragIconPreviewRect(image, isLargeIcon, pointOnShapes, out iconHitArea);
            // No preview rectangle means no valid target, so the container hidden on a previous pass
            // is shown again and the plain thumbnail is shown instead.
            if(!actualIconPreviewBounds.HasValue) {
                if(hitContainer != null) {
                    hitContainer.Controller.IsVisible = true;
                    Surface.Invalidate();
                }
                DrawIconThumbnail(ea, GetIconFromEventArgs(ea));
                return;
            }

            Surface.OptionsView.ShowGrid = true;

            SvgElementContainer newHitContainer = Surface.IconService.GetIconContainerByArea(iconHitArea.Value);
            // Moving to another area first shows the old container again, so at most one container
            // is hidden at a time.
            if(hitContainer != null && hitContainer != newHitContainer) {
                hitContainer.Controller.IsVisible = true;
                Surface.Invalidate();
            }

            hitContainer = newHitContainer;
            if(hitContainer != null) {
                hitContainer.Controller.IsVisible = false;
                Surface.Invalidate();
            }
            // The adorner is cleared and redrawn only when the hit area changes, so moves within
            // one area keep the preview already drawn.
            if(iconHitAreaOld != iconHitArea) {
                ea.Graphics.Clear(Color.Empty);
                DrawDragIconPreview(ea.Graphics, image, actualIconPreviewBounds.Value);
            }
        }


        /// <summary>
        /// Large icons take DefaultViewPortSize in Default view-port mode and the image's own size
        /// otherwise. Small icons take the center container's size, or keep the current viewport
        /// size when there is none. Example: a 24×24 large icon in a non-default mode gives a 24×24
        /// viewport at (0,0).
        /// </summary>
        RectangleF CalcViewPortBounds(SvgImage image, bool isLargeIcon, SvgElementContainer largeIconContainer) {
            var defaultSize = Surface.OptionsBehavior.ViewPortMode == SvgIconBuilder.Components.ViewPortMode.Default & isLargeIcon
                ? Surface.DefaultViewPortSize : new SizeF(image.Width, image.Height);
            SizeF viewPortBoundsSize = isLargeIcon ? defaultSize : (largeIconContainer == null) ? Surface.ViewPort.Size : largeIconContainer.Size;
            return new RectangleF(PointF.Empty, viewPortBoundsSize);
        }


        void DrawIconThumbnail(DragOverEventArgs ea, SvgIconGalleryItem galleryItem) {
            if(galleryItem == null)
                return;
            // Icons from iconGallery are drawn at 32×32 and others at 16×16, centered on the
            // cursor: a 32×32 icon at (100,80) has its top-left at (84,64).
            Size size = ea.Source == owner.iconGallery ? new Size(32, 32) : new Size(16, 16);
            var image = galleryItem.ImageOptions.GetImage(size, true, IconPalettes.Default);
            ea.Graphics.Clear(Color.Empty);
            System.Drawing.Point point = new Point(ea.Location.X - size.Width / 2, ea.Location.Y - size.Height / 2);
            ea.Graphics.DrawImage(image, point);
        }

        /// <summary>
        /// Only leaving the surface matters. If a container was hidden, the viewport goes back to
        /// the center icon's size and the container is shown again. An empty surface gets an empty
        /// viewport, zoom 1 and no grid, undoing the drag-over setup.
        /// </summary>
        protected override void OnProcessDragLeave(object sender, DragLeaveEventArgs ea) {
            if(ea.Client != Surface)
                return;
            if(hitContainer != null) {
                var largeIconContainer = Surface.IconService.GetIconContainerByArea(IconArea.Center);
                if(largeIconContainer != null) {
                    Surface.ViewPort = new RectangleF(PointF.Empty, largeIconContainer.Size);
                    Surface.FitToRect(Surface.ViewPort);
                }
                hitContainer.Controller.IsVisible = true;
                Surface.Invalidate();
            }

            if(!Surface.Items.Any()) {
                Surface.ViewPort = RectangleF.Empty;
                Surface.OptionsView.ZoomFactor = 1f;
                Surface.OptionsView.ShowGrid = false;
            }
        }
        protected override void OnProcessDrop(object sender, DropEventArgs ea) {
            if(ea.Source is GalleryControl) {
                DevExpress.Utils.Drawing.Helpers.NativeMethods.SendMessage(ea.Source.Handle, 0x202, 0, System.IntPtr.Zero);
            }

            if(ea.Client is SvgIconSurface) {
                // A surface drop adds nothing unless the last drag-over found a hit area.
                if(iconHitArea == null)
                    return;
                var image = GetIconFromEventArgs(ea).ImageOptions.SvgImage;
                if(hitContainer != null) {
                    // The hidden container is made visible again before AddIcon places the new
                    // icon in that area.
                    hitContainer.Controller.IsVisible = true;
                }
                Surface.IconService.AddIcon(image, iconHitArea.Value);
            }
        }

        /// <summary>
        /// Rounds the preview rectangle to whole pixels by adding 0.5 and truncating (10.6 becomes
        /// 11, 10.4 becomes 10), then maps its location from surface to adorner coordinates. The
        /// SVG is rendered into an off-screen bitmap at the surface zoom times the DPI scale, and
        /// drawn with its alpha multiplied by 0.5.
        /// </summary>
        void DrawDragIconPreview(Graphics g, SvgImage image, RectangleF dragIconPreviewBounds) {
            SvgBitmap bitmap = new SvgBitmap(image);
            Point location = new Point((int)(dragIconPreviewBounds.X + 0.5f), (int)(dragIconPreviewBounds.Y + 0.5f));
            Size size = new Size((int)(dragIconPreviewBounds.Width + 0.5f), (int)(dragIconPreviewBounds.Height + 0.5f));
            Point previewOnAdornerLocation = ScreenPointToAdorner(Surface.PointToScreen(location));
            Rectangle previewOnAdornerBounds = new System.Drawing.Rectangle(previewOnAdornerLocation, size);
            using(Bitmap imageBitmap = new Bitmap(size.Width, size.Height)) {
                using(Graphics dragIconPreviewGraphics = Graphics.FromImage(imageBitmap)) {
                    dragIconPreviewGraphics.SmoothingMode = SmoothingMode.AntiAlias;
                    bitmap.RenderToGraphics(dragIconPreviewGraphics, IconPalettes.Default, Surface.OptionsView.ZoomFactor * DevExpress.Skins.DpiProvider.Default.DpiScaleFactor, DefaultBoolean.Default);
                }
                ImageAttributes imageAttributes = new ImageAttributes();
                var colorMatrix = new ColorMatrix();
                colorMatrix.Matrix33 = 0.5f;
                imageAttributes.SetColorMatrix(colorMatrix);
                g.DrawImage(imageBitmap,
                           previewOnAdornerBounds,
                           0,
                           0,
                           size.Width,
                           size.Height,
                           GraphicsUnit.Pixel,
                           imageAttributes);
                imageAttributes.Dispose();
            }
        }
    }
}
