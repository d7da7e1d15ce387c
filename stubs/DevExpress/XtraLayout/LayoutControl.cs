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
    /// Places its controls by the items of Root (LayoutCalculator): each control fills its item's
    /// rectangle less the item padding; items set to LayoutVisibility.Never, or with
    /// ContentVisible off, hide theirs. Its preferred size is the size Root needs.
    /// </summary>
    public class LayoutControl : ContainerControl, ISupportInitialize, IStyleController {
        LayoutControlGroup root;
        int initCount;
        Size lastRootSize;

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

        /// <summary>Adds an item holding the control (at its own size) at the bottom of Root and returns it.</summary>
        public LayoutControlItem AddItem(string text, Control control) {
            var item = new LayoutControlItem { Text = text };
            int bottom = Root.Items.Select(i => i.Bounds.Bottom).DefaultIfEmpty(0).Max();
            item.Location = new Point(0, bottom);
            item.Size = control.Size + new Size(item.Padding.Left + item.Padding.Right, item.Padding.Top + item.Padding.Bottom);
            Root.AddItem(item);
            if(control.Parent != this)
                Controls.Add(control);
            item.Control = control;
            return item;
        }
        /// <summary>The size Root needs for its items.</summary>
        public override Size GetPreferredSize(Size proposedSize) {
            if(Root == null)
                return base.GetPreferredSize(proposedSize);
            return LayoutCalculator.Calculate(Root).RootSize;
        }
        protected override void OnLayout(LayoutEventArgs levent) {
            base.OnLayout(levent);
            if(initCount > 0 || Root == null)
                return;
            var layout = LayoutCalculator.Calculate(Root);
            foreach(var arranged in layout.Items) {
                LayoutControlItem controlItem = arranged.Item as LayoutControlItem;
                if(controlItem == null || controlItem.Control == null)
                    continue;
                controlItem.Control.Bounds = arranged.ContentBounds;
                controlItem.Control.Visible = arranged.Visible && controlItem.ContentVisible;
            }
            Invalidate();
            // A parent that sizes itself to its content (an AutoSize form) follows a new size.
            if(layout.RootSize != lastRootSize) {
                lastRootSize = layout.RootSize;
                if(Parent != null && (AutoSize || Parent.AutoSize))
                    Parent.PerformLayout(this, "Bounds");
            }
        }
        /// <summary>Label items draw their image, and their text under it when it is visible.</summary>
        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            if(initCount > 0 || Root == null)
                return;
            foreach(var arranged in LayoutCalculator.Calculate(Root).Items.Where(a => a.Visible && a.Item is SimpleLabelItem)) {
                Rectangle bounds = arranged.ContentBounds;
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
        void ISupportInitialize.BeginInit() {
            initCount++;
        }
        void ISupportInitialize.EndInit() {
            if(initCount > 0 && --initCount == 0)
                PerformLayout();
        }
    }
}
