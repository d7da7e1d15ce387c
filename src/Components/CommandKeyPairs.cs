using DevExpress.Diagram.Core;
using DevExpress.XtraDiagram.Commands;

namespace SvgIconBuilder.Components {
}
