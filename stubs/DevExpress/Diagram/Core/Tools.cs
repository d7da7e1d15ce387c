// Stand-in for DevExpress.Diagram.Core tools, written from this program's calls only; not the vendor's code.
namespace DevExpress.Diagram.Core {
    /// <summary>What a mouse gesture on the diagram does.</summary>
    public abstract class DiagramTool {
    }

    /// <summary>The tool that selects and drags items.</summary>
    public class PointerTool : DiagramTool {
    }
}
