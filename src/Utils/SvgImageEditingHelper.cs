/*
 * Edits DevExpress SVG images: flipping and scaling through transforms, rewriting the root view
 * box, inserting and restyling elements, finding the first drawable leaf and its outline in image
 * coordinates, and snapping colors to palette colors. Property edits replace an element in its
 * parent with a changed clone, so callers pass elements by ref to keep the replacement. View box
 * edits run EnsureViewBox, then the change, then RefreshImage, which reparses the image from
 * serialized XML. Queries that need rendered geometry or colors build an SvgBitmap and match its
 * wrappers to elements by reference.
 */
using DevExpress.Diagram.Core.Native;
using DevExpress.Utils.Svg;
using DevExpress.XtraDiagram;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;

namespace SvgIconBuilder.Utils {
    public static class SvgImageEditingHelper {
        public static SvgImage Flip(SvgImage image) {
            // The matrix maps x to image width minus x and keeps y, so with width 32 a point at x
            // = 5 lands at x = 27, inside the same box.
            var matrix = new Matrix(-1, 0, 0, 1, image.Width, 0); // flip horizontally

            return image.SetTransform(matrix);
        }
        public static SvgImage Resize(SvgImage image, SizeF targetSize) {
            var originalSize = new System.Windows.Size(image.Width, image.Height).ToWinSize();

            // Per-axis factors: a 16x16 image resized to 32x24 is scaled by (2, 1.5). A zero
            // source dimension gives an infinite factor under float division.
            var scale = new SizeF(
                targetSize.Width / originalSize.Width,
                targetSize.Height / originalSize.Height);

            return Scale(image, scale);
        }
        public static SvgImage Scale(SvgImage image, SizeF scale) {
            var matrix = new Matrix();
            matrix.Scale(scale.Width, scale.Height);

            // The view box is scaled by the same factors so it still frames the content: offset
            // (2, 4) and size 16x16 scaled by 2 become view box (4, 8, 32, 32).
            var location = new PointF((float)image.OffsetX * scale.Width, (float)image.OffsetY * scale.Height);
            var size = new SizeF((float)image.Width * scale.Width, (float)image.Height * scale.Height);

            return SetViewBoxRect(image.SetTransform(matrix), new RectangleF(location, size));
        }
        public static void AddElement(SvgImage image, SvgElement element, SvgElement targetParent) {
            // On a parent with no children LastOrDefault is null, so InsertElement takes its
            // wrapping branch, which then just appends element.
            InsertElement(image, element, targetParent, targetParent.Elements.LastOrDefault());
        }
        public static void InsertElement(SvgImage image, SvgElement element, SvgElement targetParent, SvgElement insertAfterChild = null) {
            // With an anchor, element goes right after it; if the anchor is not a direct child of
            // targetParent nothing is inserted.
            if(insertAfterChild != null) {
                var indexOfTargetElement = targetParent.Elements
                    .Select((el, idx) => new { el, idx })
                    .FirstOrDefault(i => i.el == insertAfterChild);

                if(indexOfTargetElement != null)
                    targetParent.Elements.Insert(indexOfTargetElement.idx + 1, element);
            }
            else {
                // Without an anchor, element wraps the parent's content: the children are copied
                // out before the live collection is cleared, moved under element, and element
                // becomes the parent's only child.
                var elementsCopy = targetParent.Elements.ToList();
                targetParent.Elements.Clear();
                elementsCopy.ForEach(el => element.Elements.Add(el));
                targetParent.Elements.Add(element);
            }
        }
        public static SvgImage ReplaceElement(SvgImage image, SvgElement targetElement, SvgElement newElement) {
            // Replacing the root builds a new image, so the caller must use the returned one;
            // otherwise the image is edited in place.
            if(targetElement == image.Root) return SvgImage.Create(newElement as SvgRoot);

            else {
                var parent = GetParentElement(image.Root, targetElement);
                // The replacement is appended at the end of the parent, not at the old position,
                // so drawing order changes unless the target was last.
                parent.Elements.Remove(targetElement);
                parent.Elements.Add(newElement);
                return image;
            }
        }
        public static RectangleF GetViewBoxRect(SvgImage image) {
            var viewBox = image.Root.ViewBox;
            return new RectangleF((float)viewBox.MinX, (float)viewBox.MinY, (float)viewBox.Width, (float)viewBox.Height);
        }
        public static RectangleF GetContentRect(SvgImage image, bool withViewboxTransform = true) {
            // Bounds come from rendering the image, not from the view box.
            var svgBitmap = SvgBitmap.Create(image);
            return svgBitmap.GetBounds(withViewboxTransform);
        }
        public static SvgImage AdjustViewBoxToRect(SvgImage image, RectangleF contentBounds) {
            var renderImage = new SvgBitmap(image);
            // contentBounds is relative here: its location is added to the current view box origin
            // while its size replaces the old one.
            EnsureViewBox(ref image);
            AdjustViewBox(image.Root, contentBounds);
            RefreshImage(ref image);

            return image;
        }
        public static void EnsureViewBox(ref SvgImage image) {
            // Nothing to do when the root already has a view box and neither width nor height.
            if(image.Root.Width == null &&
                image.Root.Height == null &&
                image.Root.ViewBox != null)
                return;

            // Taken from the image before the clone strips its size attributes.
            var viewboxMatrix = image.GetViewBoxTransform();
            bool hasInappropriateSizeUnits = false;

            // The callback gets each element with its property table; only the root's table is
            // changed. The flag is set inside it and read after Clone returns.
            image = image.Clone((e, ht) => {
                var svgRoot = e as SvgRoot;
                if(svgRoot == null) return;

                if(svgRoot.ViewBox == null) ht["ViewBox"] = new SvgViewBox();

                var props = new[] { "x", "y", "width", "height" };

                for(int i = 0; i < props.Length; i++) {
                    var prop = props[i];

                    // Keys match without regard to case, so "Width" is removed as well as "width".
                    var key = ht.Keys.OfType<string>().FirstOrDefault(x => x.Equals(prop, StringComparison.InvariantCultureIgnoreCase));
                    if(key != null) {
                        var unit = ht[key] as SvgUnit;

                        // A size in any unit other than pixels or user units sets the flag, and
                        // the view box transform taken above is then applied to the content.
                        if(unit.UnitType != SvgUnitType.Pixel &&
                            unit.UnitType != SvgUnitType.User) hasInappropriateSizeUnits = true;

                        ht.Remove(key);
                    }
                }
            });
            if(hasInappropriateSizeUnits) image = image.SetTransform(viewboxMatrix);
        }
        public static SvgImage SetViewBoxRect(SvgImage image, RectangleF contentBounds) {
            var renderImage = new SvgBitmap(image);
            // Same sequence as AdjustViewBoxToRect, but contentBounds replaces the view box
            // outright.
            EnsureViewBox(ref image);
            SetViewBox(image.Root, contentBounds);
            RefreshImage(ref image);

            return image;
        }
        public static void RefreshImage(ref SvgImage image) {
            using(Stream stream = new MemoryStream()) {
                SvgSerializer.SaveSvgImageToXML(stream, image);
                // Saving leaves the position at the end, so the stream is rewound before reading.
                // The caller's variable then points to the freshly parsed image.
                stream.Seek(0, SeekOrigin.Begin);
                image = new SvgImage(stream);
            }
        }
        public static void AdjustViewBox(SvgElement topElementCopy, RectangleF contentRect) {
            var rootElement = topElementCopy as SvgRoot;
            // Origin shifted, size replaced: view box (0, 0, 32, 32) with (4, 4, 24, 24) gives (4,
            // 4, 24, 24); a second call with (2, 2, 10, 10) gives (6, 6, 10, 10). The element must
            // be an SvgRoot with a view box.
            var rect = contentRect.ToCoreRect();

            rootElement.ViewBox.MinX += rect.X;
            rootElement.ViewBox.MinY += rect.Y;
            rootElement.ViewBox.Width = rect.Width;
            rootElement.ViewBox.Height = rect.Height;
        }
        public static void SetViewBox(SvgElement topElementCopy, RectangleF contentRect) {
            var rootElement = topElementCopy as SvgRoot;
            // Absolute counterpart of AdjustViewBox: the view box becomes contentRect whatever it
            // was.
            var rect = contentRect.ToCoreRect();

            rootElement.ViewBox.MinX = rect.X;
            rootElement.ViewBox.MinY = rect.Y;
            rootElement.ViewBox.Width = rect.Width;
            rootElement.ViewBox.Height = rect.Height;
        }
        public static SizeF GetSize(this SvgImage image) {
            return new System.Windows.Size(image.Width, image.Height).ToWinSize();
        }
        public static SvgElement FindElementByTag(SvgElement root, object tag) {
            // Depth-first, parent before children, first match wins. object.Equals treats two
            // nulls as equal, so a null tag matches the first element without a tag.
            if(Equals(root.Tag, tag)) return root;

            foreach(var element in root.Elements) {
                var foundtag = FindElementByTag(element, tag);

                if(foundtag != null)
                    return foundtag;
            }

            return null;
        }
        public static GraphicsPath GetDeepVisualElementPath(SvgImage image, SvgElementPathKind pathKind = SvgElementPathKind.ElementPath) {
            var renderImage = new SvgBitmap(image);
            var transforms = new Stack<Matrix>();

            // Transforms are pushed as the search unwinds, the leaf first and the root's child
            // last, so popping yields the outermost first.
            var deepVisualElement = GetDeepVisualElement(image.Root, element => {
                transforms.Push(SvgElementHelper.GetElementTransform(element).ToWinMatrix());
            });

            SvgElementWrapper targetElement = null;

            foreach(SvgElementWrapper element in renderImage.Elements) {
                if(element.Element == deepVisualElement) {
                    targetElement = element;
                    break;
                }
            }
            // Null when the image has no drawable leaf or the bitmap has no wrapper for it.
            if(targetElement == null)
                return null;

            // Cloned so widening and transforming below leave the wrapper's own path untouched.
            var elementPath = (GraphicsPath)targetElement.GetPath(1d).Clone();
            var elementPen = targetElement.GetPen(1d);

            // For an outline the path becomes the area its pen covers; 0.01 sets how closely
            // curves are followed.
            if(elementPen != null && pathKind == SvgElementPathKind.OutlinePath) {
                var unwidenedPath = (GraphicsPath)elementPath.Clone();
                using(var matrix = new Matrix()) {
                    elementPath.Widen(elementPen, matrix, 0.01f);
                }
                // libgdiplus (Mono) does not implement Widen: it leaves the path as it was or, for a
                // curve, flattens it, so the path covers no more than before.
                if(elementPath.GetBounds() == unwidenedPath.GetBounds())
                    elementPath = WidenStroke(unwidenedPath, elementPen.Width);
            }

            // Multiply prepends by default, so after combining root, g1, g2 and the leaf, the
            // leaf's own transform applies first and the root's last, mapping leaf coordinates to
            // image coordinates.
            var matrixFromDrawingToImage = SvgElementHelper.GetElementTransform(image.Root).ToWinMatrix();
            while(transforms.Count != 0)
                matrixFromDrawingToImage.Multiply(transforms.Pop());

            elementPath.Transform(matrixFromDrawingToImage);

            // An outline needs a stroke, and an element without a pen has none.
            if(pathKind == SvgElementPathKind.OutlinePath && elementPen == null)
                return null;

            return elementPath;
        }
        /// <summary>
        /// The area a stroke of the width covers along the path, built by hand: a band along each
        /// flattened segment and a disc at each point, all turning the same way and filled by the
        /// nonzero rule, so they add up to one area.
        /// </summary>
        static GraphicsPath WidenStroke(GraphicsPath path, float width) {
            // Winding fill lets overlapping shapes of one orientation merge into one area. A
            // non-positive width yields an empty path.
            var result = new GraphicsPath(FillMode.Winding);
            float half = width / 2;
            if(half <= 0)
                return result;
            using(var flat = (GraphicsPath)path.Clone()) {
                // Flattening turns curves into line segments, so each band can be a straight
                // quadrilateral.
                flat.Flatten(new Matrix(), 0.01f);
                var points = flat.PathPoints;
                var types = flat.PathTypes;
                int start = 0;
                for(int i = 0; i < points.Length; i++) {
                    // A figure ends before the next start point, or at the last point.
                    if(i + 1 < points.Length && (types[i + 1] & (byte)PathPointType.PathTypeMask) != (byte)PathPointType.Start)
                        continue;
                    // Types Start, Line, Line|CloseSubpath, Start, Line split into figures of
                    // points 0 to 2 and 3 to 4. A closed figure gets its first point appended so
                    // the closing edge also gets a band.
                    var figure = points.Skip(start).Take(i - start + 1).ToList();
                    if((types[i] & (byte)PathPointType.CloseSubpath) != 0)
                        figure.Add(figure[0]);
                    for(int k = 0; k + 1 < figure.Count; k++) {
                        PointF a = figure[k], b = figure[k + 1];
                        float dx = b.X - a.X, dy = b.Y - a.Y, length = (float)Math.Sqrt(dx * dx + dy * dy);
                        // A zero-length segment has no direction and dividing by its length would
                        // give NaN, so it is skipped; the disc still covers its point.
                        if(length == 0)
                            continue;
                        // (nx, ny) is the unit normal times half: segment (0, 0) to (10, 0) with
                        // half 1 gives (0, 1) and the band (0, 1), (10, 1), (10, -1), (0, -1).
                        float nx = -dy / length * half, ny = dx / length * half;
                        AddClockwisePolygon(result, new[] { new PointF(a.X + nx, a.Y + ny), new PointF(b.X + nx, b.Y + ny), new PointF(b.X - nx, b.Y - ny), new PointF(a.X - nx, a.Y - ny) });
                    }
                    // A 16-sided disc of radius half at each point rounds joins and ends; Distinct
                    // drops the closing copy of the first point.
                    foreach(var point in figure.Distinct())
                        AddClockwisePolygon(result, Enumerable.Range(0, 16).Select(k => new PointF(point.X + half * (float)Math.Cos(k * Math.PI / 8), point.Y + half * (float)Math.Sin(k * Math.PI / 8))).ToArray());
                    start = i + 1;
                }
            }
            return result;
        }
        static void AddClockwisePolygon(GraphicsPath path, PointF[] polygon) {
            // Shoelace sum, twice the signed area: square (0, 0), (1, 0), (1, 1), (0, 1) gives 2
            // and is kept; the reversed square gives -2 and is flipped, so every polygon ends with
            // a positive sum.
            double area = 0;
            for(int i = 0; i < polygon.Length; i++) {
                var next = polygon[(i + 1) % polygon.Length];
                area += polygon[i].X * next.Y - next.X * polygon[i].Y;
            }
            if(area < 0)
                Array.Reverse(polygon);
            path.AddPolygon(polygon);
        }
        public static void SetDeepVisualElementProperty(SvgImage image, Action<SvgElementProperties> setter) {
            // The image must contain a drawable leaf, as a null element fails in
            // GetElementProperties.
            var deepVisualElement = GetDeepVisualElement(image.Root);
            SetElementProperty(image, deepVisualElement, setter);
        }
        public static void SetElementProperty(SvgImage image, SvgElement element, Action<SvgElementProperties> propertySetter) {
            // The replacement lands only in the local parameter, so the caller's variable still
            // points to the removed element; use the ref overload to keep it.
            SetElementProperty(image, ref element, propertySetter);
        }
        /// <summary>
        /// Sets property of some element with reassigning it: the element is replaced in its parent by a clone with the changed properties.
        /// </summary>
        /// <param name="image"></param>
        /// <param name="element">element may be reassigned</param>
        /// <param name="propertySetter"></param>
        public static void SetElementProperty(SvgImage image, ref SvgElement element, Action<SvgElementProperties> propertySetter) {
            // Properties the setter leaves alone are carried over from the element unchanged.
            var properties = GetElementProperties(element);
            propertySetter(properties);
            SetElementProperties(image, ref element, properties);
        }
        public static void SetElementProperties(SvgImage image, ref SvgElement element, SvgElementProperties properties) {
            // element must sit below image.Root; for the root itself the parent lookup gives null.
            SvgElement parent = GetParentElement(image.Root, element);
            SvgElement newElement = element.Clone(properties);

            // The index is taken before removal so the clone returns to the same slot and drawing
            // order is kept.
            var index = parent.Elements.IndexOf(element);
            parent.Elements.Remove(element);
            parent.Elements.Insert(index, newElement);
            element = newElement;
        }

