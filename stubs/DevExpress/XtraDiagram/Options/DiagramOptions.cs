// Stand-in for DevExpress.XtraDiagram.Options, written from this program's calls only; not the vendor's code.
using System.Drawing.Printing;
using System.Windows.Forms;
using DevExpress.Diagram.Core;

namespace DevExpress.XtraDiagram.Options {
    /// <summary>How the diagram reacts to the user.</summary>
    public class DiagramOptionsBehavior {
        public DiagramOptionsBehavior(DiagramControl diagram) {
            Diagram = diagram;
        }

        protected DiagramControl Diagram { get; }
        public bool AllowEmptySelection { get; set; }
        public float GlueToConnectionPointDistance { get; set; }
        public float GlueToItemDistance { get; set; }
        public float MinDragDistance { get; set; }
        public DiagramTool PanTool { get; set; }
        public PointerToolDragMode PointerToolDragMode { get; set; }
        public DiagramScrollMode ScrollMode { get; set; }
        public StencilCollection SelectedStencils { get; set; }
        public bool ShowSelectionRectangle { get; set; }
        public bool SnapToItems { get; set; }
        public float SnapToItemsDistance { get; set; }

        /// <summary>Call after an option changed: the diagram lays itself out and repaints.</summary>
        protected void OnPropertiesChanged() {
            Diagram.LayoutChanged();
        }
    }

    /// <summary>How the diagram looks.</summary>
    public class DiagramOptionsView {
        public DiagramOptionsView(DiagramControl diagram) {
            Diagram = diagram;
            ZoomFactor = 1f;
        }

        internal DiagramControl Diagram { get; }
        public bool ShowGrid { get; set; }
        public virtual MeasureUnit MeasureUnit { get; set; }
        /// <summary>Display pixels per logical unit.</summary>
        public float ZoomFactor { get; set; }
        public bool AllowShapeShadows { get; set; }
        public float BringIntoViewMargin { get; set; }
        public CanvasSizeMode CanvasSizeMode { get; set; }
        public Padding PageMargin { get; set; }
        public PaperKind PaperKind { get; set; }
        public Padding ScrollMargin { get; set; }
        public bool ShowPageBreaks { get; set; }
        public bool ShowRulers { get; set; }
    }
}
