/*
 * Delegate signatures for waiting indicator events: one for hiding, which carries plain EventArgs,
 * and one for showing, which carries WaitingIndicatorShowingEventArgs.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraDiagram;
using DevExpress.XtraDiagram.Commands;
using SvgIconBuilder.Components;
using Localization = SvgIconBuilder.Localization;

namespace SvgIconBuilder {
    public delegate void WaitingIndicatorHideEventHandler(object sender, EventArgs ea);
    public delegate void WaitingIndicatorShowingEventHandler(object sender, WaitingIndicatorShowingEventArgs ea);
}
