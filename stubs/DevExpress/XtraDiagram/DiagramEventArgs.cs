// Stand-in for DevExpress.XtraDiagram event arguments, written from this program's calls only; not the vendor's code.
using System;
using System.Collections.Generic;
using System.Drawing;
using DevExpress.Diagram.Core;

namespace DevExpress.XtraDiagram {
    /// <summary>Asks whether <see cref="Item"/> is hit at the display point <see cref="Point"/>; Result holds the default answer and may be changed.</summary>
    public class CustomHitTestEventArgs : EventArgs {
        internal CustomHitTestEventArgs(DiagramItem item, PointF point, bool result) {
            Item = item;
            Point = point;
            Result = result;
        }

        public DiagramItem Item { get; }
        public PointF Point { get; }
        public bool Result { get; set; }
    }

    public enum CustomDrawItemMode {
        All
    }

    /// <summary>Lets a handler draw an item; Handled stops the default drawing.</summary>
    public class CustomDrawItemEventArgs : EventArgs {
        readonly Action<CustomDrawItemMode> defaultDraw;

        internal CustomDrawItemEventArgs(DiagramItem item, Graphics graphics, Action<CustomDrawItemMode> defaultDraw) {
            Item = item;
            Graphics = graphics;
            this.defaultDraw = defaultDraw;
        }

        public DiagramItem Item { get; }
        public Graphics Graphics { get; }
        public bool Handled { get; set; }

        /// <summary>Draws the item the way the diagram would.</summary>
        public void DefaultDraw(CustomDrawItemMode mode) {
            defaultDraw(mode);
        }
    }

    /// <summary>Lets a handler draw the background; ViewportBounds is the visible area in display coordinates.</summary>
    public class CustomDrawBackgroundEventArgs : EventArgs {
        internal CustomDrawBackgroundEventArgs(Graphics graphics, RectangleF viewportBounds) {
            Graphics = graphics;
            ViewportBounds = viewportBounds;
        }

        public Graphics Graphics { get; }
        public RectangleF ViewportBounds { get; }
    }

    public class DiagramItemsChangedEventArgs : EventArgs {
        internal DiagramItemsChangedEventArgs(ItemsChangedAction action) {
            Action = action;
        }

        public ItemsChangedAction Action { get; }
    }

    /// <summary>An item being moved by the user.</summary>
    public class MovingItem {
        internal MovingItem(DiagramItem item) {
            Item = item;
        }

        public DiagramItem Item { get; }
    }

    public class DiagramItemsMovingEventArgs : EventArgs {
        internal DiagramItemsMovingEventArgs(DiagramActionStage stage, IReadOnlyList<MovingItem> items) {
            Stage = stage;
            Items = items;
        }

        public DiagramActionStage Stage { get; }
        public IReadOnlyList<MovingItem> Items { get; }
    }

    /// <summary>Asks how a click changes the selection.</summary>
    public class DiagramQueryItemsModifySelectionModeEventArgs : EventArgs {
        internal DiagramQueryItemsModifySelectionModeEventArgs(ModifySelectionMode modifySelectionMode) {
            ModifySelectionMode = modifySelectionMode;
        }

        public ModifySelectionMode ModifySelectionMode { get; set; }
    }

    public class DiagramSelectionChangedEventArgs : EventArgs {
        internal DiagramSelectionChangedEventArgs() { }
    }
}
