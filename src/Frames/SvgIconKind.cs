/*
 * Distinguishes two icon kinds: ordinary icons and action icons.
 */
using System.Drawing;
using DevExpress.Utils.Svg;
using DevExpress.Utils;
using SvgIconBuilder.Components;
using DevExpress.XtraBars.Ribbon;

namespace SvgIconBuilder.Frames {
    public enum SvgIconKind {
        Icon,
        ActionIcon
    }
}
