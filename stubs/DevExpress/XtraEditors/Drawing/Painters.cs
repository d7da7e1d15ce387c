// Stand-in for DevExpress.XtraEditors.Drawing, written from this program's calls only; not the vendor's code.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors.Drawing {
    /// <summary>The paint info of one editor button.</summary>
    public class EditorButtonObjectInfoArgs : ObjectInfoArgs {
        public EditorButtonObjectInfoArgs(EditorButton button) : this(button, null) {
        }
        public EditorButtonObjectInfoArgs(EditorButton button, AppearanceObject appearance) {
            Button = button;
            Appearance = appearance;
        }
        public EditorButtonObjectInfoArgs(EditorButton button, AppearanceObject appearance, bool isStandalone) : this(button, appearance) {
        }
        public EditorButtonObjectInfoArgs(GraphicsCache cache, EditorButton button, AppearanceObject appearance) : this(button, appearance) {
            Cache = cache;
        }
        internal EditorButton Button { get; private set; }
        internal AppearanceObject Appearance { get; private set; }
    }

    public class ControlGraphicsInfoArgs {
        public ControlGraphicsInfoArgs(BaseEditViewInfo viewInfo, GraphicsCache cache, Rectangle bounds) {
            ViewInfo = viewInfo;
            Cache = cache;
            Bounds = bounds;
        }
        internal BaseEditViewInfo ViewInfo { get; private set; }
        internal GraphicsCache Cache { get; private set; }
        internal Rectangle Bounds { get; private set; }
    }

    /// <summary>Draws an editor from its view info: the buttons, and the value as text when no text box shows it.</summary>
    public class BaseEditPainter {
        public virtual void Draw(ControlGraphicsInfoArgs info) {
            Graphics g = info.Cache.Graphics;
            ButtonEditViewInfo buttonInfo = info.ViewInfo as ButtonEditViewInfo;
            if(buttonInfo != null) {
                foreach(EditorButtonObjectInfoArgs button in buttonInfo.ButtonInfos)
                    DrawButton(g, button);
            }
            if(info.ViewInfo.EditValue != null) {
                AppearanceObject appearance = info.ViewInfo.PaintAppearance;
                Rectangle textRect = buttonInfo != null ? buttonInfo.MaskBoxRect : info.ViewInfo.ContentRect;
                using(StringFormat format = appearance.GetStringFormat())
                    g.DrawString(info.ViewInfo.EditValue.ToString(), appearance.GetFont(), appearance.GetForeBrush(info.Cache), textRect, format);
            }
        }
        static void DrawButton(Graphics g, EditorButtonObjectInfoArgs button) {
            if(button.Bounds.Width <= 0 || button.Bounds.Height <= 0)
                return;
            ButtonState state = (button.State & ObjectState.Disabled) != 0 ? ButtonState.Inactive
                : (button.State & ObjectState.Pressed) != 0 ? ButtonState.Pushed : ButtonState.Flat;
            ControlPaint.DrawButton(g, button.Bounds, state);
            Image image = button.Button.ImageOptions.Image;
            if(image != null)
                g.DrawImage(image, PlacementHelper.Arrange(image.Size, button.Bounds, ContentAlignment.MiddleCenter));
            else if(!string.IsNullOrEmpty(button.Button.Caption))
                TextRenderer.DrawText(g, button.Button.Caption, SystemFonts.DefaultFont, button.Bounds, SystemColors.ControlText);
        }
    }

    /// <summary>Draws the check box: checked for true, grayed for null, empty otherwise.</summary>
    public class CheckEditPainter : BaseEditPainter {
        public override void Draw(ControlGraphicsInfoArgs info) {
            CheckEditViewInfo viewInfo = info.ViewInfo as CheckEditViewInfo;
            if(viewInfo == null || viewInfo.CheckRect.Width <= 0)
                return;
            object value = viewInfo.EditValue;
            ButtonState state = value is bool && (bool)value ? ButtonState.Checked : ButtonState.Normal;
            if(value == null)
                ControlPaint.DrawMixedCheckBox(info.Cache.Graphics, viewInfo.CheckRect, ButtonState.Checked);
            else
                ControlPaint.DrawCheckBox(info.Cache.Graphics, viewInfo.CheckRect, state);
        }
    }

    /// <summary>
    /// Draws the picture centered in the content: the editor's SvgImage rendered to fit with the
    /// view info's palette, else a raster EditValue, else the NullText.
    /// </summary>
    sealed class PictureEditPainter : BaseEditPainter {
        public override void Draw(ControlGraphicsInfoArgs info) {
            Graphics g = info.Cache.Graphics;
            Rectangle content = info.ViewInfo.ContentRect;
            PictureEditViewInfo viewInfo = info.ViewInfo as PictureEditViewInfo;
            PictureEdit edit = info.ViewInfo.Item.OwnerEdit as PictureEdit;
            if(edit != null && edit.SvgImage != null && content.Width > 0 && content.Height > 0) {
                using(Image rendered = edit.SvgImage.Render(content.Size, viewInfo != null ? viewInfo.SvgPalette : null))
                    g.DrawImage(rendered, PlacementHelper.Arrange(rendered.Size, content, ContentAlignment.MiddleCenter));
                return;
            }
            Image image = info.ViewInfo.EditValue as Image;
            if(image != null) {
                g.DrawImage(image, PlacementHelper.Arrange(image.Size, content, ContentAlignment.MiddleCenter));
                return;
            }
            string nullText = (info.ViewInfo.Item as DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit)?.NullText;
            if(!string.IsNullOrEmpty(nullText))
                TextRenderer.DrawText(g, nullText, info.ViewInfo.PaintAppearance.GetFont(), content, SystemColors.GrayText,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
        }
    }
}
