/*
 * Flags selecting an element, its outline, both combined, or none.
 */
using System;

namespace SvgIconBuilder.Components {
    [Flags]
    public enum SvgElementSelectionType {
        None = 0x0000,
        Element = 0x0001,
        Outline = 0x0002
    }
}
