// Stand-in for DevExpress.Utils.Svg rendering, written from this program's calls only; not the vendor's code.
// Drawing is handed to the Svg package (namespace Svg), which reads the markup this object model writes.
using System;
using DevExpress.Utils.Design;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using SvgDocument = global::Svg.SvgDocument;
using SvgVisualElement = global::Svg.SvgVisualElement;

namespace DevExpress.Utils.Svg {
    /// <summary>The drawing side of an image: its drawn elements, their bounds, and rendering.</summary>
    public class SvgBitmap {
        static readonly string[] DrawingTags = { "path", "rect", "circle", "ellipse", "line", "polyline", "polygon" };
        static readonly string[] HiddenContainerTags = { "mask", "pattern", "symbol", "marker" };
        readonly SvgImage image;
        readonly List<SvgElementWrapper> elements = new List<SvgElementWrapper>();

        public SvgBitmap(SvgImage image) {
            this.image = image;
            if(image.Root != null)
                Collect(image.Root, new Matrix(), false);
        }
        public static SvgBitmap Create(SvgImage image) {
            return new SvgBitmap(image);
        }

        /// <summary>One wrapper for each drawing element outside definitions, in drawing order.</summary>
        public IList<SvgElementWrapper> Elements { get { return elements; } }

        void Collect(SvgElement element, Matrix parentTransform, bool hidden) {
            if(element is SvgDefinitions || element is SvgClipPath || element is SvgStyleElement || element is SvgGradient || HiddenContainerTags.Contains(element.TagName))
                return;
            var transform = parentTransform.Clone();
            using(var own = SvgElementHelper.GetTransform(element))
                transform.Multiply(own);
            hidden |= element.Display == "none";
            if(DrawingTags.Contains(element.TagName))
                elements.Add(new SvgElementWrapper(this, element, transform, hidden));
            foreach(var child in element.Elements)
                Collect(child, transform, hidden);
        }
        internal SvgElement FindById(string id) {
            return image.Root == null ? null : Find(image.Root, id);
        }
        static SvgElement Find(SvgElement element, string id) {
            if(element.Id == id)
                return element;
            foreach(var child in element.Elements) {
                var found = Find(child, id);
                if(found != null)
                    return found;
            }
            return null;
        }

        /// <summary>
        /// The bounds of what is drawn (strokes included), in user space or, with the view box
        /// transform, in viewport units; empty when nothing is drawn.
        /// </summary>
        public RectangleF GetBounds(bool withViewBoxTransform) {
            RectangleF result = RectangleF.Empty;
            using(var viewBoxTransform = image.GetViewBoxTransform()) {
                foreach(var wrapper in elements.Where(w => w.IsDrawn)) {
                    var path = wrapper.GetPath(1d);
                    if(path.PointCount == 0)
                        continue;
                    var corners = GetDrawnCorners(wrapper, path);
                    using(var matrix = wrapper.Transform.Clone()) {
                        if(withViewBoxTransform)
                            matrix.Multiply(viewBoxTransform, MatrixOrder.Append);
                        matrix.TransformPoints(corners);
                    }
                    float left = corners.Min(p => p.X), top = corners.Min(p => p.Y);
                    var drawn = RectangleF.FromLTRB(left, top, corners.Max(p => p.X), corners.Max(p => p.Y));
                    result = result.IsEmpty ? drawn : RectangleF.Union(result, drawn);
                }
            }
            return result;
        }

        /// <summary>
        /// The corners of what an element draws in its own coordinates: its geometry grown by half
        /// the stroke; a line grows across itself, and along itself only with round or square caps.
        /// </summary>
        static PointF[] GetDrawnCorners(SvgElementWrapper wrapper, GraphicsPath path) {
            float half = wrapper.HasStroke ? (float)wrapper.Element.StrokeWidth / 2 : 0f;
            if(wrapper.Element.TagName == "line" && path.PointCount == 2) {
                PointF a = path.PathPoints[0], b = path.PathPoints[1];
                float dx = b.X - a.X, dy = b.Y - a.Y, length = (float)Math.Sqrt(dx * dx + dy * dy);
                if(length > 0) {
                    float nx = -dy / length * half, ny = dx / length * half;
                    float cap = wrapper.Element.StrokeLineCap == "round" || wrapper.Element.StrokeLineCap == "square" ? half / length : 0f;
                    float ex = dx * cap, ey = dy * cap;
                    return new[] { new PointF(a.X - ex + nx, a.Y - ey + ny), new PointF(b.X + ex + nx, b.Y + ey + ny), new PointF(b.X + ex - nx, b.Y + ey - ny), new PointF(a.X - ex - nx, a.Y - ey - ny) };
                }
            }
            var bounds = path.GetBounds();
            bounds.Inflate(half, half);
            return new[] { bounds.Location, new PointF(bounds.Right, bounds.Top), new PointF(bounds.Right, bounds.Bottom), new PointF(bounds.Left, bounds.Bottom) };
        }

