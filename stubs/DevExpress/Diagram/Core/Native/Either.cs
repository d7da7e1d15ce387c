// Stand-in for the DevExpress diagram Either type, written from this program's calls only; not the vendor's code.
using System;

namespace DevExpress.Diagram.Core.Native {
    /// <summary>A value that is either a TLeft or a TRight.</summary>
    public sealed class Either<TLeft, TRight> {
        internal Either(bool isRight, TLeft left, TRight right) {
            IsRight = isRight;
            Left = left;
            Right = right;
        }

        internal bool IsRight { get; }
        internal TLeft Left { get; }
        internal TRight Right { get; }
    }

    public static class Either {
        internal static Either<TLeft, TRight> Left<TLeft, TRight>(TLeft value) {
            return new Either<TLeft, TRight>(false, value, default(TRight));
        }
        internal static Either<TLeft, TRight> Right<TLeft, TRight>(TRight value) {
            return new Either<TLeft, TRight>(true, default(TLeft), value);
        }
        /// <summary>The right value; an Either that holds a left value throws.</summary>
        public static TRight ToRight<TLeft, TRight>(this Either<TLeft, TRight> either) {
            if(!either.IsRight)
                throw new InvalidOperationException("The value is a " + typeof(TLeft).Name + ", not a " + typeof(TRight).Name + ".");
            return either.Right;
        }
    }
}
