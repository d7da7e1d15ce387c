/*
 * Flags enum marking where a command is exposed: in the menu, on the control, or both.
 */
using System;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Layout;
using DevExpress.Diagram.Core.Layout.Native;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraDiagram;
using DevExpress.XtraDiagram.Commands;
using DevExpress.XtraDiagram.Services;
using DiagramForm = DevExpress.XtraDiagram.DiagramControl;

namespace SvgIconBuilder.Components {
    [Flags]
    public enum CommandTargets {
        Menu = 0x0001,
        Control = 0x0002,
        /// <summary>
        /// All is 0x0003, the union of both bits, so a HasFlag test for Menu or Control succeeds on
        /// it.
        /// </summary>
        All = Menu|Control
    }
}
