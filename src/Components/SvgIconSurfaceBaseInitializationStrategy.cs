/*
 * Supplies the concrete parts a surface is assembled from: an adorner factory, a container, a
 * controller, a handler, a shape, view info, container selection info and a shape selection
 * painter. Each factory override builds a new object per call, except the selection-info one,
 * which hands back the shared Empty value. Init then turns a created container into a fixed,
 * transparent frame that users cannot edit, resize or copy, and whose items cannot be moved or
 * restructured.
 */
namespace SvgIconBuilder.Components {
    using DevExpress.XtraDiagram.Adorners;
    using SvgIconBuilder.Components;
    class SvgIconSurfaceBaseInitializationStrategy : SvgIconSurfaceInitializationStrategy {
        protected override DiagramAdornerFactory CreateAdornerFactory(SvgIconSurface surface) {
            return new SvgIconSurfaceAdornerFactory(surface);
        }
        protected override SvgElementContainer CreateContainer(SvgIconSurface surface) {
            return new SvgElementContainer();
        }
        /// <summary>
        /// Locks the container down. Neither it nor its items can be added, resized, edited,
        /// copied, moved or reparented, and items cannot be copied or deleted apart from their
        /// parent. The same container instance is returned.
        /// </summary>
        protected override object Init(SvgElementContainer container) {
            container.CanAddItems = false;
            container.CanResize = false;
            container.CanEdit = false;
            container.CanCopy = false;
            container.ItemsCanEdit = false;
            container.ItemsCanChangeParent = false;
            container.ItemsCanResize = false;
            container.ItemsCanMove = false;
            container.ItemsCanCopyWithoutParent = false;
            container.ItemsCanDeleteWithoutParent = false;
            // Dragging can start from any point of the container, and an empty MinSize sets a zero
            // minimum size.
            container.DragMode = DevExpress.Diagram.Core.ContainerDragMode.ByAnyPoint;
            container.MinSize = System.Drawing.Size.Empty;
            // Transparent fill and border leave only the contained items drawn.
            container.Appearance.BackColor = System.Drawing.Color.Transparent;
            container.Appearance.BorderColor = System.Drawing.Color.Transparent;
            return container;
        }
        protected override SvgIconSurfaceController CreateController(SvgIconSurface surface) {
            return new SvgIconSurfaceController(surface);
        }
        protected override SvgIconSurfaceHandler CreateHandler(SvgIconSurface surface) {
            return new SvgIconSurfaceHandler(surface);
        }
        protected override SvgElementShape CreateShape(SvgIconSurface surface) {
            return new SvgElementShape();
        }
        protected override SvgIconSurfaceViewInfo CreateViewInfo(SvgIconSurface surface) {
            return new SvgIconSurfaceViewInfo(surface);
        }
        protected override SvgElementContainerSelectionInfo CreateIconSelectionInfo(SvgIconSurface surface) {
            // Returns the shared Empty value instead of a new instance.
            return SvgElementContainerSelectionInfo.Empty;
        }
        protected override SvgElementShapeSelectionPainter CreateElementShapeSelectionPainter(SvgIconSurface surface) {
            return new SvgElementShapeSelectionPainter();
        }
    }
}
