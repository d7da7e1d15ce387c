// Stand-in for DevExpress.XtraDiagram.DiagramControl, written from this program's calls only; not the vendor's code.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.LookAndFeel;
using DevExpress.Utils.Drawing;
using DevExpress.XtraDiagram.Adorners;
using DevExpress.XtraDiagram.Base;
using DevExpress.XtraDiagram.Native;
using DevExpress.XtraDiagram.Options;
using DevExpress.XtraDiagram.ViewInfo;

namespace DevExpress.XtraDiagram {
    /// <summary>
    /// A diagram on a WinForms control: a tree of items under a root, a selection, an undo history
    /// and a mapping between logical and display coordinates (DiagramViewInfo). It paints the
    /// background (with the grid when ShowGrid is on), then each item in its own coordinates
    /// (CustomDrawItem may take over), then the selection adorner; the mouse and keyboard go to
    /// its handler (DiagramControlHandler).
    /// </summary>
    public class DiagramControl : Control, IDiagramControl, ISupportInitialize {
        readonly List<DiagramItem> selection = new List<DiagramItem>();
        DiagramOptionsView optionsView;
        DiagramOptionsBehavior optionsBehavior;
        DiagramController controller;
        DiagramControlViewInfo viewInfo;
        DiagramControlHandler handler;
        DiagramCommandsBase commands;
        IAdornerFactory adornerFactory;
        EventHandler commandsRequerySuggested;

        public static ItemTypeRegistrator ItemTypeRegistrator { get; } = new ItemTypeRegistrator();

        public DiagramControl() {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.Selectable, true);
            BackColor = Color.White;
            Root = new DiagramRoot(this);
            UndoManager = new UndoManager();
            LookAndFeel = new UserLookAndFeel();
        }

        public event EventHandler<CustomDrawItemEventArgs> CustomDrawItem;
        public event EventHandler<CustomDrawBackgroundEventArgs> CustomDrawBackground;
        public event EventHandler<CustomHitTestEventArgs> CustomHitTest;
        public event EventHandler<DiagramItemsChangedEventArgs> ItemsChanged;
        public event EventHandler<DiagramItemsMovingEventArgs> ItemsMoving;
        public event EventHandler<DiagramQueryItemsModifySelectionModeEventArgs> QueryItemsModifySelectionMode;
        event EventHandler IDiagramControl.CommandsRequerySuggested {
            add { commandsRequerySuggested += value; }
            remove { commandsRequerySuggested -= value; }
        }

        public UserLookAndFeel LookAndFeel { get; }
        public UndoManager UndoManager { get; }
        /// <summary>The top-level items, bottom-most first.</summary>
        public DiagramItemCollection Items { get { return Root.Items; } }
        /// <summary>The selected items that are in this diagram.</summary>
        public IEnumerable<DiagramItem> SelectedItems { get { return selection.AsReadOnly(); } }
        public DiagramOptionsView OptionsView {
            get {
                if(optionsView == null)
                    optionsView = CreateOptionsView();
                return optionsView;
            }
        }
        public DiagramOptionsBehavior OptionsBehavior {
            get {
                if(optionsBehavior == null)
                    optionsBehavior = CreateOptionsBehavior();
                return optionsBehavior;
            }
        }
        public DiagramCommandsBase Commands {
            get {
                if(commands == null)
                    commands = new DiagramCommandsBase(this, UndoManager, RaiseCommandsRequerySuggested);
                return commands;
            }
        }
        public DiagramControlViewInfo DiagramViewInfo { get { return ViewInfo; } }
        protected internal DiagramControlViewInfo ViewInfo {
            get {
                if(viewInfo == null)
                    viewInfo = CreateViewInfo();
                return viewInfo;
            }
        }
        protected internal DiagramController Controller {
            get {
                if(controller == null)
                    controller = CreateController();
                return controller;
            }
        }
        internal DiagramControlHandler Handler {
            get {
                if(handler == null)
                    handler = CreateDiagramHandler();
                return handler;
            }
        }
        internal DiagramRoot Root { get; }
        /// <summary>The adorner factory the diagram (or a derived control that implements IDiagramControl again) creates, made once.</summary>
        IAdornerFactory AdornerFactory {
            get {
                if(adornerFactory == null)
                    adornerFactory = ((IDiagramControl)this).CreateAdornerFactory();
                return adornerFactory;
            }
        }

