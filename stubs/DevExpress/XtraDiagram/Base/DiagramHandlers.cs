// Stand-in for DevExpress.XtraDiagram.Base handlers, written from this program's calls only; not the vendor's code.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;

namespace DevExpress.XtraDiagram.Base {
    /// <summary>
    /// Handles the mouse and keyboard input of a diagram. A press selects the item under the
    /// pointer (the one CustomHitTest settles; a press on an item inside a container that is
    /// selected, or holds the selection, selects that inner item); a drag moves the selection by
    /// whole grid cells and becomes one undo step; Ctrl+Z and Ctrl+Y run the Undo and Redo
    /// commands.
    /// </summary>
    public class DiagramControlHandler {
        Point pressPoint;
        List<DiagramItem> itemsToMove;
        Dictionary<DiagramItem, RectangleF> startBounds;
        bool moving;

        public DiagramControlHandler(DiagramControl diagram) {
            Diagram = diagram;
        }

        internal DiagramControl Diagram { get; }

        internal void OnMouseDown(MouseEventArgs e) {
            if(Diagram.CanFocus)
                Diagram.Focus();
            itemsToMove = null;
            moving = false;
            if(e.Button != MouseButtons.Left && e.Button != MouseButtons.Right)
                return;
            var hitItem = Diagram.CalcHitItem(e.Location);
            var container = hitItem as DiagramContainer;
            bool holdsSelection = container != null && (container.IsSelected || container.Items.Any(x => x.IsSelected));
            if(e.Button == MouseButtons.Right) {
                // A right press keeps a selection it falls on, so the context menu acts on it.
                if(hitItem == null || !hitItem.IsSelected && !holdsSelection)
                    Select(hitItem);
                return;
            }
            if(holdsSelection) {
                var innerItem = Diagram.CalcHitItem(container, e.Location);
                if(innerItem != null)
                    hitItem = innerItem;
            }
            Select(hitItem);
            if(hitItem != null) {
                pressPoint = e.Location;
                itemsToMove = GetItemsToMove();
                startBounds = itemsToMove.ToDictionary(x => x, x => x.Bounds);
            }
        }
        void Select(DiagramItem hitItem) {
            var args = new DiagramQueryItemsModifySelectionModeEventArgs(ModifySelectionMode.ReplaceSelection);
            Diagram.RaiseQueryItemsModifySelectionMode(args);
            // ReplaceSelection is the one mode: the item alone, or, on empty space, the page (the
            // root) unless the diagram allows an empty selection.
            if(hitItem == null && !Diagram.OptionsBehavior.AllowEmptySelection)
                hitItem = Diagram.Root;
            Diagram.SetSelection(hitItem == null ? new DiagramItem[0] : new[] { hitItem });
        }
        /// <summary>
        /// The selected items that a drag moves: an item that may not move on its own (CanMove, or
        /// its container's ItemsCanMove) hands the move to its container when that container is
        /// dragged by any point.
        /// </summary>
        List<DiagramItem> GetItemsToMove() {
            var result = new List<DiagramItem>();
            foreach(var selected in Diagram.SelectedItems) {
                var item = selected;
                while(item != null && !(item is DiagramRoot)) {
                    var owner = item.ParentItem as DiagramContainer;
                    bool ownerAllows = owner == null || owner is DiagramRoot || owner.ItemsCanMove;
                    if(item.CanMove && ownerAllows) {
                        result.Add(item);
                        break;
                    }
                    item = owner != null && !(owner is DiagramRoot) && owner.DragMode == ContainerDragMode.ByAnyPoint ? owner : null;
                }
            }
            return result.Distinct().ToList();
        }
        internal void OnMouseMove(MouseEventArgs e) {
            if(itemsToMove == null || itemsToMove.Count == 0 || (e.Button & MouseButtons.Left) == 0)
                return;
            float zoom = Diagram.OptionsView.ZoomFactor;
            var delta = new PointF(e.X - pressPoint.X, e.Y - pressPoint.Y);
            if(!moving) {
                double threshold = Math.Max(Diagram.OptionsBehavior.MinDragDistance * zoom, 2d);
                if(Math.Abs(delta.X) < threshold && Math.Abs(delta.Y) < threshold)
                    return;
                moving = true;
            }
            var offset = GetLogicalOffset(delta, zoom);
            foreach(var item in itemsToMove) {
                var bounds = startBounds[item];
                bounds.Offset(offset);
                item.Bounds = bounds;
            }
        }
        internal void OnMouseUp(MouseEventArgs e) {
            if(!moving || e.Button != MouseButtons.Left) {
                if(e.Button == MouseButtons.Left)
                    itemsToMove = null;
                return;
            }
            moving = false;
            var items = itemsToMove;
            itemsToMove = null;
            var offset = GetLogicalOffset(new PointF(e.X - pressPoint.X, e.Y - pressPoint.Y), Diagram.OptionsView.ZoomFactor);
            foreach(var item in items)
                item.Bounds = startBounds[item];
            if(offset.IsEmpty)
                return;
            SelectionActions.Execute(Diagram, t => {
                foreach(var item in items) {
                    var bounds = startBounds[item];
                    bounds.Offset(offset);
                    DiagramPropertyActions.SetItemProperty(t, item, bounds, TypeDescriptor.GetProperties(item)["Bounds"]);
                }
            }, TransactionContext.Undo, null, false, null);
            Diagram.RaiseItemsMoving(new DiagramItemsMovingEventArgs(DiagramActionStage.Finished, items.Select(x => new MovingItem(x)).ToList()));
        }
        /// <summary>The pointer's move in logical units, rounded to whole grid cells of the measure unit.</summary>
        PointF GetLogicalOffset(PointF displayDelta, float zoom) {
            var offset = new PointF(displayDelta.X / zoom, displayDelta.Y / zoom);
            var unit = Diagram.OptionsView.MeasureUnit;
            if(unit != null && unit.GridCellSize > 0) {
                float cell = (float)unit.GridCellSize;
                offset = new PointF((float)Math.Round(offset.X / cell) * cell, (float)Math.Round(offset.Y / cell) * cell);
            }
            return offset;
        }
        internal bool OnKeyDown(KeyEventArgs e) {
            if(e.KeyCode == Keys.Z && e.Control && !e.Shift)
                return Diagram.ExecuteCommand(DiagramCommandsBase.UndoCommand);
            if(e.KeyCode == Keys.Y && e.Control || e.KeyCode == Keys.Z && e.Control && e.Shift)
                return Diagram.ExecuteCommand(DiagramCommandsBase.RedoCommand);
            return false;
        }
    }

    /// <summary>The input handler of the selection layer.</summary>
    public class DefaultSelectionLayerHandler {
    }
}
