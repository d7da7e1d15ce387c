// Stand-in for DevExpress.XtraEditors.Drawing, written from this program's calls only; not the vendor's code.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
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
        /// <summary>
        /// Draws with ControlPaint, GDI+ and system colours and draws no editor background or
        /// border, unlike DevExpress, whose painters draw the editor from the active skin.
        /// </summary>
        public virtual void Draw(ControlGraphicsInfoArgs info) {
            Graphics g = info.Cache.Graphics;
            ButtonEditViewInfo buttonInfo = info.ViewInfo as ButtonEditViewInfo;
            if(buttonInfo != null) {
                RepositoryItemButtonEdit item = buttonInfo.Item as RepositoryItemButtonEdit;
                bool flat = item != null && item.ButtonsStyle == BorderStyles.NoBorder;
                foreach(EditorButtonObjectInfoArgs button in buttonInfo.ButtonInfos)
                    DrawButton(g, button, flat, info.ViewInfo.PaintAppearance);
            }
            TextEdit textEdit = info.ViewInfo.Item.OwnerEdit as TextEdit;
            bool textBoxShows = textEdit != null && textEdit.IsMaskBoxVisible;
            if(info.ViewInfo.EditValue != null && !textBoxShows)
                DrawText(info, buttonInfo != null ? buttonInfo.MaskBoxRect : info.ViewInfo.ContentRect);
        }
        /// <summary>The value as text: the appearance's font, colour and alignment (Default and Center centre it vertically).</summary>
        static void DrawText(ControlGraphicsInfoArgs info, Rectangle textRect) {
            AppearanceObject appearance = info.ViewInfo.PaintAppearance;
            using(StringFormat format = appearance.GetStringFormat()) {
                VertAlignment vAlignment = appearance.TextOptions.VAlignment;
                format.LineAlignment = vAlignment == VertAlignment.Top ? StringAlignment.Near : StringAlignment.Center;
                format.Trimming = StringTrimming.EllipsisCharacter;
                format.FormatFlags |= StringFormatFlags.NoWrap;
                Font font = appearance.GetFont();
                info.Cache.Graphics.DrawString(info.ViewInfo.EditValue.ToString(), font, appearance.GetForeBrush(info.Cache), textRect, format);
                if(font != appearance.Font && font != Control.DefaultFont)
                    font.Dispose();
            }
        }
        /// <summary>
        /// A button: a flat one (NoBorder style) only shades when hot or pressed, others draw a
        /// button frame; then its image (the SVG image at SvgImageSize, else the raster image), else
        /// its caption, else the glyph of its kind.
        /// </summary>
        static void DrawButton(Graphics g, EditorButtonObjectInfoArgs button, bool flat, AppearanceObject appearance) {
            Rectangle bounds = button.Bounds;
            if(bounds.Width <= 0 || bounds.Height <= 0)
                return;
            bool disabled = (button.State & ObjectState.Disabled) != 0;
            bool pressed = (button.State & ObjectState.Pressed) != 0;
            bool hot = (button.State & ObjectState.Hot) != 0;
            if(flat) {
                if(!disabled && (pressed || hot)) {
                    using(var brush = new SolidBrush(Color.FromArgb(pressed ? 90 : 40, SystemColors.Highlight)))
                        g.FillRectangle(brush, bounds);
                }
            }
            else
                ControlPaint.DrawButton(g, bounds, disabled ? ButtonState.Inactive : pressed ? ButtonState.Pushed : ButtonState.Flat);
            EditorButton editorButton = button.Button;
            Image image = GetButtonImage(editorButton, bounds);
            if(image != null) {
                Rectangle imageBounds = PlacementHelper.Arrange(new Size(Math.Min(image.Width, bounds.Width), Math.Min(image.Height, bounds.Height)), bounds, ContentAlignment.MiddleCenter);
                if(disabled)
                    ControlPaint.DrawImageDisabled(g, image, imageBounds.X, imageBounds.Y, Color.Transparent);
                else
                    g.DrawImage(image, imageBounds);
                if(image != editorButton.ImageOptions.Image)
                    image.Dispose();
                return;
            }
            if(!string.IsNullOrEmpty(editorButton.Caption)) {
                TextRenderer.DrawText(g, editorButton.Caption, SystemFonts.DefaultFont, bounds, disabled ? SystemColors.GrayText : SystemColors.ControlText);
                return;
            }
            Color color = disabled ? SystemColors.GrayText : appearance != null && appearance.Options.UseForeColor ? appearance.ForeColor : SystemColors.ControlDarkDark;
            DrawGlyph(g, editorButton.Kind, bounds, color);
        }
        static Image GetButtonImage(EditorButton button, Rectangle bounds) {
            ImageOptions options = button.ImageOptions;
            if(options.SvgImage != null) {
                Size size = options.SvgImageSize.IsEmpty ? new Size(16, 16) : options.SvgImageSize;
                size = new Size(Math.Min(size.Width, bounds.Width), Math.Min(size.Height, bounds.Height));
                return options.SvgImage.Render(size, null);
            }
            return options.Image;
        }
        /// <summary>The predefined glyphs: a cross (Close), a magnifier (Glyph), three dots (Ellipsis), an arrow (others).</summary>
        static void DrawGlyph(Graphics g, ButtonPredefines kind, Rectangle bounds, Color color) {
            int size = Math.Max(4, Math.Min(bounds.Width, bounds.Height) / 2);
            Rectangle r = PlacementHelper.Arrange(new Size(size, size), bounds, ContentAlignment.MiddleCenter);
            SmoothingMode oldMode = g.SmoothingMode;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            using(var pen = new Pen(color, 1.5f))
            using(var brush = new SolidBrush(color)) {
                switch(kind) {
                    case ButtonPredefines.Close:
                        g.DrawLine(pen, r.Left, r.Top, r.Right, r.Bottom);
                        g.DrawLine(pen, r.Left, r.Bottom, r.Right, r.Top);
                        break;
                    case ButtonPredefines.Glyph:
                        int d = size * 2 / 3;
                        g.DrawEllipse(pen, r.Left, r.Top, d, d);
                        g.DrawLine(pen, r.Left + d * 0.85f, r.Top + d * 0.85f, r.Right, r.Bottom);
                        break;
                    case ButtonPredefines.Ellipsis:
                        float dot = Math.Max(2f, size / 5f);
                        for(int i = 0; i < 3; i++)
                            g.FillEllipse(brush, r.Left + i * (size - dot) / 2f, r.Top + (size - dot) / 2f, dot, dot);
                        break;
                    default:
                        g.FillPolygon(brush, new[] { new PointF(r.Left, r.Top + size / 3f), new PointF(r.Right, r.Top + size / 3f), new PointF(r.Left + size / 2f, r.Bottom - size / 4f) });
                        break;
                }
            }
            g.SmoothingMode = oldMode;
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
