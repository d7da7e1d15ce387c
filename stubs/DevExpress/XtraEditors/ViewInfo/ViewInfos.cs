// Stand-in for DevExpress.XtraEditors.ViewInfo, written from this program's calls only; not the vendor's code.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Design;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.ViewInfo {
    // 0: the point is on no part of the editor.
    public enum EditHitTest {
        CheckBox = 1,
        Button = 2
    }

    public class EditHitInfo {
        internal EditHitInfo(EditHitTest hitTest) {
            HitTest = hitTest;
        }
        public EditHitTest HitTest { get; private set; }
    }

    /// <summary>
    /// Where the parts of an editor go inside Bounds, and its state (value, mouse) for painting.
    /// CalcViewInfo recomputes it.
    /// </summary>
    public class BaseEditViewInfo {
        public BaseEditViewInfo(RepositoryItem item) {
            Item = item;
        }

        public RepositoryItem Item { get; private set; }
        public Rectangle Bounds { get; set; }
        public Rectangle ContentRect { get; protected set; }
        public Point MousePosition { get; set; }
        public MouseButtons MouseButtons { get; set; }
        public object EditValue { get; set; }
        public DetailLevel DetailLevel { get; set; }
        public AppearanceObject PaintAppearance { get { return Item.Appearance; } }

        /// <summary>Clears the value and the mouse state.</summary>
        public virtual void Reset() {
            EditValue = null;
            MousePosition = new Point(-10000, -10000);
            MouseButtons = MouseButtons.None;
        }
        public void CalcViewInfo() {
            CalcViewInfo(null);
        }
        public virtual void CalcViewInfo(Graphics g) {
            Padding padding = Item.Padding;
            ContentRect = new Rectangle(Bounds.X + padding.Left, Bounds.Y + padding.Top,
                Math.Max(0, Bounds.Width - padding.Horizontal), Math.Max(0, Bounds.Height - padding.Vertical));
        }
        public virtual EditHitInfo CalcHitInfo(Point point) {
            return new EditHitInfo(default(EditHitTest));
        }
    }

    /// <summary>Lays out the visible buttons: left ones from the left edge, the others from the right.</summary>
    public class ButtonEditViewInfo : BaseEditViewInfo {
        readonly List<EditorButtonObjectInfoArgs> buttonInfos = new List<EditorButtonObjectInfoArgs>();

        public ButtonEditViewInfo(RepositoryItem item) : base(item) {
        }

        public Rectangle MaskBoxRect { get; private set; }
        internal IList<EditorButtonObjectInfoArgs> ButtonInfos { get { return buttonInfos; } }
        protected virtual Padding MaskBoxPadding { get { return new Padding(2, 0, 2, 0); } }

        public EditorButtonObjectInfoArgs ButtonInfoByButton(EditorButton button) {
            return buttonInfos.FirstOrDefault(x => x.Button == button);
        }
        public override void CalcViewInfo(Graphics g) {
            base.CalcViewInfo(g);
            UpdateContentRectByFocusRect();
            buttonInfos.Clear();
            Rectangle rest = ContentRect;
            RepositoryItemButtonEdit buttonItem = Item as RepositoryItemButtonEdit;
            if(buttonItem != null) {
                int index = 0;
                foreach(EditorButton button in buttonItem.Buttons) {
                    if(!button.Visible) {
                        index++;
                        continue;
                    }
                    int width = Math.Min(rest.Width, button.Width > 0 ? button.Width : rest.Height);
                    EditorButtonObjectInfoArgs info = CreateButtonInfo(button, index++);
                    if(button.IsLeft) {
                        info.Bounds = new Rectangle(rest.Left, rest.Top, width, rest.Height);
                        rest = Rectangle.FromLTRB(rest.Left + width, rest.Top, rest.Right, rest.Bottom);
                    }
                    else {
                        info.Bounds = new Rectangle(rest.Right - width, rest.Top, width, rest.Height);
                        rest = Rectangle.FromLTRB(rest.Left, rest.Top, rest.Right - width, rest.Bottom);
                    }
                    buttonInfos.Add(info);
                }
            }
            foreach(EditorButtonObjectInfoArgs info in buttonInfos)
                info.State = CalcButtonState(info);
            Padding padding = MaskBoxPadding;
            MaskBoxRect = Rectangle.FromLTRB(rest.Left + padding.Left, rest.Top + padding.Top, Math.Max(rest.Left + padding.Left, rest.Right - padding.Right), Math.Max(rest.Top + padding.Top, rest.Bottom - padding.Bottom));
        }
        ObjectState CalcButtonState(EditorButtonObjectInfoArgs info) {
            if(!info.Button.Enabled)
                return ObjectState.Disabled;
            if(!info.Bounds.Contains(MousePosition))
                return ObjectState.Normal;
            return (MouseButtons & MouseButtons.Left) != 0 ? ObjectState.Hot | ObjectState.Pressed : ObjectState.Hot;
        }
        /// <summary>Leaves a pixel round the content for the focus rectangle.</summary>
        protected virtual void UpdateContentRectByFocusRect() {
            Rectangle r = ContentRect;
            r.Inflate(-1, -1);
            ContentRect = r;
        }
        protected virtual EditorButtonObjectInfoArgs CreateButtonInfo(EditorButton button, int index) {
            return CreateButtonInfoInstance(button);
        }
        protected virtual EditorButtonObjectInfoArgs CreateButtonInfoInstance(EditorButton button) {
            return new EditorButtonObjectInfoArgs(button, PaintAppearance);
        }
        public override EditHitInfo CalcHitInfo(Point point) {
            return new EditHitInfo(buttonInfos.Any(x => x.Bounds.Contains(point)) ? EditHitTest.Button : default(EditHitTest));
        }
    }

    public class SearchControlViewInfo : ButtonEditViewInfo {
        public SearchControlViewInfo(RepositoryItem item) : base(item) {
        }
    }

    /// <summary>The check box sits at the left of the content, as a square of the system check size.</summary>
    public class CheckEditViewInfo : BaseEditViewInfo {
        public CheckEditViewInfo(RepositoryItem item) : base(item) {
        }

        internal Rectangle CheckRect { get; private set; }

        public override void CalcViewInfo(Graphics g) {
            base.CalcViewInfo(g);
            // This stub centres the check box in the content, whatever the item's glyph alignment,
            // as a square whose side is 13 pixels or the content's width or height if smaller;
            // DevExpress places the check box by the item's glyph alignment.
            int size = Math.Min(13, Math.Min(ContentRect.Width, ContentRect.Height));
            CheckRect = new Rectangle(ContentRect.X + (ContentRect.Width - size) / 2, ContentRect.Y + (ContentRect.Height - size) / 2, size, size);
        }
        public override EditHitInfo CalcHitInfo(Point point) {
            return new EditHitInfo(CheckRect.Contains(point) ? EditHitTest.CheckBox : default(EditHitTest));
        }
    }

    public class PictureEditViewInfo : BaseEditViewInfo {
        public PictureEditViewInfo(RepositoryItem item) : base(item) {
        }
        /// <summary>The palette the SVG image is drawn with; null means the skin's colours.</summary>
        protected virtual ISvgPaletteProvider GetSvgPalette() {
            return null;
        }
        internal ISvgPaletteProvider SvgPalette { get { return GetSvgPalette(); } }
    }
}