        /// <summary>Draws the image at its own size times the scale.</summary>
        public Image Render(ISvgPaletteProvider palette, double scale, DefaultBoolean antialiasing, DefaultBoolean pixelSnapping) {
            var size = image.RenderSize;
            return Render(new Size(Math.Max(1, (int)Math.Round(size.Width * scale)), Math.Max(1, (int)Math.Round(size.Height * scale))), palette, antialiasing, pixelSnapping);
        }
        /// <summary>Draws the image fitted into the size, keeping its proportions. This renderer does no pixel snapping.</summary>
        public Image Render(Size size, ISvgPaletteProvider palette, DefaultBoolean antialiasing, DefaultBoolean pixelSnapping) {
            var bitmap = new Bitmap(Math.Max(1, size.Width), Math.Max(1, size.Height));
            if(image.Root == null)
                return bitmap;
            var document = CreateDocument(palette, bitmap.Size, antialiasing);
            using(var graphics = Graphics.FromImage(bitmap))
                document.Draw(graphics);
            return bitmap;
        }
        /// <summary>Draws the image at its own size times the scale onto the graphics, at their origin.</summary>
        public void RenderToGraphics(Graphics graphics, ISvgPaletteProvider palette, double scale, DefaultBoolean antialiasing) {
            if(image.Root == null)
                return;
            var size = image.RenderSize;
            CreateDocument(palette, new SizeF((float)(size.Width * scale), (float)(size.Height * scale)), antialiasing).Draw(graphics);
        }
        SvgDocument CreateDocument(ISvgPaletteProvider palette, SizeF size, DefaultBoolean antialiasing) {
            var document = SvgDocument.FromSvg<SvgDocument>(SvgSerializer.ToXml(image, palette));
            if(document.ViewBox.Width <= 0 || document.ViewBox.Height <= 0)
                document.ViewBox = new global::Svg.SvgViewBox(0, 0, image.RenderSize.Width, image.RenderSize.Height);
            document.Width = new global::Svg.SvgUnit(size.Width);
            document.Height = new global::Svg.SvgUnit(size.Height);
            if(antialiasing == DefaultBoolean.False)
                document.ShapeRendering = global::Svg.SvgShapeRendering.CrispEdges;
            return document;
        }
    }

    /// <summary>A drawing element of an SvgBitmap, with the transform from the root's user space.</summary>
    public class SvgElementWrapper {
        static readonly string[] PresentationKeys = { "Id", "StyleName", "Style", "Fill", "Stroke", "StrokeLineCap", "StrokeLineJoin", "StrokeDashArray",
            "Display", "FillRule", "Opacity", "FillOpacity", "StrokeOpacity", "StrokeWidth", "StrokeMiterLimit", "StrokeDashOffset",
            "Tag", "Brightness", "UsePalette" };
        readonly SvgBitmap owner;
        readonly bool hidden;
        GraphicsPath path;

        internal SvgElementWrapper(SvgBitmap owner, SvgElement element, Matrix transform, bool hidden) {
            this.owner = owner;
            this.hidden = hidden;
            Element = element;
            Transform = transform;
        }
        public SvgElement Element { get; private set; }
        internal Matrix Transform { get; private set; }
        internal bool HasStroke { get { return !IsNone(Element.Stroke) && Element.StrokeWidth > 0; } }
        internal bool IsDrawn { get { return !hidden && (HasStroke || !IsNone(Element.Fill)); } }
        static bool IsNone(string paint) {
            return string.IsNullOrWhiteSpace(paint) || paint.Trim() == "none" || paint.Trim() == "transparent";
        }

