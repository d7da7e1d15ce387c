using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Linq.Expressions;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Diagram.Core.Shapes;
using DevExpress.Utils;
using DevExpress.Utils.Svg;
using DevExpress.XtraDiagram;
using DevExpress.XtraDiagram.Native;
using DevExpress.XtraDiagram.ViewInfo;
using SvgIconBuilder.Utils;

namespace SvgIconBuilder.Components {
    /// <summary>
    /// The colours of an element shape: a palette style, or custom fill and stroke colours.
    /// Initialize reads them from the shape's element image; afterwards every change rebuilds the
    /// shape's geometry (SvgElementShapeController.UpdateShape), which carries the changed colours
    /// into what the surface draws and what CreateIcon composes.
    /// </summary>
    public class SvgElementShapeStyle : IDiagramItemFinderSupport<SvgElementShapeStyle> {
        readonly SvgElementShape shape;
        string styleName;
        Color fillColor;
        bool useCustomFillColor;
        Color strokeColor;
        bool useCustomStrokeColor;

        public SvgElementShapeStyle(SvgElementShape shape) {
            this.shape = shape;
        }
        public IDiagramItem DiagramItem { get { return shape; } }
        public Expression<Func<IDiagramItem, SvgElementShapeStyle>> GetInstance() {
            return item => ((SvgElementShape)item).Style;
        }

        public bool IsInitialized { get; private set; }
        /// <summary>
        /// The palette style ("Red", "Blue" ...) of the fill: the element's class when it names one
        /// of the default palette, else the style whose colour the fill has; null for neither.
        /// </summary>
        public string StyleName {
            get { return styleName; }
            set { SetValue(ref styleName, value); }
        }
        /// <summary>The fill colour: the element's own (as drawn with the default palette) until a custom colour is set.</summary>
        public Color FillColor {
            get { return fillColor; }
            set { SetValue(ref fillColor, value); }
        }
        /// <summary>True: the fill is FillColor; false: the fill is StyleName's palette colour (or the element's own without a style).</summary>
        public bool UseCustomFillColor {
            get { return useCustomFillColor; }
            set { SetValue(ref useCustomFillColor, value); }
        }
        /// <summary>The stroke colour; empty for an element without a stroke.</summary>
        public Color StrokeColor {
            get { return strokeColor; }
            set { SetValue(ref strokeColor, value); }
        }
        /// <summary>True when StrokeColor was picked as a custom colour rather than from the stroke palette.</summary>
        public bool UseCustomStrokeColor {
            get { return useCustomStrokeColor; }
            set { SetValue(ref useCustomStrokeColor, value); }
        }
        /// <summary>The fill colour the shape shows.</summary>
        public Color DisplayFillColor {
            get { return UseCustomFillColor || StyleName == null ? FillColor : IconPalettes.GetPaletteColorByStyle(IconPalettes.DefaultPaletteId, StyleName); }
        }
        /// <summary>The stroke colour the shape shows.</summary>
        public Color DisplayStrokeColor {
            get { return StrokeColor; }
        }
        /// <summary>The default palette's style of the fill shown; null for a colour that is not in it.</summary>
        public string FillPaletteStyleName {
            get { return !UseCustomFillColor && StyleName != null ? StyleName : FindPaletteStyle(IconPalettes.DefaultPaletteId, DisplayFillColor); }
        }
        /// <summary>The stroke palette's style of the stroke shown; null for a colour that is not in it.</summary>
        public string StrokePaletteStyleName {
            get { return FindPaletteStyle(IconPalettes.StrokePaletteId, DisplayStrokeColor); }
        }

        /// <summary>Reads the style and colours of the shape's element image; from then on a change rebuilds the shape.</summary>
        public void Initialize() {
            var geometry = shape.ShapeGeometry;
            if(geometry != null)
                ReadColors(geometry.RenderElement.ToRight(), out styleName, out fillColor, out strokeColor);
            useCustomFillColor = useCustomStrokeColor = false;
            IsInitialized = true;
        }
        public bool ShouldSerialize() {
            return IsInitialized;
        }

        /// <summary>
        /// Sets the fill and stroke that differ from those the element image has (as Initialize
        /// reads them) on the image's drawn element.
        /// </summary>
        internal void ApplyTo(SvgImage elementImage) {
            string imageStyleName;
            Color imageFillColor, imageStrokeColor;
            ReadColors(elementImage, out imageStyleName, out imageFillColor, out imageStrokeColor);
            bool fillChanged = UseCustomFillColor || StyleName != imageStyleName;
            bool strokeChanged = UseCustomStrokeColor || StrokeColor.ToArgb() != imageStrokeColor.ToArgb();
            if(!fillChanged && !strokeChanged)
                return;
            SvgImageEditingHelper.SetDeepVisualElementProperty(elementImage, p => {
                // The inline style would outrank the new colours when the image is drawn.
                p.Style = null;
                if(fillChanged) {
                    var color = UseCustomFillColor || StyleName == null ? FillColor : IconPalettes.GetPaletteColorByStyle(IconPalettes.DefaultPaletteId, StyleName);
                    p.StyleName = UseCustomFillColor ? null : StyleName;
                    p.Fill = color.IsEmpty ? "none" : ToHex(color);
                    if(UseCustomFillColor || color.A == 0)
                        p.FillOpacity = color.A / 255d;
                }
                if(strokeChanged) {
                    p.Stroke = StrokeColor.IsEmpty ? null : ToHex(StrokeColor);
                    p.StrokeOpacity = StrokeColor.IsEmpty ? 1d : StrokeColor.A / 255d;
                }
            });
        }

