// Stand-in for DevExpress.XtraDiagram items, written from this program's calls only; not the vendor's code.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Shapes;
using DevExpress.XtraDiagram.Native;
using DevExpress.XtraDiagram.ViewInfo;

namespace DevExpress.XtraDiagram {
    /// <summary>The colours of an item.</summary>
    public class DiagramAppearanceObject {
        public Color BackColor { get; set; }
        public Color BorderColor { get; set; }
    }

    /// <summary>
    /// An item of a diagram. Bounds are in logical units, relative to the parent item; Angle is in
    /// degrees.
    /// </summary>
    public abstract class DiagramItem : IDiagramItem {
        RectangleF bounds;
        float angle;
        DiagramItemController controller;

        protected DiagramItem() {
            CanResize = CanEdit = CanCopy = CanMove = true;
            Appearance = new DiagramAppearanceObject();
        }

        /// <summary>Setting it repaints the diagram; a new size also drops a shape's geometry, which is rebuilt for that size.</summary>
        public RectangleF Bounds {
            get { return bounds; }
            set {
                if(bounds == value)
                    return;
                bool sizeChanged = bounds.Size != value.Size;
                bounds = value;
                if(sizeChanged)
                    OnSizeChanged();
                OnChanged();
            }
        }
        public float X {
            get { return bounds.X; }
            set { Bounds = new RectangleF(value, bounds.Y, bounds.Width, bounds.Height); }
        }
        public float Y {
            get { return bounds.Y; }
            set { Bounds = new RectangleF(bounds.X, value, bounds.Width, bounds.Height); }
        }
        public float Width {
            get { return bounds.Width; }
            set { Bounds = new RectangleF(bounds.X, bounds.Y, value, bounds.Height); }
        }
        public float Height {
            get { return bounds.Height; }
            set { Bounds = new RectangleF(bounds.X, bounds.Y, bounds.Width, value); }
        }
        public SizeF Size {
            get { return bounds.Size; }
            set { Bounds = new RectangleF(bounds.Location, value); }
        }
        /// <summary>The rotation about the item's centre, in degrees; a positive angle turns it counterclockwise on screen.</summary>
        public float Angle {
            get { return angle; }
            set {
                if(angle == value)
                    return;
                angle = value;
                OnChanged();
            }
        }
        public SizeF MinSize { get; set; }
        public bool CanResize { get; set; }
        public bool CanEdit { get; set; }
        public bool CanCopy { get; set; }
        public bool CanMove { get; set; }
        public DiagramAppearanceObject Appearance { get; }
        /// <summary>The container (or the diagram root) that holds this item; null when it is in none.</summary>
        public DiagramItem ParentItem { get; internal set; }
        public bool IsSelected {
            get {
                var diagram = GetDiagram();
                return diagram != null && diagram.IsItemSelected(this);
            }
        }
        public DiagramItemController Controller {
            get {
                if(controller == null)
                    controller = CreateItemController();
                return controller;
            }
        }

        /// <summary>The diagram whose item tree holds this item; null when it is in none.</summary>
        public DiagramControl GetDiagram() {
            var item = this;
            while(item.ParentItem != null)
                item = item.ParentItem;
            var root = item as DiagramRoot;
            return root != null ? root.Owner : null;
        }

        internal virtual DiagramItemController CreateItemController() {
            return new DiagramItemController(this);
        }
        internal virtual void OnSizeChanged() {
        }
        /// <summary>A property that shows on screen changed: the diagram repaints.</summary>
        internal void OnChanged() {
            var diagram = GetDiagram();
            if(diagram != null)
                diagram.LayoutChanged();
        }
        /// <summary>
        /// Whether the logical point (diagram coordinates) is inside the item: within its bounds,
        /// with its rotation undone.
        /// </summary>
        internal bool ContainsLogicPoint(PointF logicPoint) {
            var position = DevExpress.Diagram.Core.Native.DiagramItemExtensions.GetRelativePosition(this, new System.Windows.Point(logicPoint.X, logicPoint.Y));
            return position.X >= 0 && position.Y >= 0 && position.X <= Width && position.Y <= Height;
        }
        /// <summary>The object that draws the item in its own coordinates (0, 0, Width, Height).</summary>
        internal virtual IDiagramItemView CreateItemView(DiagramControlViewInfo viewInfo) {
            return new DiagramContainerItemView(this);
        }
        /// <summary>The bounds in diagram coordinates (parents' locations added).</summary>
        internal RectangleF GetAbsoluteBounds() {
            var result = Bounds;
            for(var parent = ParentItem; parent != null; parent = parent.ParentItem)
                result.Offset(parent.Bounds.Location);
            return result;
        }
        /// <summary>(x, y) turned by angleDegrees, counterclockwise on screen (y grows downwards).</summary>
        internal static System.Windows.Vector RotateVector(double x, double y, double angleDegrees) {
            double radians = angleDegrees * Math.PI / 180.0, cos = Math.Cos(radians), sin = Math.Sin(radians);
            return new System.Windows.Vector(x * cos + y * sin, -x * sin + y * cos);
        }
    }

    /// <summary>The items of a container, bottom-most first; adding or removing one tells the diagram.</summary>
    public class DiagramItemCollection : Collection<DiagramItem> {
        readonly DiagramContainer owner;

        internal DiagramItemCollection(DiagramContainer owner) {
            this.owner = owner;
        }

