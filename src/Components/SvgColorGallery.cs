/*
 * A gallery that handles clicks on the custom-color item. A click opens a color picker hosted in
 * the application's message box, and when the picked color differs, the item's swatch is refreshed
 * and CustomColorChanged is raised. The gallery owns a lazily created ColorCellImageCache sized to
 * the DPI-scaled item image, and disposes it in its own Dispose.
 */
using System;
using System.Drawing;
using DevExpress.Skins;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Ribbon.Gallery;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;
using SvgIconBuilder.Localization;
using SvgIconBuilder.Utils;
using System.Windows.Forms;

namespace SvgIconBuilder.Components {
    /// <summary>
    /// Carries the color the custom item was changed to.
    /// </summary>
    public class CustomColorChangedEventArgs : EventArgs {
        public CustomColorChangedEventArgs(Color color) {
            this.Color = color;
        }
        public Color Color { get; }
    }
    public class SvgColorGallery : GalleryControlGalleryEx {
        ColorCellImageCache cellImageCache;
        public SvgColorGallery() : base() { }
        public SvgColorGallery(SvgColorGalleryControl galleryControl) : base(galleryControl) { }
        protected override void Dispose(bool disposing) {
            base.Dispose(disposing);
            cellImageCache?.Dispose();
        }
        public event CustomColorChangedEventHandler CustomColorChanged;
        /// <summary>
        /// Rounds the scaled size to the nearest pixel, e.g. 32x32 at a scale factor of 1.5 gives
        /// 48x48.
        /// </summary>
        public Size ScaledImageSize {
            get {
                float coefficient = DpiProvider.Default.DpiScaleFactor;
                return new Size((int)(ImageSize.Width * coefficient + 0.5f), (int)(ImageSize.Height * coefficient + 0.5f));
            }
        }
        /// <summary>
        /// Created on first access with the scaled size at that moment. Later changes to ImageSize
        /// or DPI do not resize the cached images.
        /// </summary>
        public ColorCellImageCache CellImageCache {
            get {
                if(cellImageCache == null)
                    cellImageCache = new ColorCellImageCache(ScaledImageSize);
                return cellImageCache;
            }
        }
        internal void RaiseCustomColorChanged(Color color) {
            CustomColorChanged?.Invoke(this, new CustomColorChangedEventArgs(color));
        }
        /// <summary>
        /// Only custom-color items are handled. Other items return here without calling the base
        /// implementation.
        /// </summary>
        protected override void OnItemClickCore(RibbonGalleryBarItemLink inRibbonGalleryLink, BaseGallery gallery, GalleryItem item) {
            SvgCustomColorGalleryItem colorItem = item as SvgCustomColorGalleryItem;
            if(colorItem == null)
                return;
            Color? newColor = PickColor(colorItem.Color);
            if(newColor == null)
                return;
            Color oldColor = colorItem.Color;
            // The Color setter already refreshes the image when the value changes. The explicit
            // call below then normally returns early because the item's update flag has been
            // cleared.
            colorItem.Color = newColor.Value;
            if(oldColor != colorItem.Color) {
                colorItem.UpdateColorImage();
                this.RaiseCustomColorChanged(colorItem.Color);
            }
        }
        Color? PickColor(Color selectedColor) {
            using(ColorPickDialogControl pd = new ColorPickDialogControl()) {
                pd.AllowTransparency = false;
                // With transparency disabled, the starting color is made opaque, e.g. Color.Empty
                // becomes opaque black.
                if(!pd.AllowTransparency)
                    selectedColor = Color.FromArgb(255, selectedColor);
                pd.Color = selectedColor;
                DialogResult result = ShowPickColorDialog(pd);
                // Only Cancel counts as declining; any other result returns the picker's color.
                if(result == DialogResult.Cancel) return null;
                return pd.Color;
            }
        }
        DialogResult ShowPickColorDialog(Control dialogControl) {
            // The dialog has null text, hosts the picker control with localized OK and Cancel
            // captions, and is owned by the form containing the gallery.
            return MessageBox.Show((StringId?)null, this.OwnerControl.FindForm(), MessageBoxButtons.OKCancel,
                new StringId?[] { StringId.ConfirmationDialogOkButtonText, StringId.ConfirmationDialogCancelButtonText },
                MessageBoxDefaultButton.Button1, dialogControl, null, false);
        }
    }
}
