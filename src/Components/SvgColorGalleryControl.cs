/*
 * Hosts an SvgColorGallery. When initialization ends, it fills the gallery's first group with one
 * item per cached swatch, creating the group if there is none. Any items already in that group are
 * cleared first, so the swatch cache alone decides the contents.
 */
using System;
using System.ComponentModel;
using System.Linq;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Ribbon.Gallery;

namespace SvgIconBuilder.Components {
    public class SvgColorGalleryControl : GalleryControlEx, ISupportInitialize {
        protected override GalleryControlGallery CreateGallery() {
            return new SvgColorGallery(this);
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public SvgColorGallery Gallery { get { return base.Gallery as SvgColorGallery; } }
        void ISupportInitialize.BeginInit() {
            base.BeginInit();
        }
        /// <summary>
        /// The palette items are rebuilt each time initialization ends, after the base EndInit has
        /// run.
        /// </summary>
        void ISupportInitialize.EndInit() {
            base.EndInit();
            EnsurePaletteColors();
        }
        private void EnsurePaletteColors() {
            if(!Gallery.Groups.Any())
                Gallery.Groups.Add(new GalleryItemGroup());
            GalleryItemGroup group = Gallery.Groups.First();
            group.Items.Clear();
            var cachedImages = Gallery.CellImageCache.GetColorImages();
            foreach(string colorId in cachedImages.Keys) {
                var item = CreateColorItem(colorId);
                item.ImageOptions.Image = cachedImages[colorId];
                // Tag and Hint both hold the color id.
                item.Tag = colorId;
                item.Hint = colorId;
                group.Items.Add(item);
            }
        }
        /// <summary>
        /// Ids beginning with CustomColorId, including the plain "CustomColor" cell, get the custom
        /// item type that opens the color picker when clicked.
        /// </summary>
        SvgColorGalleryItem CreateColorItem(string colorId) {
            if(!colorId.StartsWith(ColorCellImageCache.CustomColorId))
                return new SvgColorGalleryItem();
            return new SvgCustomColorGalleryItem();
        }
    }
}