        protected override void InsertItem(int index, DiagramItem item) {
            if(item == null)
                throw new ArgumentNullException(nameof(item));
            base.InsertItem(index, item);
            item.ParentItem = owner;
            OnChanged(ItemsChangedAction.Insert);
        }
        protected override void RemoveItem(int index) {
            var item = this[index];
            base.RemoveItem(index);
            item.ParentItem = null;
            OnChanged(ItemsChangedAction.Remove);
        }
        protected override void SetItem(int index, DiagramItem item) {
            if(item == null)
                throw new ArgumentNullException(nameof(item));
            var oldItem = this[index];
            base.SetItem(index, item);
            oldItem.ParentItem = null;
            item.ParentItem = owner;
            OnChanged(ItemsChangedAction.Remove);
            OnChanged(ItemsChangedAction.Insert);
        }
        protected override void ClearItems() {
            var oldItems = this.ToList();
            base.ClearItems();
            foreach(var item in oldItems) {
                item.ParentItem = null;
                OnChanged(ItemsChangedAction.Remove);
            }
        }
        /// <summary>Moves an item to another index (a z-order change); it stays in the collection, so no insert or remove is reported.</summary>
        internal void Move(int oldIndex, int newIndex) {
            var item = this[oldIndex];
            base.RemoveItem(oldIndex);
            base.InsertItem(newIndex, item);
            var diagram = owner.GetDiagram();
            if(diagram != null)
                diagram.LayoutChanged();
        }
        void OnChanged(ItemsChangedAction action) {
            var diagram = owner.GetDiagram();
            if(diagram != null)
                diagram.OnItemsCollectionChanged(action);
        }
    }

    /// <summary>An item that holds other items; their bounds are relative to it.</summary>
    public class DiagramContainer : DiagramItem {
        public DiagramContainer() {
            Items = new DiagramItemCollection(this);
            CanAddItems = ItemsCanEdit = ItemsCanChangeParent = ItemsCanResize = ItemsCanMove = true;
            ItemsCanCopyWithoutParent = ItemsCanDeleteWithoutParent = true;
        }
        public DiagramContainer(RectangleF bounds) : this() {
            Bounds = bounds;
        }
        public DiagramContainer(float x, float y, float width, float height) : this(new RectangleF(x, y, width, height)) { }

        public DiagramItemCollection Items { get; }
        public bool CanAddItems { get; set; }
        public bool ItemsCanEdit { get; set; }
        public bool ItemsCanChangeParent { get; set; }
        public bool ItemsCanResize { get; set; }
        public bool ItemsCanMove { get; set; }
        public bool ItemsCanCopyWithoutParent { get; set; }
        public bool ItemsCanDeleteWithoutParent { get; set; }
        public ContainerDragMode DragMode { get; set; }
    }

    /// <summary>The item that holds a diagram's top-level items.</summary>
    public class DiagramRoot : DiagramContainer {
        internal DiagramRoot(DiagramControl owner) {
            Owner = owner;
        }

        internal DiagramControl Owner { get; }
    }

    /// <summary>An item drawn from a shape description (ShapeGeometry is built for its current size).</summary>
    public class DiagramShape : DiagramItem, IDiagramShapeBase {
        ShapeDescription shape;
        ShapeGeometry shapeGeometry;
        readonly string content;

        public DiagramShape() { }
        /// <summary>Assigns through the Shape property, so a derived class's override sees the assignment.</summary>
        public DiagramShape(ShapeDescription shape) {
            Shape = shape;
        }
        public DiagramShape(ShapeDescription shape, RectangleF bounds) : this(shape) {
            Bounds = bounds;
        }
        public DiagramShape(ShapeDescription shape, RectangleF bounds, string content) : this(shape, bounds) {
            this.content = content;
        }
        public DiagramShape(ShapeDescription shape, float x, float y, float width, float height) : this(shape, new RectangleF(x, y, width, height)) { }
        public DiagramShape(ShapeDescription shape, float x, float y, float width, float height, string content) : this(shape, new RectangleF(x, y, width, height), content) { }

        public virtual ShapeDescription Shape {
            get { return shape; }
            set {
                shape = value;
                shapeGeometry = null;
                OnChanged();
            }
        }
        /// <summary>The geometry built by the controller (DiagramShapeController.UpdateShape); null without a Shape.</summary>
        public ShapeGeometry ShapeGeometry {
            get {
                if(shapeGeometry == null && shape != null)
                    Controller.UpdateShape(false);
                return shapeGeometry;
            }
        }
        public new DiagramShapeController Controller {
            get { return (DiagramShapeController)base.Controller; }
        }
        string IDiagramShapeBase.ContentBase {
            get { return content; }
        }
        System.Windows.Rect IDiagramShapeBase.EditorBounds {
            get { return new System.Windows.Rect(0, 0, Width, Height); }
        }

        protected virtual DiagramShapeController CreateShapeController() {
            return new DiagramShapeController(this);
        }
        /// <summary>The object that draws this shape; the base one keeps the geometry and appearance it draws with.</summary>
        protected virtual IDiagramItemView CreateView(DiagramControlViewInfo viewInfo, DiagramAppearanceObject appearance) {
            return new DiagramShapeItemView(ShapeGeometry, appearance);
        }
        internal override DiagramItemController CreateItemController() {
            return CreateShapeController();
        }
        internal override void OnSizeChanged() {
            shapeGeometry = null;
        }
        internal override IDiagramItemView CreateItemView(DiagramControlViewInfo viewInfo) {
            return CreateView(viewInfo, Appearance);
        }
        internal void SetShapeGeometry(ShapeGeometry geometry) {
            shapeGeometry = geometry;
        }
    }

    /// <summary>Registers item types (for serialization).</summary>
    public class ItemTypeRegistrator {
        readonly HashSet<Type> types = new HashSet<Type>();

        internal ItemTypeRegistrator() { }

        public void Register(Type itemType) {
            types.Add(itemType);
        }
    }
}
