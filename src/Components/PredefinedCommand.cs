using DevExpress.Diagram.Core;
using DevExpress.XtraDiagram;
using DevExpress.XtraDiagram.Commands;
using DevExpress.XtraDiagram.Services;
using SvgIconBuilder.Localization;

namespace SvgIconBuilder.Components {
}
