/*
 * Bundles the factory delegates and options used when turning SVG images into shape elements.
 * GenerateShapeWith chains two of the delegates: the image becomes a ShapeDescription, which is
 * then placed into the given bounds as an SvgElementShape. The delegates are fixed at
 * construction, while the padding and viewport options stay settable.
 */
using DevExpress.Diagram.Core;
using DevExpress.Utils.Svg;
using SvgIconBuilder.Components;
using System;
using System.Drawing;

namespace SvgIconBuilder.Utils {
    public class SvgElementsGenerationParameters {
        public SvgElementsGenerationParameters(Func<ShapeDescription, RectangleF, SvgElementShape> shapeInstanceCreator, Func<SvgImage, ShapeDescription> shapeDescriptionCreator, Func<SvgElementContainer> containerInstanceCreator) {
            this.ShapeInstanceCreator = shapeInstanceCreator;
            this.ShapeDescriptionCreator = shapeDescriptionCreator;
            this.ContainerInstanceCreator = containerInstanceCreator;
            // Padding is allowed by default; the two nullable options start as null.
            CanApplyContentPadding = true;
        }

        public Func<ShapeDescription, RectangleF, SvgElementShape> ShapeInstanceCreator { get; private set; }
        public Func<SvgImage, ShapeDescription> ShapeDescriptionCreator { get; private set; }
        public Func<SvgElementContainer> ContainerInstanceCreator { get; private set; }

        public PaddingF? PreferredContentPadding { get; set; }
        public bool CanApplyContentPadding { get; set; }

        public SizeF? ViewportTargetSize { get; set; }

        /// <summary>
        /// The constructor does not check the creators for null, so a null one fails only here, on
        /// invoke.
        /// </summary>
        public SvgElementShape GenerateShapeWith(SvgImage image, RectangleF bounds) {
            var shapeDescription = ShapeDescriptionCreator.Invoke(image);
            return ShapeInstanceCreator.Invoke(shapeDescription, bounds);
        }
    }
}
