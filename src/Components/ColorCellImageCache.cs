/*
 * Draws and caches small bitmap swatches for a color palette: one per color in
 * IconPalettes.Default plus a trailing custom-color cell, with further custom-color swatches added
 * on demand. Images are stored in a dictionary keyed first by size and then by color id. Both
 * public getters go through GetColorImages, so the first call builds the whole palette set. Each
 * swatch is a color fill and/or a rendered SVG with a translucent dark border whose width follows
 * the DPI scale. The cache owns every image and disposes them all in Dispose, so callers must not
 * dispose the images they receive.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using DevExpress.Utils.Svg;
using SvgIconBuilder.Utils;

namespace SvgIconBuilder.Components {
    public class ColorCellImageCache : IDisposable {
        public const string CustomColorId = "CustomColor";
        /// <summary>
        /// Only the constructor's imageSize is ever used as a key, so the outer dictionary holds at
        /// most one entry.
        /// </summary>
        Dictionary<Size, Dictionary<string, Image>> colorImages;
        Size imageSize;
        public ColorCellImageCache(Size imageSize) {
            this.imageSize = imageSize;
            this.colorImages = new Dictionary<Size, Dictionary<string, Image>>();
        }
        public void Dispose() {
            // Walks the keys by index from the end and removes entries as it goes, which avoids
            // changing a dictionary while enumerating it with foreach.
            for(int i = colorImages.Keys.Count - 1; i >= 0; i--) {
                Size size = colorImages.Keys.ElementAt(i);
                for(int j = colorImages[size].Keys.Count - 1; j >= 0; j--) {
                    string id = colorImages[size].Keys.ElementAt(j);
                    colorImages[size][id].Dispose();
                    colorImages[size].Remove(id);
                }
                colorImages.Remove(size);
            }
        }
        public Dictionary<string, Image> GetColorImages() {
            Dictionary<string, Image> result;
            if(!colorImages.TryGetValue(imageSize, out result)) {
                result = GenerateColorImages(imageSize);
                colorImages.Add(imageSize, result);
            }
            return result;
        }
        /// <summary>
        /// Custom swatches are keyed as "CustomColor" plus Color.Name, e.g. "CustomColorRed" for
        /// Color.Red. They are stored in the same dictionary as the palette, so each distinct color
        /// is drawn once. An empty color gets UseColor false and shows only the custom cell SVG.
        /// </summary>
        public Image GetCustomColorImage(Color color) {
            var images = GetColorImages();
            string imageKey = CustomColorId + color.Name;
            Image customColorImage;
            if(!images.TryGetValue(imageKey, out customColorImage)) {
                ColorCellImageInfo imageInfo = new ColorCellImageInfo(imageKey, color, Properties.Resources.CustomColorPaletteCell) { UseColor = !color.IsEmpty };
                customColorImage = GenerateColorImage(imageSize, imageInfo);
                images.Add(imageKey, customColorImage);
            }
            return customColorImage;
        }
        /// <summary>
        /// UseColor defaults to true only when no SVG is given. Callers may override it to draw
        /// both a fill and the SVG.
        /// </summary>
        class ColorCellImageInfo {
            public ColorCellImageInfo(string id, Color color, SvgImage svgImage) {
                this.ColorId = id;
                this.Color = color;
                this.SvgImage = svgImage;
                this.UseColor = !UseImage;
            }
            public string ColorId { get; }
            public Color Color { get; }
            public bool UseColor { get; set; }
            public bool UseImage { get { return SvgImage != null; } }
            public SvgImage SvgImage { get; }
        }
        IEnumerable<ColorCellImageInfo> GetPaletteColorBarInfos()  {
            foreach(SvgColor color in IconPalettes.Default.Colors) {
                SvgImage svgImage = null;
                // A transparent palette color shows a pattern instead of a fill, since a
                // transparent brush would draw nothing visible.
                if(color.Value == Color.Transparent)
                    svgImage = Properties.Resources.TransparentPattern;
                yield return new ColorCellImageInfo(color.Name, color.Value, svgImage);
            }
            // Yielded last, so the custom cell follows all palette colors.
            yield return new ColorCellImageInfo(CustomColorId, Color.Empty, Properties.Resources.CustomColorPaletteCell);
        }
        Dictionary<string, Image> GenerateColorImages(Size imageSize) {
            var result = new Dictionary<string, Image>();
            foreach(ColorCellImageInfo info in GetPaletteColorBarInfos()) {
                Image colorImage = GenerateColorImage(imageSize, info);
                // Palette color names must be unique and differ from "CustomColor", because Add
                // throws ArgumentException on a duplicate key.
                result.Add(info.ColorId, colorImage);
            }
            return result;
        }
        Image GenerateColorImage(Size imageSize, ColorCellImageInfo paletteColorBarInfo) {
            Image image = new Bitmap(imageSize.Width, imageSize.Height);
            using(Graphics g = Graphics.FromImage(image)) {
                using(SolidBrush backgroundBrush = new SolidBrush(paletteColorBarInfo.Color)) {
                    Rectangle imageBounds = new Rectangle(Point.Empty, image.Size);
                    // The fill comes first so that the SVG, when present, draws over it.
                    if(paletteColorBarInfo.UseColor)
                        g.FillRectangle(backgroundBrush, imageBounds);
                    if(paletteColorBarInfo.UseImage) {
                        using(var renderedImage = paletteColorBarInfo.SvgImage.Render(imageSize, null))
                            g.DrawImageUnscaled(renderedImage, Point.Empty);
                    }
                    Rectangle imageBounds2 = imageBounds;
                    // The inset is the DPI scale rounded to the nearest whole number, e.g. 1.5
                    // gives 2 pixels and 1.25 gives 1. This sets the border thickness.
                    imageBounds2.Inflate(-(int)(DevExpress.Skins.DpiProvider.Default.DpiScaleFactor + 0.5f), -(int)(DevExpress.Skins.DpiProvider.Default.DpiScaleFactor + 0.5f));
                    // Clipping to the outer bounds minus the inset rectangle limits the fill below
                    // to a ring along the edges.
                    g.SetClip(imageBounds);
                    g.SetClip(imageBounds2, CombineMode.Exclude);
                    // An alpha of 64 out of 255 darkens the edge without hiding the color beneath.
                    Color backColor = Color.FromArgb(64, Color.Black);
                    using(Brush brush = new SolidBrush(backColor)) {
                        g.FillRectangle(brush, imageBounds);
                    }
                }
            }
            return image;
        }
    }
}