        protected virtual DiagramOptionsView CreateOptionsView() {
            return new DiagramOptionsView(this);
        }
        protected virtual DiagramOptionsBehavior CreateOptionsBehavior() {
            return new DiagramOptionsBehavior(this);
        }
        protected virtual DiagramController CreateController() {
            return new DiagramController(this);
        }
        protected virtual DiagramControlHandler CreateDiagramHandler() {
            return new DiagramControlHandler(this);
        }
        protected virtual DiagramControlViewInfo CreateViewInfo() {
            return new DiagramControlViewInfo(this);
        }
        /// <summary>The shape that DiagramItemFactory.CreateShape returns for this diagram.</summary>
        protected virtual DiagramShape CreateShape() {
            return new DiagramShape();
        }
        IAdornerFactory IDiagramControl.CreateAdornerFactory() {
            return new DiagramAdornerFactory(this);
        }

        /// <summary>Lays the diagram out again and repaints it.</summary>
        protected internal void LayoutChanged() {
            Invalidate();
        }
        /// <summary>Shows the page at its natural size: with CanvasSizeMode.Fill the page is the client area, so scale 1 at the origin.</summary>
        public void FitToPage() {
            OptionsView.ZoomFactor = 1f;
            DiagramViewInfo.Origin = PointF.Empty;
            LayoutChanged();
        }
        public void DeleteItems(IEnumerable<DiagramItem> items) {
            var itemsToDelete = items.Cast<IDiagramItem>().ToList();
            SelectionActions.Execute(this, t => AddRemoveDiagramItemActions.RemoveItems(t, this, itemsToDelete), TransactionContext.Undo, null, false, null);
        }
        /// <summary>Moves each item one step up in its container's z-order, as one undo step.</summary>
        public void BringItemsForward(IEnumerable<DiagramItem> items) {
            MoveItemsInZOrder(items, 1);
        }
        /// <summary>Moves each item one step down in its container's z-order, as one undo step.</summary>
        public void SendItemsBackward(IEnumerable<DiagramItem> items) {
            MoveItemsInZOrder(items, -1);
        }
        void MoveItemsInZOrder(IEnumerable<DiagramItem> items, int step) {
            var itemsToMove = items.Where(x => x != null && x.ParentItem is DiagramContainer).Distinct().ToList();
            Func<DiagramItem, int> indexInParent = x => ((DiagramContainer)x.ParentItem).Items.IndexOf(x);
            // The item nearest to the end it moves towards goes first, so neighbours that both move keep their order.
            var ordered = step > 0 ? itemsToMove.OrderByDescending(indexInParent) : itemsToMove.OrderBy(indexInParent);
            SelectionActions.Execute(this, t => {
                var transaction = DiagramTransaction.From(t);
                foreach(var item in ordered.ToList()) {
                    var owner = (DiagramContainer)item.ParentItem;
                    int index = owner.Items.IndexOf(item), newIndex = index + step;
                    if(newIndex < 0 || newIndex >= owner.Items.Count || itemsToMove.Contains(owner.Items[newIndex]))
                        continue;
                    transaction.Do(() => owner.Items.Move(index, newIndex), () => owner.Items.Move(newIndex, index));
                }
            }, TransactionContext.Undo, null, false, null);
        }
        /// <summary>
        /// The item at <paramref name="point"/> (display coordinates): the top-most item whose
        /// CustomHitTest result is true, testing an item before the items it contains. The default
        /// result is true for a shape whose bounds hold the point and false for a container, which
        /// is hit through its items.
        /// </summary>
        public DiagramItem CalcHitItem(PointF point) {
            return CalcHitItem(Root.Items, DiagramViewInfo.TransformToLogicPoint(point), point);
        }
        /// <summary>The item at the point among the items of <paramref name="container"/> (and theirs).</summary>
        internal DiagramItem CalcHitItem(DiagramContainer container, PointF point) {
            return CalcHitItem(container.Items, DiagramViewInfo.TransformToLogicPoint(point), point);
        }
        DiagramItem CalcHitItem(DiagramItemCollection items, PointF logicPoint, PointF point) {
            for(int i = items.Count - 1; i >= 0; i--) {
                var item = items[i];
                if(!item.Controller.IsVisible)
                    continue;
                var container = item as DiagramContainer;
                var args = new CustomHitTestEventArgs(item, point, container == null && item.ContainsLogicPoint(logicPoint));
                CustomHitTest?.Invoke(this, args);
                if(args.Result)
                    return item;
                if(container != null) {
                    var hitItem = CalcHitItem(container.Items, logicPoint, point);
                    if(hitItem != null)
                        return hitItem;
                }
            }
            return null;
        }