        public static bool CheckNonVisualSvgElement(SvgElement element) {
            return CheckEntranceInElementGroup(element, NonVisualSvgElementTypes);
        }

        public static bool CheckStaticSvgElement(SvgElement element) {
            return CheckEntranceInElementGroup(element, StaticSvgElementTypes);
        }

        public static bool CheckHierarchicalSvgElement(SvgElement element) {
            return CheckEntranceInElementGroup(element, HierarchicalSvgElementTypes);
        }

        static Boolean CheckEntranceInElementGroup(SvgElement element, Type[] svgElementTypes) {
            foreach(var type in svgElementTypes) {
                // IsAssignableFrom also counts subclasses of the listed types.
                if(type.IsAssignableFrom(element.GetType()))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Never returned as drawable leaves, though their children are still searched unless the
        /// type is also static.
        /// </summary>
        static Type[] NonVisualSvgElementTypes = new Type[] {
            typeof(SvgRoot),
            typeof(SvgGroup),
            typeof(SvgDefinitions),
            typeof(SvgClipPath),
            typeof(SvgStyleElement),
            typeof(SvgGradient)
        };

        /// <summary>
        /// GetDeepVisualElement skips subtrees of these types entirely.
        /// </summary>
        static Type[] StaticSvgElementTypes = new Type[] {
            typeof(SvgClipPath),
            typeof(SvgDefinitions),
            typeof(SvgStyleElement),
            typeof(SvgGradient)
        };

        static Type[] HierarchicalSvgElementTypes = new Type[] {
            typeof(SvgRoot),
            typeof(SvgGroup)
        };

        public static SvgElementProperties GetElementProperties(SvgElement element) {
            var properties = new SvgElementProperties();

            properties.Fill = element.Fill;
            properties.Opacity = element.Opacity;
            properties.FillOpacity = element.FillOpacity;
            properties.Id = element.Id;
            properties.StyleName = element.StyleName;
            properties.Style = element.Style;
            properties.Stroke = element.Stroke;
            properties.StrokeWidth = element.StrokeWidth;
            properties.StrokeLineCap = element.StrokeLineCap;
            properties.StrokeLineJoin = element.StrokeLineJoin;
            properties.StrokeMiterLimit = element.StrokeMiterLimit;
            properties.StrokeDashArray = element.StrokeDashArray;
            properties.StrokeDashOffset = element.StrokeDashOffset;
            properties.StrokeOpacity = element.StrokeOpacity;
            properties.Display = element.Display;
            properties.FillRule = element.FillRule;
            properties.Brightness = element.Brightness;
            properties.UsePalette = element.UsePalette;

            foreach(var trans in element.Transformations) properties.Transformations.Add(trans);

            return properties;
        }
        public static SvgElement GetRootElement(SvgElement element) {
            if(element.Parent == null) return element;
            return GetRootElement(element.Parent);
        }
        public static SvgElement GetDeepVisualElement(SvgImage image) {
            return GetDeepVisualElement(image.Root);
        }

        public static SvgElementWrapper GetDeepVisualElementWrapper(SvgImage image) {
            SvgElement deepVisualElement = GetDeepVisualElement(image);
            return GetElementWrapper(image, deepVisualElement);
        }

        public static SvgElementWrapper GetElementWrapper(SvgImage image, SvgElement element) {
            // Each call renders the image anew; null if the element has no wrapper.
            SvgBitmap svgBitmap = new SvgBitmap(image);
            return svgBitmap.Elements.FirstOrDefault(el => el.Element == element);
        }

        public static SvgElement GetDeepVisualElement(SvgElement rootElement, Action<SvgElement> action = null) {
            // A leaf counts only if it is not a non-visual type, so an empty group is passed over
            // and the next sibling is tried. For root > defs, g > path, defs is skipped, g is
            // searched and path returned.
            if(rootElement.Elements.Count == 0 && !CheckNonVisualSvgElement(rootElement))
                return rootElement;

            foreach(var element in rootElement.Elements) {
                if(CheckStaticSvgElement(element)) continue;

                var foundelement = GetDeepVisualElement(element, action);
                if(foundelement != null) {
                    // action runs on each element along the found path below rootElement,
                    // innermost first, never on rootElement itself.
                    if(action != null) action(element);
                    return foundelement;
                }
            }

            return null;
        }

        /// <summary>
        /// Performs some action with each element, starting from the specified root or from image.Root.
        /// </summary>
        /// <param name="image"></param>
        /// <param name="modifier">this delegate should return root element that is passed to it.</param>
        /// <param name="root">root element might be specified if starting from image.Root is not convenient.</param>
        internal static void ForEachElement(SvgImage image, Func<SvgElement, SvgElement> modifier, SvgElement root = null) {
            var rootToUse = root;
            if(root == null) {
                rootToUse = image.Root;
            }
            ForEachElement(rootToUse, modifier);
        }

        /// <summary>
        /// Performs some action with each element in SvgElement's Elements collection hierarchically.
        /// </summary>
        /// <param name="root"></param>
        /// <param name="modifier"></param>
        internal static void ForEachElement(SvgElement root, Func<SvgElement, SvgElement> modifier) {
            // The modifier runs before the children are read and its return value is what is
            // descended into, so a modifier that replaces the element must return the replacement.
            root = modifier(root);

            // The snapshot lets the modifier replace children in the live collection during the
            // walk; they are visited last to first.
            var elements = root.Elements.ToList();
            for(int i = elements.Count - 1; i >= 0; i--) {
                SvgElement element = elements[i];
                ForEachElement(element, modifier);
            }
        }
        public static SvgElement GetParentElement(SvgElement root, SvgElement element) {
            // Depth-first search by reference; null when element is root itself or not in the
            // tree.
            foreach(var el in root.Elements) {
                if(el == element) return root;

                var fountEl = GetParentElement(el, element);
                if(fountEl != null)
                    return fountEl;
            }

            return null;
        }
        public static void ColorizeToPaletteColors(SvgImage image) {
            ForEachElement(image, (e) => {
                // Non-visual elements are returned unchanged, but their children are still
                // visited.
                if(CheckNonVisualSvgElement(e)) return e;

                // By ref, so the clone that replaced e is what ForEachElement descends into.
                ColorizeElementToPaletteColors(image, ref e);

                return e;
            });
        }

        /// <summary>
        /// Colorize elements of svg image to IconPalettes palettes of colors.
        /// </summary>
        /// <param name="renderImage">It is necessary to keep render image state in property</param>
        /// <param name="element">Element is to be reassigned and should retain elements order.</param>
        public static void ColorizeElementToPaletteColors(SvgImage renderImage, ref SvgElement element) {
            ColorizeElementToPaletteColors(
                renderImage, ref element,
            (propPredicate, el, color, svgColor) => {
                // One branch runs per call, chosen by the caller's predicate. The fill branch
                // clears the inline style, names the matched palette color as style and writes its
                // hex; alpha 128 becomes opacity 128 / 255, about 0.502.
                if(propPredicate("Fill")) {
                    SetElementProperty(renderImage, ref el, p => {
                        p.Style = null;
                        p.StyleName = svgColor.Name;
                        p.Fill = IconPalettes.GetPaletteHexColorByStyle("defaultPalette", svgColor.Name);
                        p.FillOpacity = color.A / 255d;
                    });
                }
                else if(propPredicate("Stroke")) {
                    // The stroke branch keeps the style name and takes the hex for the same color
                    // name from the stroke palette.
                    SetElementProperty(renderImage, ref el, p => {
                        p.Style = null;
                        p.Stroke = IconPalettes.GetPaletteHexColorByStyle("strokePalette", svgColor.Name);
                        p.StrokeOpacity = color.A / 255d;
                    });
                }

                // el now holds the clone SetElementProperty put in the tree, so the caller gets
                // the replacement.
                return el;
            });
        }

        /// <summary>
        /// Colorize elements of svg image to IconPalettes palettes of colors using certain assign color strategy.
        /// </summary>
        /// <param name="renderImage">It is necessary to keep render image state in property</param>
        /// <param name="element">Element is to be reassigned and should retain elements order.</param>
        /// <param name="colorAssignStrategyAction">Switch strategy. 
        /// To work correctly it necessary for delegate to receive predicate action initiator as a param and
        /// to pass changed element to return value.</param>
        public static void ColorizeElementToPaletteColors(SvgImage renderImage, ref SvgElement element, Func<Predicate<String>, SvgElement, Color, SvgColor, SvgElement> colorAssignStrategyAction) {
            // For icons, it is necessary to consider stroke & fill simultaneously
            var fill = element.StyleName;
            var stroke = element.Stroke;
            // Skipped when the style name is already a default palette style and the stroke is
            // empty or already a stroke palette style.
            if(String.IsNullOrEmpty(stroke) || IconPalettes.PaletteHasStyle("strokePalette", stroke)) {
                if(IconPalettes.PaletteHasStyle("defaultPalette", fill)) return;
            }

            // The bitmap resolves the element's effective colors; an element it does not render is
            // left as it is.
            var svgBitmap = new SvgBitmap(renderImage);
            var elementToCompare = element;
            var elementWrapper = svgBitmap.Elements.FirstOrDefault(w => w.Element == elementToCompare);
            if(elementWrapper == null) return;

            // A fill of "none", in any case, is not recolored.
            if(!element.Fill.Equals("none", StringComparison.InvariantCultureIgnoreCase)) {
                Color fillColor = elementWrapper.GetColor(IconPalettes.Default, element.Fill, element.FillOpacity, element.Brightness, element.UsePalette);
                SvgColor similarSvgColor = PaletteColorMatchingHelper.GetSimilarSvgColor("defaultPalette", fillColor);
                element = colorAssignStrategyAction(x => x == "Fill", element, fillColor, similarSvgColor);
            }

            // stroke was read before the fill step, so this checks the element's original stroke.
            if(String.IsNullOrEmpty(stroke)) return;

            // need get color again because element may be changed during last call
            Color strokeColor = elementWrapper.GetColor(IconPalettes.Default, element.Stroke, element.StrokeOpacity, element.Brightness, element.UsePalette);
            var strokeCol = PaletteColorMatchingHelper.GetSimilarSvgColor("defaultPalette", strokeColor);

            // The strategy gets the element as possibly replaced by the fill step, and its result
            // reaches the caller through ref.
            element = colorAssignStrategyAction(x => x == "Stroke", element, strokeColor, strokeCol);
        }
    }
}
