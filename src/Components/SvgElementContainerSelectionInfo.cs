/*
 * Keeps, for one shape container, a per-shape record of hit-test regions and selection state, and
 * rebuilds it only when marked dirty. SvgElementContainerSelectionInfo.Calc creates one
 * SvgElementShapeSelectionInfo per SvgElementShape child. Each of those builds clip regions from
 * the shape's SVG paths in shape-relative coordinates and hit-tests the scaled regions against the
 * optional hit point. The container-level object compares the selected item and selection type
 * before and after the rebuild, and raises Changed only when either differs. Callers must call
 * SetDirty before Calc, or Calc returns without doing anything.
 */
using DevExpress.Diagram.Core.Native;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Svg;
using DevExpress.XtraDiagram;
using DevExpress.XtraDiagram.Extensions;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace SvgIconBuilder.Components {
	public class SvgElementContainerSelectionInfo {
        /// <summary>
        /// Incremented for the duration of Calc, so IsOnChanging is true inside Changed handlers
        /// raised from Calc.
        /// </summary>
        private int changeCounter = 0;

        public SvgElementContainerSelectionInfo(SvgElementContainer elementContainer) {
            ElementContainer = elementContainer;
            ElementInfos = new List<SvgElementShapeSelectionInfo>();
        }
        /// <summary>
        /// Linear search by shape reference; returns null when the shape has no record, for example
        /// before the first Calc.
        /// </summary>
        public SvgElementShapeSelectionInfo this[SvgElementShape elementShape] {
            get { return ElementInfos.FirstOrDefault(e => e.Shape == elementShape); }
        }

        public event EventHandler Changed;

        public bool IsOnChanging { get { return changeCounter > 0; } }
        /// <summary>
        /// Reference comparison with the shared Empty instance, not a check on whether ElementInfos
        /// has items.
        /// </summary>
        public bool IsEmpty { get { return this == Empty; } }
        public bool IsReady { get; private set; }

        public PointF? HitPoint { get; private set; }

        public DiagramItem SelectedItem {
            // Falls back to the container itself when no shape has a selection type, so this is
            // never null for a non-null container.
            get { return SelectedElementInfo != null ? SelectedElementInfo.Shape : ElementContainer; }
        }
        public SvgElementSelectionType SelectionType {
            get { return SelectedElementInfo == null ? SvgElementSelectionType.None : SelectedElementInfo.SelectionType; }
        }

        public SvgElementContainer ElementContainer { get; private set; }

        public SvgElementShapeSelectionInfo SelectedElementInfo {
            // The first record in container item order whose selection type is not None.
            get { return ElementInfos.FirstOrDefault(e => e.SelectionType != SvgElementSelectionType.None); }
        }

        public List<SvgElementShapeSelectionInfo> ElementInfos { get; private set; }

        /// <summary>
        /// Does nothing while IsReady is true, and nothing on Empty because its container is null.
        /// </summary>
        public void Calc(PointF? hitPoint = null) {
            if(IsReady || ElementContainer == null)
                return;
            changeCounter++;
            // The old selection must be captured before Clear empties ElementInfos; after that,
            // SelectedItem would already report the container.
            DiagramItem oldSelectedItem = SelectedItem;
            SvgElementSelectionType oldSelectionType = SelectionType;
            // Must run before HitPoint is overwritten, because it compares the previous hit point
            // with the new one.
            bool restoreSelection = CheckPossibilityToRestoreSelection(hitPoint);
            SvgElementSelectionType? targetSelectionType = null;
            HitPoint = hitPoint;
            Clear();
            foreach(var item in ElementContainer.Items.OfType<SvgElementShape>()) {
                var elementInfo = new SvgElementShapeSelectionInfo(item);
                // Only the previously selected shape gets a forced selection type; every other
                // shape recomputes its own from the hit test.
                if(restoreSelection && item == oldSelectedItem) targetSelectionType = oldSelectionType;
                else targetSelectionType = null;
                elementInfo.Calc(hitPoint, targetSelectionType);
                ElementInfos.Add(elementInfo);
            }
            IsReady = true;
            // Equivalent to "item changed or type changed". For example, the same shape going from
            // Element to Outline still raises Changed.
            if(oldSelectedItem != SelectedItem || oldSelectedItem == SelectedItem && oldSelectionType != SelectionType)
                RaiseChanged();
            changeCounter--;
        }
        protected void RaiseChanged() {
            if(Changed != null) Changed(this, EventArgs.Empty);
        }
        /// <summary>
        /// Restoring is allowed only for a repeated, identical, non-null hit point. The first
        /// IsSelected item in the container must also still be SelectedItem, and the record count
        /// must equal the container's full item count. Repeating a click at the same point
        /// therefore keeps the earlier selection type instead of re-deriving it.
        /// </summary>
        bool CheckPossibilityToRestoreSelection(PointF? hitPoint) {
            if(HitPoint != null && hitPoint != null && HitPoint == hitPoint)
                return ElementContainer.Items.FirstOrDefault((i) => i.IsSelected) == SelectedItem
                    ? ElementInfos.Count == ElementContainer.Items.Count : false;
            else return false;
        }

        private void Clear() {
            ElementInfos.Clear();
        }
        /// <summary>
        /// Only clears IsReady; the existing records stay readable until the next Calc replaces
        /// them.
        /// </summary>
        public void SetDirty() {
            IsReady = false;
        }

        /// <summary>
        /// Shared sentinel with a null container, so Calc on it returns immediately and
        /// ElementInfos stays empty.
        /// </summary>
        public static readonly SvgElementContainerSelectionInfo Empty = new SvgElementContainerSelectionInfo(null);
	}

	public class SvgElementShapeSelectionInfo : ObjectInfoArgs {
        public SvgElementShapeSelectionInfo(SvgElementShape shape) {
            Shape = shape;
            Regions = new Dictionary<SvgElementSelectionType, Region>();
        }

        public SvgElementShape Shape { get; set; }
        public PointF? HitPoint { get; private set; }

        public string ElementStyle { get; private set; }
        public string OutlineStyle { get; private set; }
        public float Scale { get; private set; }
        public SvgElementSelectionType SelectionType { get; set; }

        public IDictionary<SvgElementSelectionType, Region> Regions { get; private set; }

        /// <summary>
        /// Clear runs first so the previous regions are disposed. Scale and HitPoint are then set
        /// before CalcSelectionRegions, because GetSelectionRegion reads both.
        /// </summary>
        public void Calc(PointF? hitPoint, SvgElementSelectionType? targetSelection = null) {
            Clear();
            Scale = Shape.GetDiagram().OptionsView.ZoomFactor;
            HitPoint = hitPoint;
            var elementImage = Shape.ShapeGeometry.RenderElement.ToRight();
            SelectionType = CalcSelectionRegions(elementImage, targetSelection);
            Bounds = CalcSelectionBounds(Scale);
            ElementStyle = Shape.Style.FillPaletteStyleName;
            OutlineStyle = Shape.Style.StrokePaletteStyleName;
        }
        /// <summary>
        /// The bounds are the largest width and the largest height found among all root diagram
        /// items, placed at the origin and scaled by zoom. For example, items of 100x20 and 40x80
        /// at zoom 2 give 200x160.
        /// </summary>
        private Rectangle CalcSelectionBounds(float scale) {
            var container = Shape.GetRootDiagram();
            var boundSize = SizeF.Empty;
            foreach(var item in container.Items()) {
                var diagramItem = item as DiagramItem;
                if(diagramItem.Width > boundSize.Width) boundSize.Width = diagramItem.Width;
                if(diagramItem.Height > boundSize.Height) boundSize.Height = diagramItem.Height;
            }

            return new Rectangle(
                Point.Empty,
                new Size((int)(boundSize.Width * scale), (int)(boundSize.Height * scale))
                );
        }
        /// <summary>
        /// Tries every selection type except None. When several report a hit, the last one in enum
        /// order wins. If none is hit but the shape is selected, the result is Element. A non-null
        /// targetSelection overrides everything.
        /// </summary>
        private SvgElementSelectionType CalcSelectionRegions(SvgImage elementImage, SvgElementSelectionType? targetSelection = null) {
            Regions.Clear();
            var selectionType = SvgElementSelectionType.None;
            var elementTypes = Enum
                .GetValues(typeof(SvgElementSelectionType))
                .Cast<SvgElementSelectionType>()
                .Except(new SvgElementSelectionType[] { SvgElementSelectionType.None })
                .ToArray();
            foreach(var elementType in elementTypes) {
				bool isSelected;
				var region = GetSelectionRegion(elementImage, elementType, out isSelected);
                // A null region means the type does not apply, for example Outline when the SVG
                // has no outline path; painting skips such types.
                if(region != null) Regions.Add(elementType, region);
                if(isSelected) selectionType = elementType;
            }
            if(selectionType == SvgElementSelectionType.None && Shape.IsSelected)
                selectionType = SvgElementSelectionType.Element;
            if(targetSelection != null)
                selectionType = (SvgElementSelectionType)targetSelection;
            return selectionType;
        }

        /// <summary>
        /// When the shape is flipped, the view-box matrix is shifted by minus twice its offset on
        /// the flipped axis before the path is transformed.
        /// </summary>
        void CorrectElementPath(SvgImage elementImage, System.Drawing.Drawing2D.GraphicsPath pathToCorrect) {
            using(var matrix = elementImage.GetViewBoxTransform()) {
                if(Shape.VerticalFlip)
                    matrix.Translate(0, -matrix.OffsetY * 2);
                if(Shape.HorizontalFlip)
                    matrix.Translate(-matrix.OffsetX * 2, 0);
                pathToCorrect.Transform(matrix);
            }
        }
        private Region GetSelectionRegion(SvgImage elementImage, SvgElementSelectionType selectionRegionType, out bool isSelected) {
            isSelected = false;

            var path = SvgIconBuilder.Utils.SvgImageEditingHelper.GetDeepVisualElementPath(elementImage, SvgIconBuilder.Utils.SvgElementPathKind.ElementPath);
            CorrectElementPath(elementImage, path);
            var outline = SvgIconBuilder.Utils.SvgImageEditingHelper.GetDeepVisualElementPath(elementImage, SvgIconBuilder.Utils.SvgElementPathKind.OutlinePath);
            if(outline != null)
                CorrectElementPath(elementImage, outline);

            Region result = null;
            // None builds the union of fill and outline. CalcSelectionRegions never asks for None,
            // because it excludes that value.
            if(selectionRegionType == SvgElementSelectionType.None) {
                result = new Region(path);
                if(outline != null) result.Union(outline);
            }
            // The Element region is the fill area with the outline cut out, so the two regions do
            // not overlap.
            if(selectionRegionType == SvgElementSelectionType.Element) {
                result = new Region(path);
                if(outline != null) result.Exclude(outline);
            }
            if(selectionRegionType == SvgElementSelectionType.Outline) {
                // The path is disposed here because this early return skips the common disposal
                // below.
                if(outline == null) { path.Dispose(); return null; }
                result = new Region(outline);
            }
            path.Dispose();
            outline?.Dispose();

            // The returned region stays in unscaled shape-relative units. Only the clone is
            // scaled, so that it can be hit-tested in zoomed units.
            var clone = result.Clone();
            // The control-space hit point is converted to a shape-relative logical point and then
            // scaled by zoom to match the scaled clone.
            var relativeHitPoint = HitPoint != null ? new PointF?(TransformToRelativePoint(HitPoint.Value).Scale(Scale)) : new PointF?();
            using(var matrix = new System.Drawing.Drawing2D.Matrix()) {
                matrix.Scale(Scale, Scale);
                clone.Transform(matrix);
            }
            // An unselected shape is never hit. Without a hit point, every region of a selected
            // shape counts as hit, so the last type in enum order wins.
            isSelected = Shape.IsSelected && (relativeHitPoint == null || (relativeHitPoint != null && clone.IsVisible(relativeHitPoint.Value)));
            clone.Dispose();
            return result;
        }
        PointF TransformToRelativePoint(PointF point) {
            var item = Shape;
            // The point goes from control coordinates to diagram logic coordinates and then to a
            // position relative to this shape.
            var logicPoint = item.GetDiagram().DiagramViewInfo.TransformToLogicPoint(point).ToCorePoint();
            var pos = item.GetRelativePosition(logicPoint);
            return pos.ToPlatformPointF();
        }

        private void Clear() {
            HitPoint = null;
            SelectionType = SvgElementSelectionType.None;
            Scale = 0;
            Bounds = Rectangle.Empty;
            ElementStyle = null;
            OutlineStyle = null;
            // Regions own GDI+ handles, so they are disposed before the dictionary forgets them.
            foreach(var region in Regions.Values) region.Dispose();
            Regions.Clear();
        }
    }

}