        protected virtual void OnSelectionChanged(DiagramSelectionChangedEventArgs e) {
            Invalidate();
        }
        void IDiagramControl.RaiseSelectionChanged() {
            OnSelectionChanged(new DiagramSelectionChangedEventArgs());
            RaiseCommandsRequerySuggested();
        }
        /// <summary>Called first when the control is disposed.</summary>
        protected virtual void OnBeforeDispose() {
        }
        protected override void Dispose(bool disposing) {
            if(disposing)
                OnBeforeDispose();
            base.Dispose(disposing);
        }

        void ISupportInitialize.BeginInit() {
        }
        void ISupportInitialize.EndInit() {
            LayoutChanged();
        }

        internal static DiagramControl FromCore(IDiagramControl diagram) {
            if(diagram == null)
                throw new ArgumentNullException(nameof(diagram));
            return (DiagramControl)diagram;
        }
        internal DiagramShape CreateShapeInstance() {
            return CreateShape();
        }
        internal bool IsItemSelected(DiagramItem item) {
            return selection.Contains(item);
        }
        internal void SetSelection(IEnumerable<DiagramItem> items) {
            var newSelection = items.Distinct().ToList();
            if(newSelection.SequenceEqual(selection))
                return;
            selection.Clear();
            selection.AddRange(newSelection);
            OnSelectionChanged(new DiagramSelectionChangedEventArgs());
            RaiseCommandsRequerySuggested();
        }
        internal void OnItemsCollectionChanged(ItemsChangedAction action) {
            if(action == ItemsChangedAction.Remove && selection.RemoveAll(x => x.GetDiagram() != this) > 0)
                OnSelectionChanged(new DiagramSelectionChangedEventArgs());
            ItemsChanged?.Invoke(this, new DiagramItemsChangedEventArgs(action));
            LayoutChanged();
        }
        internal void RaiseCommandsRequerySuggested() {
            commandsRequerySuggested?.Invoke(this, EventArgs.Empty);
        }
        internal void RaiseQueryItemsModifySelectionMode(DiagramQueryItemsModifySelectionModeEventArgs e) {
            QueryItemsModifySelectionMode?.Invoke(this, e);
        }
        internal void RaiseItemsMoving(DiagramItemsMovingEventArgs e) {
            ItemsMoving?.Invoke(this, e);
        }
        /// <summary>Runs a built-in command through its registered handler, then repaints; false when it cannot execute.</summary>
        internal bool ExecuteCommand(DiagramCommandBase command) {
            if(!Commands.Execute(command, null))
                return false;
            LayoutChanged();
            return true;
        }

