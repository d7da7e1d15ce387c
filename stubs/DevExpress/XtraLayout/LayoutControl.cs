// Stand-in for DevExpress.XtraLayout.LayoutControl, written from this program's calls only; not the vendor's code.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout.Utils;

namespace DevExpress.XtraLayout {
    public class OptionsCustomizationForm {
        public Rectangle DesignTimeCustomizationFormPositionAndSize { get; set; }
    }

    public class LayoutControlOptionsView {
        public bool UseParentAutoScaleFactor { get; set; }
    }

    /// <summary>
    /// Places its controls by the items of Root: each control fills its item's rectangle less the
    /// item padding; items set to LayoutVisibility.Never, or with ContentVisible off, hide theirs.
    /// </summary>
    public class LayoutControl : ContainerControl, ISupportInitialize, IStyleController {
        LayoutControlGroup root;
        int initCount;

        public LayoutControl() {
            OptionsCustomizationForm = new OptionsCustomizationForm();
            OptionsView = new LayoutControlOptionsView();
            Root = new LayoutControlGroup();
        }

        public OptionsCustomizationForm OptionsCustomizationForm { get; private set; }
        public LayoutControlOptionsView OptionsView { get; private set; }
        public LayoutControlGroup Root {
            get { return root; }
            set {
                if(root != null)
                    root.OwnerCore = null;
                root = value;
                if(root != null)
                    root.OwnerCore = this;
                PerformLayout();
            }
        }

        /// <summary>Adds an item holding the control at the bottom of Root and returns it.</summary>
        public LayoutControlItem AddItem(string text, Control control) {
            var item = new LayoutControlItem { Text = text };
            int bottom = Root.Items.Select(i => i.Bounds.Bottom).DefaultIfEmpty(0).Max();
            Size preferred = control.Size + new Size(item.Padding.Left + item.Padding.Right, item.Padding.Top + item.Padding.Bottom);
            item.Location = new Point(0, bottom);
            item.Size = new Size(Math.Max(preferred.Width, Root.Size.Width), preferred.Height);
            Root.AddItem(item);
            if(control.Parent != this)
                Controls.Add(control);
            item.Control = control;
            return item;
        }
        public override Size GetPreferredSize(Size proposedSize) {
            return Root == null ? base.GetPreferredSize(proposedSize) : Root.Size;
        }
        protected override void OnLayout(LayoutEventArgs levent) {
            base.OnLayout(levent);
            if(initCount > 0 || Root == null)
                return;
            foreach(var arranged in Arrange(Root, Point.Empty, true)) {
                LayoutControlItem controlItem = arranged.Item as LayoutControlItem;
                if(controlItem == null || controlItem.Control == null)
                    continue;
                controlItem.Control.Bounds = arranged.Bounds;
                controlItem.Control.Visible = arranged.Visible && controlItem.ContentVisible;
            }
            Invalidate();
        }
        /// <summary>Label items draw their image, and their text under it when it is visible.</summary>
        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            if(initCount > 0 || Root == null)
                return;
            foreach(var arranged in Arrange(Root, Point.Empty, true).Where(a => a.Visible && a.Item is SimpleLabelItem)) {
                Rectangle bounds = arranged.Bounds;
                if(arranged.Item.TextVisible && !string.IsNullOrEmpty(arranged.Item.Text)) {
                    Rectangle textBounds = new Rectangle(bounds.X, bounds.Bottom - Font.Height, bounds.Width, Font.Height);
                    TextRenderer.DrawText(e.Graphics, arranged.Item.Text, Font, textBounds, ForeColor, TextFormatFlags.HorizontalCenter);
                    bounds.Height -= Font.Height;
                }
                Image image = arranged.Item.ViewInfo.LabelAppearance.GetImage(DevExpress.Utils.Drawing.ObjectState.Normal);
                if(image != null)
                    e.Graphics.DrawImage(image, bounds.X + (bounds.Width - image.Width) / 2, bounds.Y + (bounds.Height - image.Height) / 2, image.Width, image.Height);
            }
        }
        /// <summary>The items of the group with their content rectangles (less the item padding), groups flattened.</summary>
        IEnumerable<(BaseLayoutItem Item, Rectangle Bounds, bool Visible)> Arrange(LayoutControlGroup group, Point origin, bool visible) {
            Utils.Padding padding = group.ContentPadding;
            Point content = new Point(origin.X + group.Location.X + padding.Left, origin.Y + group.Location.Y + padding.Top);
            if(group == Root)
                content = new Point(padding.Left, padding.Top);
            foreach(BaseLayoutItem item in group.Items) {
                bool itemVisible = visible && item.Visibility != LayoutVisibility.Never;
                LayoutControlGroup child = item as LayoutControlGroup;
                if(child != null) {
                    foreach(var arranged in Arrange(child, content, itemVisible))
                        yield return arranged;
                    continue;
                }
                Utils.Padding itemPadding = item.Padding;
                Rectangle bounds = new Rectangle(content.X + item.Location.X + itemPadding.Left, content.Y + item.Location.Y + itemPadding.Top,
                    Math.Max(0, item.Size.Width - itemPadding.Left - itemPadding.Right), Math.Max(0, item.Size.Height - itemPadding.Top - itemPadding.Bottom));
                yield return (item, bounds, itemVisible);
            }
        }
        void ISupportInitialize.BeginInit() {
            initCount++;
        }
        void ISupportInitialize.EndInit() {
            if(initCount > 0 && --initCount == 0)
                PerformLayout();
        }
    }
}
