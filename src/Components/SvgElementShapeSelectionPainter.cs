/*
 * Paints selection overlays by filling each region of an SvgElementShapeSelectionInfo with a tiled
 * pattern image. The patterns come from an embedded SVG resource, recoloured once per style group
 * in the constructor into a selected and an unselected variant. Each style group differs in fill
 * colour and opacity. At draw time the shape's fill or outline style picks the group, the zoom
 * picks a pattern scale, and the rendered bitmap is cached per style, type, selected flag and
 * zoom.
 */
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Svg;
using global::SvgIconBuilder.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Xml;

namespace SvgIconBuilder.Components
{
    public class SvgElementShapeSelectionPainter : ObjectPainter
    {
        private List<SvgImage[]> selectionImages;
        /// <summary>
        /// Keys are groups of palette style names. Values hold the pattern colour, the opacity when
        /// selected, and the opacity when not selected. Because the keys are lists, lookups search
        /// by content rather than by key.
        /// </summary>
        private readonly Dictionary<List<string>, Tuple<string, float, float>> SelectionImageParams = new Dictionary<List<string>, Tuple<string, float, float>>()
        {
            {
                new List<string>{
                    "red",
                    "blue",
                    "green"
                },
                new Tuple<string, float, float>("white", 0.30f, 0.1f)
            },
            {
                new List<string>{
                    "yellow"
                },
                new Tuple<string, float, float>("white", 0.60f, 0.15f)
            },
            {
                new List<string>{
                    "white"
                },
                new Tuple<string, float, float>("black", 0.15f, 0.05f)
            },
            {
                new List<string>{
                    "black"
                },
                new Tuple<string, float, float>("white", 0.25f, 0.05f)
            }
        };
        /// <summary>
        /// Maps a zoom threshold to an SVG pattern scale, read by SelectPatternScale.
        /// </summary>
        private readonly Dictionary<float, float> patternScale = new Dictionary<float, float>()
        {
            { 3f, 16 }
        };

        /// <summary>
        /// Rendered tiles are reused for equal style, selection type, selected flag and zoom, so a
        /// zoom change renders new tiles.
        /// </summary>
        readonly Dictionary<Tuple<string, SvgElementSelectionType, bool, float>, Image> tileImageCache = new Dictionary<Tuple<string, SvgElementSelectionType, bool, float>, Image>();

        public SvgElementShapeSelectionPainter()
        {
            GenerateImages();
        }
        private void GenerateImages()
        {
            selectionImages = new List<SvgImage[]>();

            foreach (KeyValuePair<List<string>, Tuple<string, float, float>> item in SelectionImageParams)
            {
                // Index 0 holds the selected variant and index 1 the unselected one, matching
                // First and Last in GetSelectionImage.
                SvgImage[] param = new SvgImage[] {
                    CreateSelectionSvgImageWith(item.Value.Item1, item.Value.Item2),
                    CreateSelectionSvgImageWith(item.Value.Item1, item.Value.Item3)
                };
                selectionImages.Add(param);
            }
        }


        private SvgImage GetSelectionImage(string style, bool isSelected)
        {
            var selectedKeyValuePair = SelectionImageParams
                .SingleOrDefault(x => x.Key.Any(c => c.Equals(style, StringComparison.OrdinalIgnoreCase)));
            // The index relies on enumerating the same dictionary in the same order as
            // GenerateImages. An unmatched or null style yields the default pair, whose index is
            // -1, clamped to 0. For example, "Yellow" maps to index 1, while "purple" falls back
            // to the red/blue/green group.
            int selectedIndex = Math.Max(0, SelectionImageParams
                .ToList()
                .IndexOf(selectedKeyValuePair));
            return isSelected ? selectionImages[selectedIndex].First() : selectionImages[selectedIndex].Last();
        }
        private SvgImage CreateSelectionSvgImageWith(string fillColor, float opacity)
        {
            System.Reflection.Assembly _Assembly = System.Reflection.Assembly.GetExecutingAssembly();
            // The resource is located by name suffix and reloaded on every call. Single-match
            // semantics mean more than one match throws.
            string shapeSelectionSVG = _Assembly.GetManifestResourceNames().SingleOrDefault(x => x.EndsWith("ShapeSelection.svg"));
            Stream shapeSelectionSVGStream = _Assembly.GetManifestResourceStream(shapeSelectionSVG);
            XmlDocument shapeSelectionSVGXml = new XmlDocument();
            shapeSelectionSVGXml.Load(shapeSelectionSVGStream);
            shapeSelectionSVGStream.Dispose();
            // Recolouring targets the first g element directly under the root svg element; its
            // fill and opacity attributes must already exist.
            XmlNode shapeSelectionSVGNode = (from XmlNode x in shapeSelectionSVGXml.ChildNodes where x.Name == "svg" select x)
                .Single()
                .ChildNodes
                .Cast<XmlNode>()
                .FirstOrDefault(x => x.Name == "g");
            
            shapeSelectionSVGNode.Attributes["fill"].Value = IconPalettes.GetPaletteHexColorByStyle("defaultPalette", fillColor);
            // Invariant culture keeps the decimal point, so 0.3 is written as "0.3" in every
            // locale.
            shapeSelectionSVGNode.Attributes["opacity"].Value = opacity.ToString(System.Globalization.CultureInfo.InvariantCulture);

            using (var ms = new MemoryStream())
            {
                shapeSelectionSVGXml.Save(ms);
                ms.Seek(0L, SeekOrigin.Begin);
                return SvgImage.FromStream(ms);
            }
        }