        /// <summary>The element's own geometry, without its transforms, times the scale.</summary>
        public GraphicsPath GetPath(double scale) {
            if(path == null)
                path = BuildPath();
            if(scale == 1d)
                return path;
            var scaled = (GraphicsPath)path.Clone();
            using(var matrix = new Matrix((float)scale, 0, 0, (float)scale, 0, 0))
                scaled.Transform(matrix);
            return scaled;
        }
        GraphicsPath BuildPath() {
            if(Element.TagName == "line") {
                // The Svg package builds no path for a line without its stroke; the line is its two ends.
                Func<string, float> coordinate = name => Element.Properties[name] is string ? (float)SvgElement.ParseNumber((string)Element.Properties[name]) : 0f;
                var line = new GraphicsPath();
                line.AddLine(coordinate("x1"), coordinate("y1"), coordinate("x2"), coordinate("y2"));
                return line;
            }
            // No stroke width: the Svg package widens some shapes by half of it when it builds their paths.
            var geometry = new SvgElement(Element.TagName) { FillRule = Element.FillRule, StrokeWidth = 0 };
            foreach(string key in Element.Properties.Keys.OfType<string>().Where(k => !PresentationKeys.Contains(k)))
                geometry.Properties[key] = Element.Properties[key];
            var root = new SvgRoot();
            root.Elements.Add(geometry);
            var document = SvgDocument.FromSvg<SvgDocument>(SvgSerializer.ToXml(SvgImage.Create(root), null));
            var visual = document.Children.OfType<SvgVisualElement>().FirstOrDefault();
            var result = visual == null ? null : visual.Path(null);
            return result == null ? new GraphicsPath() : (GraphicsPath)result.Clone();
        }

        /// <summary>The stroke pen at the scale, or null when the element has no stroke.</summary>
        public Pen GetPen(double scale) {
            if(!HasStroke)
                return null;
            var color = GetColor(null, Element.Stroke, Element.StrokeOpacity, Element.Brightness, Element.UsePalette);
            var pen = new Pen(color.IsEmpty ? Color.Black : color, (float)(Element.StrokeWidth * scale));
            switch(Element.StrokeLineCap) {
                case "round": pen.StartCap = pen.EndCap = LineCap.Round; break;
                case "square": pen.StartCap = pen.EndCap = LineCap.Square; break;
            }
            switch(Element.StrokeLineJoin) {
                case "round": pen.LineJoin = LineJoin.Round; break;
                case "bevel": pen.LineJoin = LineJoin.Bevel; break;
                default: pen.LineJoin = LineJoin.Miter; break;
            }
            pen.MiterLimit = (float)Element.StrokeMiterLimit;
            return pen;
        }

        /// <summary>
        /// The colour that a fill or stroke value paints: a palette style name takes the palette
        /// colour, a gradient its first stop; the opacity becomes the alpha and the brightness
        /// scales the channels. Color.Empty for "none" or a value that names no colour.
        /// </summary>
        public Color GetColor(ISvgPaletteProvider palette, string color, double opacity, double brightness, bool usePalette) {
            if(IsNone(color))
                return Color.Empty;
            color = color.Trim();
            Color result = Color.Empty;
            if(usePalette && palette != null)
                result = palette.GetColorByStyleName(color, string.Empty);
            if(result.IsEmpty)
                result = ParseColor(color, ref opacity);
            if(result.IsEmpty)
                return result;
            Func<int, int> channel = c => Math.Max(0, Math.Min(255, (int)Math.Round(c * brightness)));
            int alpha = Math.Max(0, Math.Min(255, (int)Math.Round(result.A * opacity)));
            return Color.FromArgb(alpha, channel(result.R), channel(result.G), channel(result.B));
        }
        Color ParseColor(string color, ref double opacity) {
            if(color.StartsWith("url(")) {
                var gradient = owner.FindById(color.Substring(4).TrimEnd(')').Trim().TrimStart('#'));
                var stop = gradient?.Elements.FirstOrDefault(e => e.TagName == "stop");
                if(stop == null)
                    return Color.Empty;
                string stopOpacity = stop.Properties["stop-opacity"] as string;
                if(stopOpacity != null)
                    opacity *= SvgElement.ParseNumber(stopOpacity);
                return ParseColor((stop.Properties["stop-color"] as string) ?? "#000000", ref opacity);
            }
            if(color.StartsWith("rgb")) {
                var parts = color.Substring(color.IndexOf('(') + 1).TrimEnd(')').Split(',');
                Func<string, int> value = p => p.Trim().EndsWith("%") ? (int)Math.Round(SvgElement.ParseNumber(p) * 255) : (int)Math.Round(double.Parse(p, CultureInfo.InvariantCulture));
                if(parts.Length > 3)
                    opacity *= SvgElement.ParseNumber(parts[3]);
                return Color.FromArgb(value(parts[0]), value(parts[1]), value(parts[2]));
            }
            if(color.StartsWith("#") && color.Length == 4)
                color = new string(new[] { '#', color[1], color[1], color[2], color[2], color[3], color[3] });
            try {
                return ColorTranslator.FromHtml(color);
            }
            catch(Exception) {
                return Color.Empty;
            }
        }
    }
}
