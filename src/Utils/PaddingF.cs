/*
 * An immutable value with four float sides, scaled by a factor with the * operator and compared
 * side by side with no tolerance.
 */
using System;

namespace SvgIconBuilder.Utils {
    /// <summary>
    /// Padding in floating-point units, such as the space between an icon's content and its view box.
    /// </summary>
    public struct PaddingF : IEquatable<PaddingF> {
        /// <summary>
        /// Gives all four sides the same value.
        /// </summary>
        public PaddingF(float all) : this(all, all, all, all) { }
        public PaddingF(float left, float right, float top, float bottom) {
            Left = left;
            Right = right;
            Top = top;
            Bottom = bottom;
        }
        public float Left { get; }
        public float Right { get; }
        public float Top { get; }
        public float Bottom { get; }

        /// <summary>
        /// Each side is multiplied on its own, so (1, 2, 3, 4) * 2 gives (2, 4, 6, 8).
        /// </summary>
        public static PaddingF operator *(PaddingF padding, float factor) {
            return new PaddingF(padding.Left * factor, padding.Right * factor, padding.Top * factor, padding.Bottom * factor);
        }
        public static bool operator ==(PaddingF a, PaddingF b) {
            return a.Equals(b);
        }
        public static bool operator !=(PaddingF a, PaddingF b) {
            return !a.Equals(b);
        }
        public bool Equals(PaddingF other) {
            // Uses exact float ==, so sides that differ by any rounding are unequal, and a NaN
            // side makes a padding unequal even to itself.
            return Left == other.Left && Right == other.Right && Top == other.Top && Bottom == other.Bottom;
        }
        public override bool Equals(object obj) {
            return obj is PaddingF && Equals((PaddingF)obj);
        }
        public override int GetHashCode() {
            // Each side's hash is multiplied by a different factor before the XOR, so swapping two
            // sides, such as Left and Right, usually changes the hash.
            return Left.GetHashCode() ^ Right.GetHashCode() * 7 ^ Top.GetHashCode() * 13 ^ Bottom.GetHashCode() * 31;
        }
    }
}