        private Image RenderTileImage(string styleName, bool isSelected, float scale)
        {
            SvgImage image = GetSelectionImage(styleName, isSelected);
            float svgScale = SelectPatternScale(scale);
            using (Matrix t = new Matrix())
            {
                t.Scale(svgScale, svgScale);
                image = image.SetTransform(t);
            }
            var bitmap = SvgBitmap.Create(image);
            return bitmap.Render(null, scale, DevExpress.Utils.DefaultBoolean.True, DevExpress.Utils.DefaultBoolean.Default);
        }
        private Image GetRenderedTileImage(string styleName, SvgElementSelectionType selectionType, bool isSelected, float scale)
        {
            var key = new Tuple<string, SvgElementSelectionType, bool, float>(styleName, selectionType, isSelected, scale);
            Image image;
            if (!tileImageCache.TryGetValue(key, out image))
            {
                image = RenderTileImage(styleName, isSelected, scale);
                tileImageCache.Add(key, image);
            }
            return image;
        }
        /// <summary>
        /// Assumes the keys are in descending order. A zoom at or below a threshold, and at or
        /// above the next one, takes that threshold's value. With the single entry {3: 16}, zoom 1
        /// gives 16 and zoom 4 gives the default 1.
        /// </summary>
        private float SelectPatternScale(float scale)
        {
            float result = 1F;
            for (int i = 0; i < patternScale.Keys.Count; i++)
            {
                float currentScale = patternScale.Keys.ElementAt(i);
                var nextScale = i + 1 < patternScale.Keys.Count ? new float?(patternScale.Keys.ElementAt(i + 1)) : null;
                if (scale <= currentScale && (nextScale == null || (nextScale != null && scale >= (float)nextScale)))
                    result = patternScale[currentScale];
            }
            return result;
        }

        public override void DrawObject(ObjectInfoArgs e)
        {
            var elementInfo = e as SvgElementShapeSelectionInfo;
            foreach (var selectionType in elementInfo.Regions.Keys)
            {
                var g = e.Graphics;
                // Saving and restoring the state keeps each region's clip and scale from leaking
                // into the next region or into the caller.
                GraphicsState state = g.Save();
                g.SetClip(elementInfo.Regions[selectionType], CombineMode.Replace);
                // The clip is set before scaling, in the region's units. Bounds and the tile are
                // both in zoomed pixels, so scaling by 1/Scale maps them back onto the region.
                g.ScaleTransform(1 / elementInfo.Scale, 1 / elementInfo.Scale);
                var selectionStyle = selectionType == SvgElementSelectionType.Outline ? elementInfo.OutlineStyle : elementInfo.ElementStyle;
                // The selected variant is used when this region's type shares bits with the
                // shape's selection type; outline regions use the outline style, and all others
                // use the fill style.
                var image = GetRenderedTileImage(selectionStyle, selectionType, (elementInfo.SelectionType & selectionType) != SvgElementSelectionType.None, elementInfo.Scale);
                using (var brush = new TextureBrush(image, WrapMode.Tile))
                {
                    g.FillRectangle(brush, elementInfo.Bounds);
                }
                g.Restore(state);
            }
        }
    }
}
