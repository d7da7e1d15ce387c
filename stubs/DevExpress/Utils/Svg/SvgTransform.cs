// Stand-in for DevExpress.Utils.Svg transforms, written from this program's calls only; not the vendor's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using WinMatrix = System.Drawing.Drawing2D.Matrix;

namespace DevExpress.Utils.Svg {
    /// <summary>One entry of a transform attribute.</summary>
    public abstract class SvgTransform {
        internal abstract WinMatrix GetMatrix();
        internal abstract string ToSvg();
        internal static string Format(params double[] values) {
            return string.Join(" ", Array.ConvertAll(values, v => v.ToString("R", CultureInfo.InvariantCulture)));
        }

        static readonly Regex TransformRegex = new Regex(@"(matrix|translate|scale|rotate|skewX|skewY)\s*\(([^)]*)\)");
        internal static List<SvgTransform> Parse(string text) {
            var result = new List<SvgTransform>();
            foreach(Match match in TransformRegex.Matches(text)) {
                var args = Array.ConvertAll(match.Groups[2].Value.Split(new[] { ' ', ',', '\t', '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries),
                    a => double.Parse(a, CultureInfo.InvariantCulture));
                switch(match.Groups[1].Value) {
                    case "matrix": result.Add(new SvgMatrix(args[0], args[1], args[2], args[3], args[4], args[5])); break;
                    case "translate": result.Add(new SvgTranslate(args[0], args.Length > 1 ? args[1] : 0)); break;
                    case "scale": result.Add(new SvgScale(args[0], args.Length > 1 ? args[1] : args[0])); break;
                    case "rotate": result.Add(args.Length > 2 ? new SvgRotate(args[0], args[1], args[2]) : new SvgRotate(args[0], 0, 0)); break;
                    case "skewX": result.Add(new SvgSkew(args[0], 0)); break;
                    case "skewY": result.Add(new SvgSkew(0, args[0])); break;
                }
            }
            return result;
        }
    }
    public class SvgTranslate : SvgTransform {
        readonly double x, y;
        public SvgTranslate(double x, double y) {
            this.x = x;
            this.y = y;
        }
        internal override WinMatrix GetMatrix() {
            return new WinMatrix(1, 0, 0, 1, (float)x, (float)y);
        }
        internal override string ToSvg() { return "translate(" + Format(x, y) + ")"; }
    }
    public class SvgRotate : SvgTransform {
        readonly double angle, centerX, centerY;
        public SvgRotate(double angle, double centerX, double centerY) {
            this.angle = angle;
            this.centerX = centerX;
            this.centerY = centerY;
        }
        internal override WinMatrix GetMatrix() {
            var matrix = new WinMatrix();
            matrix.RotateAt((float)angle, new System.Drawing.PointF((float)centerX, (float)centerY));
            return matrix;
        }
        internal override string ToSvg() { return "rotate(" + Format(angle, centerX, centerY) + ")"; }
    }
    public class SvgScale : SvgTransform {
        readonly double x, y;
        public SvgScale(double x, double y) {
            this.x = x;
            this.y = y;
        }
        internal override WinMatrix GetMatrix() {
            return new WinMatrix((float)x, 0, 0, (float)y, 0, 0);
        }
        internal override string ToSvg() { return "scale(" + Format(x, y) + ")"; }
    }
    public class SvgSkew : SvgTransform {
        readonly double angleX, angleY;
        public SvgSkew(double angleX, double angleY) {
            this.angleX = angleX;
            this.angleY = angleY;
        }
        internal override WinMatrix GetMatrix() {
            return new WinMatrix(1, (float)Math.Tan(angleY * Math.PI / 180), (float)Math.Tan(angleX * Math.PI / 180), 1, 0, 0);
        }
        internal override string ToSvg() { return angleX != 0 ? "skewX(" + Format(angleX) + ")" : "skewY(" + Format(angleY) + ")"; }
    }
    public class SvgMatrix : SvgTransform {
        readonly double[] values;
        public SvgMatrix(double m11, double m12, double m21, double m22, double offsetX, double offsetY) {
            values = new[] { m11, m12, m21, m22, offsetX, offsetY };
        }
        internal override WinMatrix GetMatrix() {
            return new WinMatrix((float)values[0], (float)values[1], (float)values[2], (float)values[3], (float)values[4], (float)values[5]);
        }
        internal override string ToSvg() { return "matrix(" + Format(values) + ")"; }
    }

    public static class SvgElementHelper {
        /// <summary>The element's own transform list composed into one matrix.</summary>
        public static System.Windows.Media.Matrix GetElementTransform(SvgElement element) {
            using(var matrix = GetTransform(element)) {
                var e = matrix.Elements;
                return new System.Windows.Media.Matrix(e[0], e[1], e[2], e[3], e[4], e[5]);
            }
        }
        internal static WinMatrix GetTransform(SvgElement element) {
            var result = new WinMatrix();
            foreach(var transform in element.Transformations)
                using(var matrix = transform.GetMatrix())
                    result.Multiply(matrix);
            return result;
        }
    }
}
