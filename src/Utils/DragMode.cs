/*
 * Flags for drag kinds: inner, outer and file drop, combinable bitwise.
 */
using System;

namespace SvgIconBuilder.Utils {
    [Flags]
    public enum DragMode {
        None = 0x00000,
        InnerDragging = 0x00001,
        OuterDragging = 0x00002,
        FileDrop = 0x00004
    }
}
