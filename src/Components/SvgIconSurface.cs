/*
 * Turns a DevExpress diagram control into an editing surface for SVG icons. Shapes
 * (SvgElementShape) sit inside containers (SvgElementContainer), and each container is tied to an
 * IconArea of a fixed ViewPort rectangle. A lazily built factory supplies the controller, handler,
 * view info and selection helpers. A registered SvgIconManagementService does the container
 * lookups and bounds calculations for drag previews. OptionsView.ShowGrid serves as the "surface
 * has content" flag: item inserts and removals set it, and painting, resizing and placeholder
 * drawing all read it. Selection is kept in a SvgElementContainerSelectionInfo that is rebuilt
 * from the selected items and recalculated at the last clicked point.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Menu;
using DevExpress.Utils.Serializing;
using DevExpress.Utils.Svg;
using DevExpress.XtraDiagram;
using DevExpress.XtraDiagram.Adorners;
using DevExpress.XtraDiagram.Base;
using DevExpress.XtraDiagram.Native;
using DevExpress.XtraDiagram.Options;
using DevExpress.XtraDiagram.ViewInfo;
using DevExpress.XtraEditors.Customization;
using DevExpress.XtraEditors.Repository;

namespace SvgIconBuilder.Components {
    [ToolboxItem(true)]
    public class SvgIconSurface : DiagramControl, IDiagramControl {
        /// <summary>
        /// Readonly per instance. It is not consulted by ViewPort, which starts empty and must be
        /// assigned before the viewport-based drawing and fitting do anything useful.
        /// </summary>
        public readonly SizeF DefaultViewPortSize = new SizeF(32, 32);

        SvgIconSurfaceItemsFactory itemsFactoryCore;
        AppearanceObject placeholderTextAppearanceCore;
        SvgIconSurfaceContextMenu contextMenuCore;
        IDictionary<string, Command<SvgIconSurface>> commandsCore;
        IDictionary<string, Trigger<SvgIconSurface, Control>> triggersCore;
        /// <summary>
        /// Re-entrancy counter for OnCustomHitTest. While it is above zero, nested hit tests are
        /// left to the default result.
        /// </summary>
        int alreadyInHitTestScope;
        /// <summary>
        /// Display point of the most recent mouse click, or null before any click. It is passed to
        /// SelectionInfo.Calc so the selection overlay can depend on where the user clicked.
        /// </summary>
        PointF? lastHitPoint;

        public SvgIconSurface() {
            // The service is registered against this surface for its whole life. IconService reads
            // it back and OnBeforeDispose removes it.
            Services.RegisterService<SvgIconManagementService, SvgIconSurface>(this);
            // Both helpers come from ItemsFactory, whose lazy getter creates the factory on first
            // use here.
            SelectionPainter = CreateSvgElementSelectionPainter();
            SelectionInfo = CreateSvgElementContainerSelectionInfo();
            OptionsView.ShowGrid = false;
            OptionsView.MeasureUnit = CreateMeasureUnit();
            CustomDrawItem += OnCustomDrawItem;
            CustomDrawBackground += OnCustomDrawBackground;
            CustomHitTest += OnCustomHitTest;
            ItemsChanged += OnItemsChanged;
            ItemsMoving += OnItemsMoving;
            ((IDiagramControl)this).CommandsRequerySuggested += OnCommandsRequerySuggested;
            QueryItemsModifySelectionMode += OnQueryItemsModifySelectionMode;
            // Replaces every built-in diagram command except undo and redo with a handler that
            // does nothing and can never execute.
            UnregisterUselessDiagramCommands();
        }
        protected override void OnBeforeDispose() {
            base.OnBeforeDispose();
            Services.UnregisterService<SvgIconManagementService>();
        }

        /// <summary>
        /// Built on first access rather than in a field initializer, so it exists even if an
        /// overridden Create* method runs before this constructor body.
        /// </summary>
        protected internal SvgIconSurfaceItemsFactory ItemsFactory {
            get {
                if (itemsFactoryCore == null) {
                    itemsFactoryCore = new SvgIconSurfaceItemsFactory(this);
                }
                return itemsFactoryCore;
            }
        }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public RectangleF ViewPort { get; set; }
        protected SvgElementShapeSelectionPainter SelectionPainter { get; private set; }
        protected internal SvgElementContainerSelectionInfo SelectionInfo { get; private set; }
        [DefaultValue(null), Localizable(true)]
        public string PlaceholderText { get; set; }
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public AppearanceObject PlaceholderTextAppearance {
			get {
                if (placeholderTextAppearanceCore == null) {
                    placeholderTextAppearanceCore = new AppearanceObject();
				}
                return placeholderTextAppearanceCore;
			}
		}
        [Browsable(false)]
        public SvgIconSurfaceContextMenu ContextMenu {
            get {
                if (contextMenuCore == null) {
                    contextMenuCore = new SvgIconSurfaceContextMenu(this);
                }
                return contextMenuCore;
            }
        }
        [Browsable(false)]
        public IDictionary<string, Command<SvgIconSurface>> Commands {
            get {
                if (commandsCore == null) {
                    commandsCore = SvgIconSurfaceCommands.Create();
                }
                return commandsCore;
            }
        }
        [Browsable(false)]
        public IDictionary<string, Trigger<SvgIconSurface, Control>> Triggers {
            get {
                if (triggersCore == null) {
                    triggersCore = SvgIconSurfaceTriggers.Create();
                }
                return triggersCore;
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public SvgIconSurfaceOptionsBehavior OptionsBehavior { 
            // Returns null if the base options object is not a SvgIconSurfaceOptionsBehavior.
            // CreateOptionsBehavior below is what makes the cast succeed.
            get { return base.OptionsBehavior as SvgIconSurfaceOptionsBehavior; }
        }
        public SvgIconManagementService IconService {
            get { return Services.GetService<SvgIconManagementService>(); }
        }
        protected internal SvgIconSurfaceViewInfo ViewInfo {
            get { return base.ViewInfo as SvgIconSurfaceViewInfo; }
        }
        protected virtual SvgElementShapeSelectionPainter CreateSvgElementSelectionPainter() {
            return ItemsFactory.Create<SvgElementShapeSelectionPainter>();
        }
        protected virtual SvgElementContainerSelectionInfo CreateSvgElementContainerSelectionInfo() {
            return ItemsFactory.Create<SvgElementContainerSelectionInfo>();
        }

        protected override DiagramController CreateController() {
            return ItemsFactory.Create<SvgIconSurfaceController>();
        }
        protected override DiagramControlHandler CreateDiagramHandler() {
            return ItemsFactory.Create<SvgIconSurfaceHandler>();
        }
        protected override DiagramShape CreateShape() {
            return ItemsFactory.Create<SvgElementShape>();
        }
        protected override DiagramControlViewInfo CreateViewInfo() {
            return ItemsFactory.Create<SvgIconSurfaceViewInfo>();
        }
        IAdornerFactory IDiagramControl.CreateAdornerFactory() {
            return ItemsFactory.Create<DiagramAdornerFactory>();
        }
        protected override DiagramOptionsBehavior CreateOptionsBehavior() {
            return new SvgIconSurfaceOptionsBehavior(this);
        }
        protected override DiagramOptionsView CreateOptionsView() {
            return new SvgIconSurfaceOptionsView(this);
        }
        protected virtual SvgIconSurfaceMeasureUnit CreateMeasureUnit() {
            return SvgIconSurfaceMeasureUnit.UnitForSnapToGridCell;
        }
        /// <summary>
        /// Re-exposes the protected base method as public so shapes can request a relayout of their
        /// root surface; see SvgElementShape.InvokeRootDiagramLayoutChanged.
        /// </summary>
        public new void LayoutChanged() {
            base.LayoutChanged();
        }
        public void FitToRect(RectangleF rect) {
            // Converts the WinForms rectangle to the diagram core rectangle type and zooms and
            // scrolls the layers host so that rectangle fills the view.
            Controller.LayersHost.Controller.FitToRect(rect.ToCoreRect());
        }
        public void ShowContextMenu(Point location) {
            MenuManagerHelper.ShowMenu(ContextMenu, LookAndFeel, MenuManagerHelper.GetMenuManager(LookAndFeel, this), this, location);
        }
        /// <summary>
        /// The Commands indexer throws if the id is not registered, so callers must use ids present
        /// in SvgIconSurfaceCommands.Create.
        /// </summary>
        public void ExecuteCommand(string commandId, object parameter = null) {
            Commands[commandId].Execute(this, parameter);
        }
        public bool CanExecuteCommand(string commandId, object parameter = null) {
            return Commands[commandId].CanExecute(this, parameter);
        }
        /// <summary>
        /// Large icons always target the Center area. Small icons target a quadrant, but only once
        /// a Center container exists; otherwise hitArea is null and no preview is shown. The
        /// returned rectangle is the service's logical bounds for that area, mapped to display
        /// coordinates.
        /// </summary>
        public RectangleF? GetDragIconPreviewRect(SvgImage icon, bool isLargeIcon, Point location, out IconArea? hitArea) {
            var containerCenter = IconService.GetIconContainerByArea(IconArea.Center);
            hitArea = isLargeIcon ? IconArea.Center : ((containerCenter == null) ? null : DoSmallIconDragHitTest(location));
            if(!hitArea.HasValue) {
                return null;
            }
            return ViewInfo.LogicalRectToDisplayRect(IconService.CalcContainerBounds(icon, hitArea.Value));
        }
        /// <summary>
        /// Splits ViewPort into four equal quadrants and returns the one containing the point. For
        /// example, with ViewPort (0,0,32,32) the logical point (20,5) lands in TopRight, which
        /// spans (16,0,16,16). RectangleF.Contains includes the left and top edges but excludes the
        /// right and bottom edges, so the quadrants do not overlap and the centre (16,16) belongs
        /// only to BottomRight. Points outside the viewport give null.
        /// </summary>
        IconArea? DoSmallIconDragHitTest(Point location) {
            var logicLocation = ViewInfo.TransformToLogicPoint(location);
            var dict = new Dictionary<IconArea, RectangleF>() {
                { IconArea.TopLeft, new RectangleF(ViewPort.Location, new SizeF(ViewPort.Width / 2, ViewPort.Height / 2)) },
                { IconArea.TopRight, new RectangleF(new PointF(ViewPort.X + ViewPort.Width / 2, ViewPort.Y), new SizeF(ViewPort.Width / 2, ViewPort.Height / 2)) },
                { IconArea.BottomRight, new RectangleF(new PointF(ViewPort.X + ViewPort.Width / 2, ViewPort.Y + ViewPort.Height / 2), new SizeF(ViewPort.Width / 2, ViewPort.Height / 2)) },
                { IconArea.BottomLeft, new RectangleF(new PointF(ViewPort.X, ViewPort.Y + ViewPort.Height / 2), new SizeF(ViewPort.Width / 2, ViewPort.Height / 2)) }
            };
            foreach(var kvp in dict) {
                if(kvp.Value.Contains(logicLocation)) {
                    return kvp.Key;
                }
            }
            return null;
        }
        void UnregisterUselessDiagramCommands() {
            var commands = DiagramCommandsBase.Commands.Values.Except(DiagramCommandsBase.UndoRedoCommands);
            UnregisterDiagramCommands(commands);
        }
        public void UnregisterDiagramCommands(IEnumerable<DiagramCommandBase> commands) {
            foreach(var command in commands) {
                // Registration is per command. The execute delegate ignores its arguments and the
                // can-execute delegate always returns false, which also disables any UI bound to
                // these commands.
                base.Commands.RegisterHandlers(x => {
                    x.RegisterHandlerCore(command, (param, diagram, getArgs, baseHandler) => {
                        // do nothing
                    }, (param, diagram, baseCanExecute) => false);
                }, false);
            }
        }
        /// <summary>
        /// Counts a point as hitting a container only when the item found by CalcHitItem is one of
        /// that container's direct children. A click on the container's empty area therefore does
        /// not hit it. Non-container items keep the default result.
        /// </summary>
        void OnCustomHitTest(object sender, CustomHitTestEventArgs e) {
            var cont = e.Item as DiagramContainer;
            if(cont == null || alreadyInHitTestScope > 0) return;
            // If CalcHitItem raises this event again, the counter makes the nested call return at
            // once instead of recursing.
            alreadyInHitTestScope++;
            var hitItem = CalcHitItem(e.Point);
            alreadyInHitTestScope--;
            e.Result = hitItem == null ? false : cont.Items.Contains(hitItem);
        }
        void OnCommandsRequerySuggested(object sender, EventArgs e) {
            // Marks the selection data stale without rebuilding it. It is recalculated the next
            // time a selection overlay is drawn.
            SelectionInfo.SetDirty();
        }
        void OnSelectionInfoChanged(object sender, EventArgs ea) {
            ((IDiagramControl)this).RaiseSelectionChanged();
        }
        protected override void OnSelectionChanged(DiagramSelectionChangedEventArgs e) {
            // While SelectionInfo is itself changing the selection, rebuilding it here would
            // replace the object in the middle of its own change, so only the base notification
            // goes out.
            if(!SelectionInfo.IsOnChanging) {
                UpdateSelectionInfo();
            }
            base.OnSelectionChanged(e);
        }
        /// <summary>
        /// Takes the first distinct container among the selection, counting a selected shape as its
        /// parent. The old info is unsubscribed before being replaced, and the shared Empty
        /// instance is never subscribed. Its Changed event therefore only reaches the current,
        /// non-empty info.
        /// </summary>
        void UpdateSelectionInfo() {
            var item = SelectedItems.Select(i => i is DiagramContainer ? i : i.ParentItem).Distinct().FirstOrDefault();
            if(!SelectionInfo.IsEmpty) {
                SelectionInfo.Changed -= OnSelectionInfoChanged;
            }
            SelectionInfo = item == null ? SvgElementContainerSelectionInfo.Empty : new SvgElementContainerSelectionInfo(item as SvgElementContainer);
            SelectionInfo.Calc(lastHitPoint);
            if(!SelectionInfo.IsEmpty) {
                SelectionInfo.Changed += OnSelectionInfoChanged;
            }
        }
        protected override void OnMouseClick(MouseEventArgs e) {
            base.OnMouseClick(e);
            // Recorded before marking the info dirty and invalidating, so the repaint recalculates
            // the selection at this click.
            lastHitPoint = e.Location;
            SelectionInfo.SetDirty();
            Invalidate();
        }
        protected override void OnMouseUp(MouseEventArgs e) {
            base.OnMouseUp(e);
            if(e.Button != MouseButtons.Right) {
                return;
            }
            // The MouseEventArgs is handed to the command as its parameter.
            ExecuteCommand("ShowContextMenuCommand", e);
        }
        /// <summary>
        /// Base is not called, so the diagram's built-in wheel scrolling and zooming never happen
        /// on this surface.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e) {
        }
        protected override void OnResize(EventArgs e) {
            base.OnResize(e);
            // Only refits when there is content (grid shown) and a viewport has been set. The fit
            // runs again after LayoutChanged because the relayout can change the view size the
            // first fit was based on.
            if(!ViewPort.IsEmpty && OptionsView.ShowGrid) {
                FitToRect(ViewPort);
                LayoutChanged();
                FitToRect(ViewPort);
            }
        }
        /// <summary>
        /// Removing the last item resets zoom to 1 and hides the grid, which brings back the
        /// placeholder text. Any insert shows the grid and fits the view to ViewPort.
        /// </summary>
        void OnItemsChanged(object sender, DiagramItemsChangedEventArgs e) {
            if(e.Action == ItemsChangedAction.Remove && !Items.Any()) {
                FitToPage();
                OptionsView.ZoomFactor = 1;
                OptionsView.ShowGrid = false;
            }
            if(e.Action == ItemsChangedAction.Insert) {
                OptionsView.ShowGrid = true;
                FitToRect(ViewPort);
            }
        }
        void OnCustomDrawBackground(object sender, CustomDrawBackgroundEventArgs e) {
            // The placeholder is only drawn while the surface has no content, which is signalled
            // by the grid being hidden.
            if(!OptionsView.ShowGrid) {
                DrawPlaceholderText(e);
            }
        }
        void OnQueryItemsModifySelectionMode(object sender, DiagramQueryItemsModifySelectionModeEventArgs e) {
            // Forces every selection modification to replace the current selection, so modifier
            // keys cannot add items to it.
            e.ModifySelectionMode = ModifySelectionMode.ReplaceSelection;
        }
        void DrawPlaceholderText(CustomDrawBackgroundEventArgs e) {
            // Truncates the float viewport bounds to whole pixels, then measures the text wrapped
            // to that width and centres the measured block inside the viewport.
            var viewBounds = new Rectangle((int)e.ViewportBounds.Left, (int)e.ViewportBounds.Top, (int)e.ViewportBounds.Width, (int)e.ViewportBounds.Height);
            var textSize = e.Graphics.MeasureString(PlaceholderText, PlaceholderTextAppearance.GetFont(), viewBounds.Width).ToSize();
            var textRect = PlacementHelper.Arrange(textSize, viewBounds, ContentAlignment.MiddleCenter);
            e.Graphics.DrawString(PlaceholderText, PlaceholderTextAppearance.Font, PlaceholderTextAppearance.GetForeBrush(null), textRect, PlaceholderTextAppearance.GetStringFormat());
        }
        void OnCustomDrawItem(object sender, CustomDrawItemEventArgs e) {
            // Non-shape items, such as containers, are left entirely to default drawing.
            if(!(e.Item is DiagramShape)) return;
            e.DefaultDraw(CustomDrawItemMode.All);
            var container = e.Item.ParentItem is DiagramContainer ? (DiagramContainer)e.Item.ParentItem : null;
            // A shape gets the custom selection overlay when its parent container is selected or
            // when any shape in that container is selected. Siblings of a selected shape are
            // therefore highlighted too.
            if(container != null && (container.Items.Any(x => x.IsSelected) || container.IsSelected)) {
                DrawCustomSvgElementShapeSelection(e.Graphics, e.Item as SvgElementShape);
            }
            // The default drawing already ran above, so marking the event handled stops it from
            // being drawn a second time.
            e.Handled = true;
        }
        void OnItemsMoving(object sender, DiagramItemsMovingEventArgs e) {
            if(e.Stage == DiagramActionStage.Finished) {
                // When a drag finishes, every moved container outside the Center area loses its
                // quadrant binding and becomes NotFixed. The Center container keeps its area.
                e.Items.Select(x => x.Item).OfType<SvgElementContainer>().Where(x => x.Area != IconArea.Center).ToList().ForEach(x => {
                    x.Area = IconArea.NotFixed;
                });
            }
        }
        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            // Drawn after the base paint so the frame sits on top of the diagram content.
            DrawRegionAroundOfViewport(e.Graphics);
        }
        void DrawRegionAroundOfViewport(Graphics g) {
            if(!OptionsView.ShowGrid) {
                return;
            }
            PointF offset = new PointF(1F, 1F);
            // Maps the logical viewport to screen pixels and shifts it by one pixel, which becomes
            // the hole in the translucent frame.
            RectangleF viewportDisplayRect = ViewInfo.LogicalRectToDisplayRect(ViewPort);
            viewportDisplayRect.Offset(offset);
            g.SetClip(viewportDisplayRect, CombineMode.Xor);
            using(Brush br = new SolidBrush(Color.FromArgb(150, 213, 213, 213))) {
                // Draws over the whole control apart from the viewport; the Xor clip set above
                // turns the fill into a translucent frame around the icon area. The rectangle
                // starts at offset.X on both axes; the offset is 1 in X and Y, so both
                // start at 1.
                g.FillRectangle(br, new RectangleF(offset.X, offset.X, Width - offset.X, Height - offset.Y));
            }
        }
        void DrawCustomSvgElementShapeSelection(Graphics g, SvgElementShape elementShape) {
            // Nothing is drawn while no container is selected. Otherwise the info is recalculated
            // at the last click point before the painter draws the entry for this shape.
            if(SelectionInfo.IsEmpty) {
                return;
            }
            SelectionInfo.Calc(lastHitPoint);
            using(GraphicsCache cache = new GraphicsCache(g)) {
                ObjectPainter.DrawObject(cache, SelectionPainter, SelectionInfo[elementShape]);
            }
        }
    }
    /// <summary>
    /// Static constructor registers the type with the diagram's item type registry, once, before
    /// the type is first used. The serializable properties store the container's icon area,
    /// database id, original size and paddings along with the diagram.
    /// </summary>
    public class SvgElementContainer : DiagramContainer {
        static SvgElementContainer() {
            DiagramControl.ItemTypeRegistrator.Register(typeof(SvgElementContainer));
        }
        public SvgElementContainer() { }
        public SvgElementContainer(RectangleF bounds) : base(bounds) { }
        public SvgElementContainer(float x, float y, float width, float height) : base(x, y, width, height) { }

        [XtraSerializableProperty]
        public int DatabaseObjectID { get; set; }
        [XtraSerializableProperty]
        public IconArea Area { get; set; }
        [DefaultValue(null), XtraSerializableProperty]
        public SizeF OriginalSize { get; set; }
        [DefaultValue(null), XtraSerializableProperty]
        public SvgIconBuilder.Utils.PaddingF? OriginalContentPadding { get; set; }
        [DefaultValue(null), XtraSerializableProperty]
        public SvgIconBuilder.Utils.PaddingF? ContentPadding { get; set; }
    }
    public class SvgElementShape : DiagramShape {
        bool verticalFlipCore;
        bool horizontalFlipCore;
        SvgElementShapeStyle styleCore;
        static SvgElementShape() {
            DiagramControl.ItemTypeRegistrator.Register(typeof(SvgElementShape));
        }
        public SvgElementShape() { }
        public SvgElementShape(ShapeDescription shape) : base(shape) { }
        public SvgElementShape(ShapeDescription shape, RectangleF bounds) : base(shape, bounds) { }
        public SvgElementShape(ShapeDescription shape, RectangleF bounds, string content) : base(shape, bounds, content) { }
        public SvgElementShape(ShapeDescription shape, float x, float y, float width, float height) : base(shape, x, y, width, height) { }
        public SvgElementShape(ShapeDescription shape, float x, float y, float width, float height, string content) : base(shape, x, y, width, height, content) { }

        /// <summary>
        /// Swaps in custom controller and view types. The view receives a callback rather than a
        /// fixed value for shadows, so it follows later changes to OptionsView.AllowShapeShadows.
        /// </summary>
        protected override DiagramShapeController CreateShapeController() {
            return new SvgElementShapeController(this);
        }
        protected override IDiagramItemView CreateView(DiagramControlViewInfo viewInfo, DiagramAppearanceObject appearance) {
            IDiagramShapeBase shape = this;
            return new SvgElementShapeView(shape.ShapeGeometry, () => viewInfo.OwnerControl.OptionsView.AllowShapeShadows, appearance, shape.ContentBase, 
                shape.EditorBounds.ToWinRect(), (float)shape.GetActualSelectionStrokeThickness());
        }

        public override ShapeDescription Shape {
            get { return base.Shape; }
            set {
                // The style is initialized the first time a shape description is assigned, and
                // only if it is not already initialized.
                base.Shape = value;
                if(!Style.IsInitialized) {
                    Style.Initialize();
                }
            }
        }
        [XtraSerializableProperty]
        public int DatabaseObjectID { get; set; }
        [DefaultValue(false), XtraSerializableProperty]
        public bool VerticalFlip { 
            get { return verticalFlipCore; } 
            set { this.SetPropertyValueCore<bool>(ref verticalFlipCore, value, OnPropertyChanged); }
        }
        [DefaultValue(false), XtraSerializableProperty]
        public bool HorizontalFlip { 
            get { return horizontalFlipCore; } 
            set { this.SetPropertyValueCore<bool>(ref horizontalFlipCore, value, OnPropertyChanged); } 
        }
        /// <summary>
        /// Derived from the two stored flags, so it is hidden from serialization. It reads and
        /// writes VerticalFlip when the shape is turned a quarter turn, and HorizontalFlip
        /// otherwise.
        /// </summary>
        [XtraSerializableProperty(XtraSerializationVisibility.Hidden)]
        public bool Flip {
            get { return IsVertical ? VerticalFlip : HorizontalFlip; }
            set {
                if(IsVertical) {
                    VerticalFlip = value;
                } else {
                    HorizontalFlip = value;
                }
            }
        }
        public bool IsVertical {
            get {
                // Only exact magnitudes count. For example, Angle -90 gives 90 and is vertical,
                // while 89.5 or 450 are not.
                var angle = Math.Abs(Angle);
                return angle == 90f || angle == 270f;
            }
        }
        [XtraSerializableProperty(XtraSerializationVisibility.Content)]
        public SvgElementShapeStyle Style {get{
                if(styleCore == null) {
                    styleCore = new SvgElementShapeStyle(this);
                }
                return styleCore;
        }}
        /// <summary>
        /// Follows the ShouldSerialize&lt;Name&gt; pattern, so Style is only written out when it
        /// reports having something to store.
        /// </summary>
        bool ShouldSerializeStyle() {
            return Style.ShouldSerialize();
        }
        protected void SetPropertyValueCore<T>(ref T propertyValue, T value, Action actionAfterChanged) {
            // Assigning an equal value returns early and skips the callback, so re-setting a flip
            // flag causes no shape update or relayout.
            if(object.Equals(propertyValue, value)) return;
            propertyValue = value;
            if(actionAfterChanged != null) {
                actionAfterChanged();
            }
        }
        /// <summary>
        /// Rebuilds the shape's geometry first, then asks the hosting surface to relayout. Shapes
        /// not placed in a SvgIconSurface only get the shape update.
        /// </summary>
        internal void OnPropertyChanged() {
            Controller.UpdateShape(true);
            InvokeRootDiagramLayoutChanged();
        }
        void InvokeRootDiagramLayoutChanged() {
            var surface = this.GetRootDiagram() as SvgIconSurface;
            if(surface == null) {
                return;
            }
            surface.LayoutChanged();
        }
    }
}