        void SetValue<T>(ref T field, T value) {
            if(Equals(field, value))
                return;
            field = value;
            if(IsInitialized)
                shape.OnPropertyChanged();
        }
        static void ReadColors(SvgImage image, out string styleName, out Color fill, out Color stroke) {
            styleName = null;
            fill = stroke = Color.Empty;
            var wrapper = SvgImageEditingHelper.GetDeepVisualElementWrapper(image);
            if(wrapper == null)
                return;
            var element = wrapper.Element;
            if(!IsNone(element.Fill)) {
                // A class of the palette paints the fill in the palette colour, whatever the fill says.
                if(element.StyleName != null && IconPalettes.PaletteHasStyle(IconPalettes.DefaultPaletteId, element.StyleName)) {
                    styleName = element.StyleName;
                    var color = IconPalettes.GetPaletteColorByStyle(IconPalettes.DefaultPaletteId, styleName);
                    fill = Color.FromArgb((int)Math.Round(color.A * Math.Max(0d, Math.Min(1d, element.FillOpacity))), color);
                }
                else {
                    fill = wrapper.GetColor(IconPalettes.Default, element.Fill, element.FillOpacity, element.Brightness, element.UsePalette);
                    styleName = FindPaletteStyle(IconPalettes.DefaultPaletteId, fill);
                }
            }
            if(!IsNone(element.Stroke))
                stroke = wrapper.GetColor(IconPalettes.Default, element.Stroke, element.StrokeOpacity, element.Brightness, element.UsePalette);
        }
        static bool IsNone(string paint) {
            return string.IsNullOrWhiteSpace(paint) || paint.Trim() == "none";
        }
        /// <summary>The palette's style of the colour, by its red, green and blue (a clear colour matches only a clear style).</summary>
        static string FindPaletteStyle(string paletteId, Color color) {
            if(color.IsEmpty)
                return null;
            var match = IconPalettes.Get(paletteId).Colors.FirstOrDefault(c => color.A == 0 ? c.Value.A == 0 : c.Value.A > 0 && c.Value.R == color.R && c.Value.G == color.G && c.Value.B == color.B);
            return match == null ? null : match.Name;
        }
        static string ToHex(Color color) {
            return string.Format("#{0:X2}{1:X2}{2:X2}", color.R, color.G, color.B);
        }
    }

    /// <summary>
    /// Builds an element shape's geometry: the element image at the shape's size, with the
    /// Style's colours and the flips applied.
    /// </summary>
    public class SvgElementShapeController : DiagramShapeController {
        readonly SvgElementShape shape;

        public SvgElementShapeController(SvgElementShape shape) : base(shape) {
            this.shape = shape;
        }

        public override void UpdateShape(bool force) {
            base.UpdateShape(force);
            var geometry = shape.ShapeGeometry;
            if(geometry == null)
                return;
            // A copy: the geometry may be the shape description's own image.
            var image = geometry.RenderElement.ToRight().Clone();
            if(shape.Style.IsInitialized)
                shape.Style.ApplyTo(image);
            if(shape.HorizontalFlip)
                image = SvgImageEditingHelper.Flip(image);
            if(shape.VerticalFlip) {
                // Maps y to Height - y, the vertical counterpart of SvgImageEditingHelper.Flip.
                using(var matrix = new Matrix(1, 0, 0, -1, 0, image.Height))
                    image = image.SetTransform(matrix);
            }
            SetShapeGeometry(ShapeGeometry.FromSvgImage(image));
        }
    }

    /// <summary>
    /// Draws an element shape: its geometry's image, with the default palette, stretched over the
    /// shape's size.
    /// </summary>
    public class SvgElementShapeView : IDiagramItemView {
        public SvgElementShapeView(ShapeGeometry geometry, Func<bool> allowShadows, DiagramAppearanceObject appearance, string content, RectangleF editorBounds, float selectionStrokeThickness) {
            Geometry = geometry;
            Appearance = appearance;
        }
        public ShapeGeometry Geometry { get; private set; }
        public DiagramAppearanceObject Appearance { get; private set; }

        public void Draw(Graphics graphics, SizeF size) {
            if(Geometry == null)
                return;
            var image = Geometry.RenderElement.ToRight();
            if(image.Width <= 0 || image.Height <= 0)
                return;
            new SvgBitmap(image).RenderToGraphics(graphics, IconPalettes.Default, size.Width / image.Width, DefaultBoolean.True);
        }
    }
}
