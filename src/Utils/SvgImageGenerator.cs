/*
 * Splits an SVG image into one cropped image per visible leaf element and joins diagram shapes
 * back into one SVG image. Splitting copies the image's first element into a node tree, inlines
 * use references and collects non-visual elements into a static skeleton. It then renders each
 * leaf with its ancestor chain and that skeleton, and crops the result to the drawn content.
 * Joining flattens containers into absolute shape bounds and wraps each shape's image in a
 * translated and possibly rotated group. Static elements are shared by tag, and the view box is
 * padded as in the diagram. Tags, mostly hash codes, link nodes across the many tree copies.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Utils.Svg;
using DevExpress.XtraDiagram;
using SvgIconBuilder.Components;

namespace SvgIconBuilder.Utils {
    public static partial class SvgImageGenerator {
        /// <summary>
        /// Each extracted image is passed to the parameters together with its content bounds in the
        /// source image's coordinates, so the shape is created where that element was drawn.
        /// </summary>
        public static IEnumerable<SvgElementShape> GenerateSvgElementShapesFrom(SvgImage svgImage, SvgElementsGenerationParameters parameters) {
            List<SvgElementShape> res = new List<SvgElementShape>();
            foreach (var svgElementImage in ExtractSvgElementImages(svgImage)) {
                res.Add(parameters.GenerateShapeWith(svgElementImage.Image, svgElementImage.Bounds));
            }
            return res.ToArray();
        }
        /// <summary>
        /// Padding is measured from RotatedBounds, which keep diagram coordinates because only
        /// Bounds are shifted by EnsureShapeInfos, so the gap to the supplied view box survives the
        /// move to the origin.
        /// </summary>
        public static SvgImage BuildSvgImageFrom(IEnumerable<DiagramItem> items, RectangleF viewBox) {
            SvgElementShapeInfo[] shapeInfos = EnsureShapeInfos(items);
            PaddingF viewBoxPadding = CalcViewBoxPadding(shapeInfos, viewBox);
            return BuildSvgImageHierarchy(shapeInfos, viewBoxPadding);
        }
        static PaddingF CalcViewBoxPadding(SvgElementShapeInfo[] shapeInfos, RectangleF viewBox) {
            var contentArea = GetContentArea(shapeInfos.Select(s => s.RotatedBounds));
            // Example: content spanning x 10..90 inside a view box spanning 0..100 gives left and
            // right padding of 10; content sticking out of the view box gives negative padding.
            return new PaddingF(contentArea.Left - viewBox.Left, viewBox.Right - contentArea.Right, contentArea.Top - viewBox.Top, viewBox.Bottom - contentArea.Bottom);
        }
        static SvgElementShapeInfo[] EnsureShapeInfos(IEnumerable<DiagramItem> items) {
            SvgElementShapeInfo[] shapeInfos = CreateShapeInfos(items).ToArray();
            // The union uses unrotated bounds. Shapes at (50,40,20,20) and (80,60,10,10) give an
            // area at (50,40), so they move to (0,0) and (30,20).
            var contentArea = GetContentArea(shapeInfos.Select(x => x.Bounds));
            AdjustShapeInfoLocations(contentArea, shapeInfos);
            return shapeInfos;
        }
        /// <summary>
        /// Recursion shares one result list and carries an offset for container-relative item
        /// locations; every item that isn't a container is taken as an SvgElementShape.
        /// </summary>
        static IEnumerable<SvgElementShapeInfo> CreateShapeInfos(IEnumerable<DiagramItem> items, PointF offset = default(PointF), List<SvgElementShapeInfo> shapeInfos = null) {
            if (shapeInfos == null)
                shapeInfos = new List<SvgElementShapeInfo>();
            foreach (var item in items) {
                if (item is DiagramContainer) {
                    DiagramContainer container = item as DiagramContainer;
                    // Offsets add up through nesting: a shape at (5,5) in a container at (10,10)
                    // inside a container at (100,100) ends at (115,115).
                    CreateShapeInfos(container.Items, offset + new SizeF(container.Bounds.Location), shapeInfos);
                }
                else {
                    shapeInfos.Add(new SvgElementShapeInfo(item as SvgElementShape, offset));
                }
            }
            return shapeInfos;
        }
        static void AdjustShapeInfoLocations(RectangleF contentArea, SvgElementShapeInfo[] shapesInfo) {
            for (int i = 0; i < shapesInfo.Length; i++) {
                var shapeInfo = shapesInfo[i];
                // Only Bounds is shifted; RotatedBounds keeps the value computed in the
                // constructor.
                shapeInfo.Bounds = new RectangleF(shapeInfo.Bounds.Location - new SizeF(contentArea.Location), shapeInfo.Bounds.Size);
            }
        }
        static SvgImage BuildSvgImageHierarchy(SvgElementShapeInfo[] shapeInfos, PaddingF viewBoxMargins) {
            // The xlink namespace property is set while copying a fresh root, so the built
            // document declares it.
            var svgRoot = (SvgRoot)SvgRoot.Create().DeepCopy((e, h) => {
                h["XmlnsXlink"] = "http://www.w3.org/1999/xlink";
            });
            // Shapes are appended in order, so later items paint over earlier ones.
            foreach (var shapeInfo in shapeInfos) {
                InsertShapeImageToHierarchy(svgRoot, shapeInfo);
            }
            SvgImage image = SvgImage.Create(svgRoot);
            // The final view box is the rendered content bounds widened by the padding that was
            // measured in the diagram.
            return SvgImageEditingHelper.AdjustViewBoxToRect(image, GetViewBoxBounds(new SvgBitmap(image).GetBounds(true), viewBoxMargins));
        }
        static RectangleF GetViewBoxBounds(RectangleF contentRectangle, PaddingF viewBoxMargins) {
            // Example: content (0,0,80,60) with left and right padding 10 and top and bottom
            // padding 5 gives (-10,-5,100,70).
            return new RectangleF(contentRectangle.X - viewBoxMargins.Left, contentRectangle.Y - viewBoxMargins.Top, contentRectangle.Width + viewBoxMargins.Left + viewBoxMargins.Right,
                contentRectangle.Height + viewBoxMargins.Top + viewBoxMargins.Bottom);
        }
        /// <summary>
        /// The group takes the image root's properties and transformations first, and the shape's
        /// translate and rotate go after them. The image is the instance cached by the shape info,
        /// so all edits here touch that same object.
        /// </summary>
        static void InsertShapeImageToHierarchy(SvgRoot target, SvgElementShapeInfo shapeInfo) {
            SvgImage image = shapeInfo.Image;
            SvgElement root = image.Root;
            SvgTransformGroup resultElement = SvgTransformGroup.Create(SvgImageEditingHelper.GetElementProperties(root));
            resultElement.Transformations.AddRange(root.Transformations);
            AssignShapeTransformations(resultElement, shapeInfo);
            // This must run before the copy loop below, because it removes static elements from
            // the image's tree; otherwise they would end up inside the shape's group.
            ReplaceStaticElementsTo(target, root);
            foreach (var imageElement in image.Root.Elements) {
                resultElement.Elements.Add(imageElement);
            }
            target.Elements.Add(resultElement);
        }
        /// <summary>
        /// Matches are collected first and removed afterwards, so the tree isn't changed while
        /// ForEachElement walks it. The tag prefix is the one written by MarkAsStaticElement.
        /// </summary>
        static void ReplaceStaticElementsTo(SvgElement target, SvgElement root) {
            var imageStaticElements = new List<SvgElement>();
            SvgImageEditingHelper.ForEachElement(root, x => {
                if (x.Tag is string && (((string)x.Tag).StartsWith("staticElement_"))) {
                    imageStaticElements.Add(x);
                }
                return x;
            });
            foreach (var staticElement in imageStaticElements) {
                // A static element whose tag is already present in the target is dropped, so each
                // tag appears once; new ones go to index 0 so they come before all shape groups.
                var exisedElement = SvgImageEditingHelper.FindElementByTag(target, staticElement.Tag);
                var parent = SvgImageEditingHelper.GetParentElement(root, staticElement);
                parent.Elements.Remove(staticElement);
                if (exisedElement == null) {
                    target.Elements.Insert(0, staticElement);
                }
            }
        }
        /// <summary>
        /// The translation puts the image's drawn top-left at the shape bounds. Example: Bounds.X
        /// 30, view box MinX 0, content X 4 gives 26. The rotation centre is the bounds centre
        /// minus that translation, because it is given in the group's untranslated coordinates.
        /// With bounds (30,20,10,10) and translation (26,18), the centre is (9,7), which lands on
        /// (35,25). The diagram angle is used with its sign flipped.
        /// </summary>
        static void AssignShapeTransformations(SvgElement targetElement, SvgElementShapeInfo shapeInfo) {
            SvgImage image = shapeInfo.Image;
            var contentBounds = new SvgBitmap(shapeInfo.Image).GetBounds(true);
            var contentBoundsLocation = contentBounds.Location;
            var newLocation = new System.Windows.Point((shapeInfo.Bounds.X - image.Root.ViewBox.MinX) - contentBoundsLocation.X, (shapeInfo.Bounds.Y - image.Root.ViewBox.MinY) - contentBoundsLocation.Y);
            targetElement.Transformations.Add(new SvgTranslate(newLocation.X, newLocation.Y));
            if (shapeInfo.Shape.Angle != 0) {
                targetElement.Transformations.Add(new SvgRotate(-shapeInfo.Shape.Angle, shapeInfo.Bounds.X - newLocation.X + shapeInfo.Bounds.Width / 2, shapeInfo.Bounds.Y - newLocation.Y + shapeInfo.Bounds.Height / 2));
            }
        }
        /// <summary>
        /// Rectangles with zero or negative width or height are ignored; if none are left,
        /// RectangleF.Empty is returned.
        /// </summary>
        static RectangleF GetContentArea(IEnumerable<RectangleF> itemRectangles) {
            List<float> xs = new List<float>();
            List<float> ys = new List<float>();
            foreach (var itemRectangle in itemRectangles) {
                if (!itemRectangle.IsEmpty) {
                    xs.AddRange(new[] { itemRectangle.X, itemRectangle.Right });
                    ys.AddRange(new[] { itemRectangle.Y, itemRectangle.Bottom });
                }
            }
            if (xs.Count > 0 && ys.Count > 0) {
                float xMin = xs.Min();
                float yMin = ys.Min();
                return new RectangleF(xMin, yMin, xs.Max() - xMin, ys.Max() - yMin);
            }
            return RectangleF.Empty;
        }
        /// <summary>
        /// Tagging the root with its own hash code lets later copies find their counterpart of the
        /// root by tag. References are inlined before the root-only Copy is taken, so the static
        /// skeleton and the extraction both see the expanded tree.
        /// </summary>
        static IList<SvgElementImageInfo> ExtractSvgElementImages(SvgImage image) {
            var originalImageNode = SvgElementNode.FromImage(image, true);
            originalImageNode.Tag = originalImageNode.GetHashCode(); // for original reference 
            UnwrapImageReferences(originalImageNode);
            var resultImageNode = originalImageNode.Copy();
            BuildSvgElementImageStaticHierarchy(resultImageNode, originalImageNode, out List<object> elementsToSkipTags);
            return ExtractSvgElementImages(resultImageNode, originalImageNode, elementsToSkipTags);
        }
        /// <summary>
        /// Each call either emits one image for a visible leaf or extends a fresh copy of the
        /// target chain and recurses into the children. Subtrees whose tag is in the skip list are
        /// left out together with all their descendants.
        /// </summary>
        static IList<SvgElementImageInfo> ExtractSvgElementImages(SvgElementNode target, SvgElementNode current, List<object> elementsToSkipTags, List<SvgElementImageInfo> svgElementImageInfos = null) {
            if (elementsToSkipTags.Any(t => object.Equals(t, current.Tag))) {
                return svgElementImageInfos;
            }
            if (svgElementImageInfos == null) {
                svgElementImageInfos = new List<SvgElementImageInfo>();
            }
            // A leaf that is non-visual fails this test and falls through; it has no children, so
            // it adds nothing.
            if (current.Items.Count == 0 && !CheckNonVisualElement(current)) {
                // The whole target tree is copied, so each leaf's image holds only the skeleton,
                // its own ancestor chain and itself, and the shared target stays unchanged.
                SvgElementNode newStaticElementsNode = target.Root.DeepCopy();
                target = newStaticElementsNode.Find(target.Tag);
                target.Items.Add(current.DeepCopy());
                var image = newStaticElementsNode.BuildImage();
                var bounds = GetImageContentBounds(image);
                // A leaf that draws nothing has empty bounds and yields no image.
                if (bounds.IsEmpty) {
                    return svgElementImageInfos;
                }
                image = SvgImageEditingHelper.AdjustViewBoxToRect(image, bounds);
                SvgElementImageInfo svgElementImageInfo = new SvgElementImageInfo { Image = image, Bounds = bounds };
                svgElementImageInfos.Add(svgElementImageInfo);
                return svgElementImageInfos;
            }
            // A node already in the target, for example an ancestor kept by the static skeleton,
            // is found by its tag and not added again.
            if (!object.Equals(target.Tag, current.Tag)) {
                var existedNode = target.Find(current.Tag);
                if (existedNode == null) {
                    // The new hash-code tag is copied into the shell through DeepCopy, so the Find
                    // calls in the loop below can locate this node in later copies.
                    current.Tag = current.GetHashCode();
                    existedNode = current.DeepCopy();
                    existedNode.Items.Clear();
                    var targetParentCopy = target.Root.DeepCopy();
                    var targetParentNode = targetParentCopy.Find(target.Tag);
                    targetParentNode.Items.Add(existedNode);
                    existedNode.Parent = targetParentNode;
                    target = existedNode;
                }
            }
            foreach (var item in current.Items) {
                // Every child starts from its own copy of the tree, so one sibling's branch never
                // shows up in another sibling's image.
                var parentCopy = target.Root.DeepCopy();
                var parentNode = parentCopy.Find(current.Tag);
                ExtractSvgElementImages(parentNode, item, elementsToSkipTags, svgElementImageInfos);
            }
            return svgElementImageInfos;
        }
        static RectangleF GetImageContentBounds(SvgImage image) {
            SvgBitmap bitmap = new SvgBitmap(image);
            return bitmap.GetBounds(true);
        }
        static void BuildSvgElementImageStaticHierarchy(SvgElementNode target, SvgElementNode current, out List<object> elementToSkipTags) {
            elementToSkipTags = new List<object>();
            BuildSvgElementImageStaticHierarchy(target, current, elementToSkipTags);
        }
        /// <summary>
        /// Only use nodes outside other use nodes' subtrees start a pass. Each pass swaps a use for
        /// a group wrapping a copy of the referenced element, then queues any use nodes found
        /// inside that copy.
        /// </summary>
        static void UnwrapImageReferences(SvgElementNode root) {
            var elementNodesWithReference = new List<SvgElementNode>();
            root.ForeEachItem(n => {
                if (n.Is<SvgUse>()) {
                    elementNodesWithReference.Add(n);
                }
            });
            elementNodesWithReference = elementNodesWithReference
                .Where(n => !elementNodesWithReference.Any(x => n.IsChildOf(x)))
                .ToList();
            foreach (var top in elementNodesWithReference) {
                List<SvgElementNode> refs = new List<SvgElementNode> { top };
                // An index loop is used because refs grows while it runs and the appended nodes
                // must be processed too.
                for (var i = 0; i < refs.Count; i++) {
                    var node = refs[i];
                    if (node.As<SvgUse>().ReferencedElement != null) {
                        // Example: both "url(#a1)" and "#a1" become "a1".
                        var refId = GetReferenceId(node.As<SvgUse>().ReferencedElement.ToString());
                        // The lookup searches the whole tree from the root, including copies that
                        // earlier passes already inlined.
                        var referencedNode = root.Find(n => n.Element.Id == refId);
                        var clonedReferenceNode = referencedNode.DeepCopy(ps => {
                            if (ps.ContainsKey("Id")) {
                                // we don't want to set this Id, because SvgUse contains such id already and it is invalid to have 2 elements with equal ids in one document.
                                ps.Remove("Id");
                            }
                        });
                        var wrapperNode = clonedReferenceNode.WrapIn<SvgGroup>();
                        // Properties of the use element move to the wrapping group, so settings on
                        // the use still apply to the inlined content.
                        wrapperNode.SetElementProperties(node.GetElementProperties());
                        node.Replace(wrapperNode);
                        clonedReferenceNode.ForeEachItem(n => {
                            if (n.Is<SvgUse>()) {
                                refs.Add(n);
                            }
                        });
                    }
                }
            }
        }
        static string GetReferenceId(string reference) {
            if (reference.StartsWith("url(")) {
                reference = reference.Substring(4).TrimEnd(')');
            }
            if (reference.StartsWith("#")) {
                reference = reference.Substring(1);
            }
            return reference;
        }
        /// <summary>
        /// Returns true when the subtree holds an element that may be static; only such branches
        /// are kept in the target skeleton. Empty groups and elements the helper reports as static
        /// are recorded in the skip list along the way.
        /// </summary>
        static bool BuildSvgElementImageStaticHierarchy(SvgElementNode target, SvgElementNode current, List<object> elementToSkipTags) {
            if (elementToSkipTags == null) {
                elementToSkipTags = new List<object>();
            }
            if (CheckIfNecessarySkipElement(current)) {
                elementToSkipTags.Add(current.Tag);
            }
            // The children of a markable element go into the target unchanged and without copying,
            // and their subtree isn't walked further.
            if (CheckIfMayBeMarkAsStaticElement(current)) {
                MarkAsStaticElement(target);
                current.Items.ToList().ForEach(x => { target.Items.Add(x); });
                return true;
            }
            bool result = false;
            foreach (var item in current.Items) {
                // The tag is set before copying, so the skeleton copy shares it and extraction can
                // find the matching node.
                item.Tag = item.GetHashCode();
                var targetItem = item.DeepCopy();
                targetItem.Items.Clear();
                if (BuildSvgElementImageStaticHierarchy(targetItem, item, elementToSkipTags)) {
                    target.Items.Add(targetItem);
                    result = true;
                }
            }
            return result;
        }
        /// <summary>
        /// The tag is built from the element's hash code with the prefix that
        /// ReplaceStaticElementsTo searches for when shapes are joined.
        /// </summary>
        static void MarkAsStaticElement(SvgElementNode elementNode) {
            elementNode.Element = elementNode.Element.DeepCopy((e, h) => {
                h["Tag"] = $"staticElement_id{elementNode.Element.GetHashCode()}";
            });
        }
        /// <summary>
        /// A candidate must be non-visual and must not be an empty group or hierarchical, as judged
        /// by the helper checks.
        /// </summary>
        static bool CheckIfMayBeMarkAsStaticElement(SvgElementNode element) {
            return CheckNonVisualElement(element) && !CheckUselessElement(element) && !CheckHierarchicalElement(element);
        }
        static bool CheckUselessElement(SvgElementNode element) {
            // A group with no child nodes counts as useless.
            return element.Items.Count == 0 && element.Is<SvgGroup>();
        }
        static bool CheckIfNecessarySkipElement(SvgElementNode element) {
            return CheckUselessElement(element) || CheckStaticElement(element);
        }
        static bool CheckNonVisualElement(SvgElementNode element) {
            return SvgImageEditingHelper.CheckNonVisualSvgElement(element.Element);
        }
        static bool CheckStaticElement(SvgElementNode element) {
            return SvgImageEditingHelper.CheckStaticSvgElement(element.Element);
        }
        static bool CheckHierarchicalElement(SvgElementNode element) {
            return SvgImageEditingHelper.CheckHierarchicalSvgElement(element.Element);
        }
        /// <summary>
        /// Holds an image cropped to one element together with that element's content bounds in the
        /// source image.
        /// </summary>
        class SvgElementImageInfo {
            public SvgImage Image { get; set; }
            public RectangleF Bounds { get; set; }
        }
        class SvgElementShapeInfo {
            private SvgImage imageCore;
            /// <summary>
            /// Bounds must be set before RotatedBounds, because CalcRotatedBounds reads Bounds.
            /// </summary>
            public SvgElementShapeInfo(SvgElementShape shape, PointF offset = default(PointF)) {
                Shape = shape;
                Bounds = CalcAbsoluteBounds(offset);
                RotatedBounds = CalcRotatedBounds();
            }
            public SvgElementShape Shape { get; set; }
            /// <summary>
            /// The first access clones the shape's render element and caches it, so
            /// AssignShapeTransformations and InsertShapeImageToHierarchy work on the same
            /// instance.
            /// </summary>
            public SvgImage Image {
                get {
                    if (imageCore == null)
                        imageCore = Either.ToRight(Shape.ShapeGeometry.RenderElement).Clone();
                    return imageCore;
                }
            }
            public RectangleF Bounds { get; set; }
            public RectangleF RotatedBounds { get; set; }
            /// <summary>
            /// The location is the shape's location plus the container offset, and the size comes
            /// from Shape.Size.
            /// </summary>
            public RectangleF CalcAbsoluteBounds(PointF offset) {
                return new RectangleF(offset.X + Shape.Bounds.X, offset.Y + Shape.Bounds.Y, Shape.Size.Width, Shape.Size.Height);
            }
            public RectangleF CalcRotatedBounds() {
                // All four corners are rotated, so the result is the full rotated envelope.
                if (Shape.Angle == 0f) return Bounds;
                Matrix m = new Matrix();
                // Example: bounds (0,0,20,10) rotated by 90 around (10,5) give corners (15,-5),
                // (15,15), (5,15) and (5,-5), so the envelope is (5,-5,10,20).
                m.RotateAt(Shape.Angle, new PointF(Bounds.X + Bounds.Width / 2, Bounds.Y + Bounds.Height / 2));
                PointF[] pts = { Bounds.Location, new PointF(Bounds.Right, Bounds.Top), new PointF(Bounds.Right, Bounds.Bottom), new PointF(Bounds.Left, Bounds.Bottom) };
                m.TransformPoints(pts);
                // Matrix holds an unmanaged GDI+ resource, so it is disposed as soon as the points
                // are transformed.
                m.Dispose();
                PointF location = new PointF(pts.Select(p => p.X).Min(), pts.Select(p => p.Y).Min());
                SizeF size = new SizeF(pts.Select(p => p.X).Max() - location.X, pts.Select(p => p.Y).Max() - location.Y);
                return new RectangleF(location, size);
            }
        }
        partial class SvgElementNode {
            /// <summary>
            /// Child nodes are kept here and not in Element.Elements while the tree is being
            /// edited.
            /// </summary>
            List<SvgElementNode> itemsCore;
            public SvgElementNode(SvgElement element) {
                Element = element;
                this.itemsCore = new List<SvgElementNode>();
            }
            /// <summary>
            /// The initializer fills the property table of a fresh T while it is being deep-copied.
            /// </summary>
            public static SvgElementNode Create<T>(Action<Hashtable> elementInitializer = null) where T : SvgElement, new() {
                var element = (T)new T().DeepCopy((e, h) => {
                    if (elementInitializer != null)
                        elementInitializer(h);
                });
                return FromElement(element);
            }
            /// <summary>
            /// Only the image's first element is used. With clone false, FromElement clears that
            /// element's own children inside the image.
            /// </summary>
            public static SvgElementNode FromImage(SvgImage svgImage, bool clone = true) {
                var element = svgImage.Elements.First();
                return FromElement(clone ? element.DeepCopy() : element);
            }
            /// <summary>
            /// Children move into the node tree and the element's list is then cleared, so the tree
            /// alone holds the hierarchy until BuildHierarchy puts it back.
            /// </summary>
            public static SvgElementNode FromElement(SvgElement element) {
                var res = new SvgElementNode(element);
                foreach (var item in element.Elements) {
                    var newNode = FromElement(item);
                    res.Items.Add(newNode);
                    newNode.Parent = res;
                }
                element.Elements.Clear();
                return res;
            }
            /// <summary>
            /// The root is found again on every access by walking Parent links.
            /// </summary>
            public SvgElementNode Root { get { return GetRoot(); } }
            public IList<SvgElementNode> Items { get { return itemsCore; } }
            public SvgElementNode Parent { get; set; }
            public SvgElement Element { get; internal set; }
            public object Tag { get; set; }
            public bool Is<T>() where T : SvgElement {
                return Element is T;
            }
            /// <summary>
            /// Visits nodes in pre-order, the node first and then each child's subtree.
            /// </summary>
            public void ForeEachItem(Action<SvgElementNode> action) {
                action(this);
                foreach (var item in Items) {
                    item.ForeEachItem(action);
                }
            }
            public SvgElementNode GetRoot() {
                var res = this;
                while (res.Parent != null) {
                    res = res.Parent;
                }
                return res;
            }
            /// <summary>
            /// Returns true for descendants at any depth, not only direct children.
            /// </summary>
            public bool IsChildOf(SvgElementNode node) {
                if (node.Items.Contains(this))
                    return true;
                foreach(var child in node.Items) {
                    if (IsChildOf(child))
                        return true;
                }
                return false;
            }
            public void AddNode(SvgElementNode node) {
                InsertNode(Items.Count, node);
            }
            public void RemoveNode(SvgElementNode node) {
                Items.Remove(node);
                node.Parent = null;
            }
            public void RemoveFromHierarchy() {
                if (Parent == null) return;
                Parent.RemoveNode(this);
            }
            /// <summary>
            /// The node is detached from its old parent first, so it never sits in two Items lists.
            /// </summary>
            public void InsertNode(int index, SvgElementNode node) {
                if (node.Parent != null) {
                    node.Parent.RemoveNode(node);
                }
                node.Parent = this;
                Items.Insert(index, node);
            }
            public void Replace<T>(Action<Hashtable> elementInitializer = null) where T : SvgElement, new() {
                Replace(Create<T>(elementInitializer));
            }
            /// <summary>
            /// The replacement takes this node's index, and this node is detached. A node without a
            /// parent is left as it is.
            /// </summary>
            public void Replace(SvgElementNode node) {
                if (Parent == null) return;
                var index = Parent.Items.IndexOf(this);
                Parent.Items.RemoveAt(index);
                Parent.Items.Insert(index, node);
                node.Parent = Parent;
                Parent = null;
            }
            public SvgElementProperties GetElementProperties() {
                return SvgImageEditingHelper.GetElementProperties(Element);
            }
            public void SetElementProperties(SvgElementProperties elementProperties) {
                // Element is replaced with a clone that carries the given properties.
                Element = Element.Clone(elementProperties);
            }
            /// <summary>
            /// The wrapper takes over this node's Parent link but isn't inserted into the parent's
            /// Items; in UnwrapImageReferences Replace places it afterwards.
            /// </summary>
            public SvgElementNode WrapIn<T>(Action<Hashtable> elementInitializer = null) where T : SvgElement, new() {
                var newNode = Create<T>(elementInitializer);
                newNode.Parent = Parent;
                if (Parent != null) {
                    Parent.Items.Remove(this);
                }
                Parent = newNode;
                newNode.Items.Add(this);
                return newNode;
            }
            /// <summary>
            /// Depth-first pre-order search that returns the first match. object.Equals compares
            /// boxed hash-code tags by value, and a null tag matches the first untagged node.
            /// </summary>
            public SvgElementNode Find(object tag) {
                if (object.Equals(Tag, tag))
                    return this;
                foreach (var item in Items) {
                    var res = item.Find(tag);
                    if (res != null)
                        return res;
                }
                return null;
            }
            public SvgElementNode Find(Predicate<SvgElementNode> predicate) {
                if (predicate(this))
                    return this;
                foreach (var item in Items) {
                    var res = item.Find(predicate);
                    if (res != null)
                        return res;
                }
                return null;
            }
            /// <summary>
            /// Copies the element without its children and keeps the tag, so the copy has no items
            /// and no parent but can still be found by the same tag.
            /// </summary>
            public SvgElementNode Copy(Action<Hashtable> updateProps = null) {
                var newElement = Element.DeepCopy((e, h) => {
                    if (updateProps != null)
                        updateProps(h);
                });
                newElement.Elements.Clear();
                SvgElementNode res = new SvgElementNode(newElement);
                res.Tag = Tag;
                res.Parent = null;
                return res;
            }
            /// <summary>
            /// updateProps is applied to every element in the subtree, and each copied child's
            /// Parent is set to its new parent.
            /// </summary>
            public SvgElementNode DeepCopy(Action<Hashtable> updateProps = null) {
                var res = Copy(updateProps);
                foreach (var item in Items) {
                    var it = item.DeepCopy(updateProps);
                    res.Items.Add(it);
                    it.Parent = res;
                }
                return res;
            }
            /// <summary>
            /// Children are reattached in place to this node's own Element, which is returned as it
            /// is.
            /// </summary>
            public SvgElement BuildHierarchy() {
                var element = this.Element;
                foreach (var item in Items) {
                    var newElement = item.BuildHierarchy();
                    element.Elements.Add(newElement);
                }
                return element;
            }
            /// <summary>
            /// The helper refresh runs on the new image after the rebuilt element tree is attached.
            /// </summary>
            public SvgImage BuildImage() {
                var image = new SvgImage();
                image.Elements.Add(BuildHierarchy());
                SvgImageEditingHelper.RefreshImage(ref image);
                return image;
            }
            public override string ToString() {
                return Element.ToString();
            }
        }
    }
}
