// Stand-in for DevExpress.Diagram.Core shape descriptions, written from this program's calls only; not the vendor's code.
using System;
using System.Linq;
using DevExpress.Diagram.Core.Shapes;

namespace DevExpress.Diagram.Core {
    /// <summary>What a shape is: its id, its name, its default size and how its geometry is built for a given size.</summary>
    public sealed class ShapeDescription {
        readonly Func<string> getName;
        readonly Func<System.Windows.Size> getDefaultSize;
        readonly ShapeGetter getShape;

        internal ShapeDescription(string id, Func<string> getName, Func<System.Windows.Size> getDefaultSize, ShapeGetter getShape) {
            Id = id;
            this.getName = getName;
            this.getDefaultSize = getDefaultSize;
            this.getShape = getShape;
        }

        internal string Id { get; }

        /// <summary>A copy of this description; every argument that is not null replaces the matching part.</summary>
        public ShapeDescription Update(string id, Func<string> getName, Func<System.Windows.Size> getDefaultSize, ShapeGetter getShape) {
            return new ShapeDescription(id ?? Id, getName ?? this.getName, getDefaultSize ?? this.getDefaultSize, getShape ?? this.getShape);
        }
        /// <summary>The geometry of a shape of this kind sized width x height (no shape parameters).</summary>
        internal ShapeGeometry GetShape(double width, double height) {
            return getShape(width, height, Enumerable.Empty<double>());
        }
    }

    /// <summary>The predefined basic shapes.</summary>
    public static class BasicShapes {
        public static ShapeDescription Rectangle { get; } = new ShapeDescription("Rectangle", () => "Rectangle", null,
            (width, height, parameters) => ShapeGeometry.FromRectangle(new System.Windows.Rect(0, 0, width, height)));
    }
}
