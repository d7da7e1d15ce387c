using System;
using System.Drawing;
using System.Linq.Expressions;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Shapes;
using DevExpress.XtraDiagram;
using DevExpress.XtraDiagram.Native;
using DevExpress.XtraDiagram.ViewInfo;

namespace SvgIconBuilder.Components {
    /// <summary>
    /// The colours of an element shape: a palette style, or custom fill and stroke colours.
    /// </summary>
    public class SvgElementShapeStyle : IDiagramItemFinderSupport<SvgElementShapeStyle> {
        readonly SvgElementShape shape;

        public SvgElementShapeStyle(SvgElementShape shape) {
            this.shape = shape;
        }
        public IDiagramItem DiagramItem { get { return shape; } }
        public Expression<Func<IDiagramItem, SvgElementShapeStyle>> GetInstance() {
            return item => ((SvgElementShape)item).Style;
        }

        public bool IsInitialized { get; private set; }
        public string StyleName { get; set; }
        public Color FillColor { get; set; }
        public bool UseCustomFillColor { get; set; }
        public Color StrokeColor { get; set; }
        public bool UseCustomStrokeColor { get; set; }
        public Color DisplayFillColor { get { return FillColor; } }
        public Color DisplayStrokeColor { get { return StrokeColor; } }
        public string FillPaletteStyleName { get { return StyleName; } }
        public string StrokePaletteStyleName { get { return null; } }

        public void Initialize() {
            IsInitialized = true;
        }
        public bool ShouldSerialize() {
            return IsInitialized;
        }
    }

    /// <summary>
    /// Builds an element shape's geometry.
    /// </summary>
    public class SvgElementShapeController : DiagramShapeController {
        public SvgElementShapeController(SvgElementShape shape) : base(shape) { }
    }

    /// <summary>
    /// Draws an element shape.
    /// </summary>
    public class SvgElementShapeView : IDiagramItemView {
        public SvgElementShapeView(ShapeGeometry geometry, Func<bool> allowShadows, DiagramAppearanceObject appearance, string content, RectangleF editorBounds, float selectionStrokeThickness) {
            Geometry = geometry;
            Appearance = appearance;
        }
        public ShapeGeometry Geometry { get; private set; }
        public DiagramAppearanceObject Appearance { get; private set; }
    }
}
