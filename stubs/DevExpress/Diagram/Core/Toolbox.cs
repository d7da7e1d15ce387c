// Stand-in for the DevExpress diagram toolbox (stencils), written from this program's calls only; not the vendor's code.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace DevExpress.Diagram.Core {
    /// <summary>A named group of shapes offered by the toolbox.</summary>
    public class DiagramStencil {
        readonly List<ShapeDescription> shapes = new List<ShapeDescription>();

        public DiagramStencil(string id, string name) {
            Id = id;
            Name = name;
        }

        internal string Id { get; }
        internal string Name { get; }
        internal IReadOnlyList<ShapeDescription> Shapes { get { return shapes; } }

        public void RegisterShape(ShapeDescription shape) {
            shapes.Add(shape);
        }
    }

    /// <summary>The stencils known to every diagram of the process.</summary>
    public static class DiagramToolboxRegistrator {
        static readonly List<DiagramStencil> stencils = new List<DiagramStencil>();

        public static void RegisterStencil(DiagramStencil stencil) {
            stencils.Add(stencil);
        }
    }

    /// <summary>The ids of the stencils a diagram shows.</summary>
    public class StencilCollection : ReadOnlyCollection<string> {
        public StencilCollection(IEnumerable<string> stencilIds) : base(stencilIds.ToList()) { }
    }
}
