/*
 * Flags selecting the default size, the original size, both (All) or none.
 */
using System;

namespace SvgIconBuilder.Components {
    [Flags]
    public enum IconSizes {
        None = 0x0000,
        Default = 0x0001,
        Original = 0x0002,
        All = Default | Original
    }
}