        protected override void OnMouseDown(MouseEventArgs e) {
            Handler.OnMouseDown(e);
            base.OnMouseDown(e);
        }
        protected override void OnMouseMove(MouseEventArgs e) {
            Handler.OnMouseMove(e);
            base.OnMouseMove(e);
        }
        protected override void OnMouseUp(MouseEventArgs e) {
            Handler.OnMouseUp(e);
            base.OnMouseUp(e);
        }
        protected override void OnKeyDown(KeyEventArgs e) {
            if(Handler.OnKeyDown(e))
                e.Handled = true;
            base.OnKeyDown(e);
        }

        protected override void OnPaint(PaintEventArgs e) {
            var graphics = e.Graphics;
            graphics.Clear(BackColor);
            if(OptionsView.ShowGrid)
                DrawGrid(graphics);
            CustomDrawBackground?.Invoke(this, new CustomDrawBackgroundEventArgs(graphics, ClientRectangle));
            foreach(var item in Root.Items.ToList())
                DrawItem(graphics, item);
            DrawSelection(graphics);
            base.OnPaint(e);
        }
        /// <summary>A line every cell of the measure unit (one logical unit without one), a darker one every fourth; cells under 4 pixels are merged.</summary>
        void DrawGrid(Graphics graphics) {
            float zoom = OptionsView.ZoomFactor;
            double cell = OptionsView.MeasureUnit != null && OptionsView.MeasureUnit.GridCellSize > 0 ? OptionsView.MeasureUnit.GridCellSize : 1d;
            while(cell * zoom < 4)
                cell *= 2;
            var origin = ViewInfo.Origin;
            float step = (float)(cell * zoom);
            using(var minorPen = new Pen(Color.FromArgb(232, 232, 232)))
            using(var majorPen = new Pen(Color.FromArgb(205, 205, 205))) {
                int first = (int)Math.Floor(-origin.X / step), last = (int)Math.Ceiling((ClientSize.Width - origin.X) / step);
                for(int i = first; i <= last; i++) {
                    float x = origin.X + i * step;
                    graphics.DrawLine(i % 4 == 0 ? majorPen : minorPen, x, 0, x, ClientSize.Height);
                }
                first = (int)Math.Floor(-origin.Y / step);
                last = (int)Math.Ceiling((ClientSize.Height - origin.Y) / step);
                for(int i = first; i <= last; i++) {
                    float y = origin.Y + i * step;
                    graphics.DrawLine(i % 4 == 0 ? majorPen : minorPen, 0, y, ClientSize.Width, y);
                }
            }
        }
        /// <summary>Draws a visible item in its own coordinates (CustomDrawItem first, the item's view unless handled), then the items it holds.</summary>
        void DrawItem(Graphics graphics, DiagramItem item) {
            if(!item.Controller.IsVisible)
                return;
            var state = graphics.Save();
            ViewInfo.ApplyItemTransform(graphics, item);
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            var args = new CustomDrawItemEventArgs(item, graphics, mode => DrawItemView(graphics, item));
            CustomDrawItem?.Invoke(this, args);
            if(!args.Handled)
                DrawItemView(graphics, item);
            graphics.Restore(state);
            var container = item as DiagramContainer;
            if(container != null)
                foreach(var child in container.Items.ToList())
                    DrawItem(graphics, child);
        }
        void DrawItemView(Graphics graphics, DiagramItem item) {
            var view = item.CreateItemView(ViewInfo);
            if(view == null)
                return;
            var state = graphics.Save();
            view.Draw(graphics, item.Size);
            graphics.Restore(state);
        }
        void DrawSelection(Graphics graphics) {
            var selectedItems = SelectedItems.Where(x => !(x is DiagramRoot)).ToList();
            var factory = AdornerFactory as DiagramAdornerFactory;
            if(selectedItems.Count == 0 || factory == null)
                return;
            var adorner = factory.CreateSelectionAdorner(new DefaultSelectionLayerHandler(), null, new SizeF(7, 7), selectedItems.Count > 1, new RotationGripViewInfo(), null);
            var state = graphics.Save();
            using(var cache = new GraphicsCache(graphics))
                adorner.Draw(cache, ViewInfo);
            graphics.Restore(state);
        }
    }
}
