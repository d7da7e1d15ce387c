using System;
using System.Drawing;
using DevExpress.Utils.Svg;
using SvgIconBuilder.Components;

namespace SvgIconBuilder.Utils {
    /// <summary>
    /// Fits icon images to the surface viewport: a large (Center) icon fills the viewport, a small
    /// one (a corner badge) a quarter of it, both keeping their proportions.
    /// </summary>
    public static class SvgImageAdjustmentHelper {
        /// <summary>
        /// The viewport that Default mode uses while the surface has none yet.
        /// </summary>
        static readonly SizeF DefaultViewportSize = new SizeF(32, 32);

        /// <summary>
        /// The space between the drawn content and the view box edges, in image (view box) units.
        /// </summary>
        public static PaddingF GetImageContentPadding(SvgImage image) {
            var content = SvgImageEditingHelper.GetContentRect(image, false);
            if(content.IsEmpty)
                return new PaddingF(0f);
            return new PaddingF(
                content.Left - (float)image.OffsetX,
                (float)(image.OffsetX + image.Width) - content.Right,
                content.Top - (float)image.OffsetY,
                (float)(image.OffsetY + image.Height) - content.Bottom);
        }

        /// <summary>
        /// The factor that scales the image to fit its target: the viewport (the target size when
        /// given, else the current one; in Default mode the default size while there is none), or a
        /// quarter of it for a small icon. 1 when there is no viewport to fit.
        /// </summary>
        public static float GetFactorToScaleByViewport(SvgImage image, bool isLargeIcon, ViewPortMode viewPortMode, SizeF viewportSize = default(SizeF), SizeF? viewportTargetSize = null) {
            var target = GetTargetSize(isLargeIcon, viewPortMode, viewportTargetSize ?? viewportSize);
            var size = image.GetSize();
            if(target.IsEmpty || size.Width <= 0 || size.Height <= 0)
                return 1f;
            return Math.Min(target.Width / size.Width, target.Height / size.Height);
        }

        /// <summary>
        /// The size the image takes on the surface.
        /// </summary>
        public static SizeF GetPrefferedImageSize(SvgImage image, bool isLargeIcon, ViewPortMode viewPortMode, SizeF viewportSize) {
            var size = image.GetSize();
            float factor = GetFactorToScaleByViewport(image, isLargeIcon, viewPortMode, viewportSize);
            return new SizeF(size.Width * factor, size.Height * factor);
        }

        /// <summary>
        /// Sets the view box around the content so that, once the image is scaled to its target,
        /// the content keeps at least the padding given in viewport units, centred where the
        /// content is not of the target's proportions.
        /// </summary>
        public static void SetImageContentPadding(PaddingF padding, ref SvgImage image, bool isLargeIcon, ViewPortMode viewPortMode, SizeF viewportTargetSize) {
            SvgImageEditingHelper.EnsureViewBox(ref image);
            var content = SvgImageEditingHelper.GetContentRect(image, false);
            var target = GetTargetSize(isLargeIcon, viewPortMode, viewportTargetSize);
            if(content.IsEmpty || target.IsEmpty)
                return;
            // The content scale that fits the content into the target less the padding.
            float scale = Math.Min(
                (target.Width - padding.Left - padding.Right) / content.Width,
                (target.Height - padding.Top - padding.Bottom) / content.Height);
            if(scale <= 0 || float.IsInfinity(scale))
                return;
            // The view box has the target's proportions, the padded content centred in it.
            float width = target.Width / scale, height = target.Height / scale;
            image = SvgImageEditingHelper.SetViewBoxRect(image, new RectangleF(
                (content.Left + content.Right + (padding.Right - padding.Left) / scale - width) / 2,
                (content.Top + content.Bottom + (padding.Bottom - padding.Top) / scale - height) / 2,
                width, height));
        }

        /// <summary>
        /// Scales the image, content and view box together, to fit its target.
        /// </summary>
        public static void ScaleImageByViewport(SizeF viewportTargetSize, ref SvgImage image, bool isLargeIcon, ViewPortMode viewPortMode) {
            SvgImageEditingHelper.EnsureViewBox(ref image);
            float factor = GetFactorToScaleByViewport(image, isLargeIcon, viewPortMode, viewportTargetSize);
            if(factor != 1f)
                image = SvgImageEditingHelper.Scale(image, new SizeF(factor, factor));
        }

        static SizeF GetTargetSize(bool isLargeIcon, ViewPortMode viewPortMode, SizeF viewportSize) {
            if(viewportSize.IsEmpty && viewPortMode == ViewPortMode.Default)
                viewportSize = DefaultViewportSize;
            return isLargeIcon ? viewportSize : new SizeF(viewportSize.Width / 2, viewportSize.Height / 2);
        }
    }
}
