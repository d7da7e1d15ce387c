// Stand-in for DevExpress.Utils.Svg, written from this program's calls only; not the vendor's code.
using System;
using DevExpress.Utils.Design;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using WinMatrix = System.Drawing.Drawing2D.Matrix;

namespace DevExpress.Utils.Svg {
    /// <summary>An SVG document: its top-level elements, the first of which is the svg root.</summary>
    public class SvgImage {
        readonly List<SvgElement> elements = new List<SvgElement>();

        public SvgImage() { }
        public SvgImage(Stream stream) {
            elements.Add(SvgReader.Read(stream));
        }
        public static SvgImage FromFile(string path) {
            using(var stream = File.OpenRead(path))
                return new SvgImage(stream);
        }
        public static SvgImage FromStream(Stream stream) {
            return new SvgImage(stream);
        }
        public static SvgImage Create(SvgRoot root) {
            var image = new SvgImage();
            if(root != null)
                image.elements.Add(root);
            return image;
        }

        public IList<SvgElement> Elements { get { return elements; } }
        public SvgRoot Root { get { return elements.FirstOrDefault() as SvgRoot; } }

        /// <summary>The view box, or (0, 0, width, height) when the root has none: the user-space area the image shows.</summary>
        public float OffsetX { get { return (float)(Root?.ViewBox != null ? Root.ViewBox.MinX : 0); } }
        public float OffsetY { get { return (float)(Root?.ViewBox != null ? Root.ViewBox.MinY : 0); } }
        public float Width { get { return (float)(Root?.ViewBox != null ? Root.ViewBox.Width : Root?.Width?.ToUserUnits() ?? 0); } }
        public float Height { get { return (float)(Root?.ViewBox != null ? Root.ViewBox.Height : Root?.Height?.ToUserUnits() ?? 0); } }

        /// <summary>The size the image is drawn at by default: width and height, else the view box size.</summary>
        internal SizeF RenderSize {
            get {
                double width = Root?.Width != null && Root.Width.UnitType != SvgUnitType.Percentage ? Root.Width.ToUserUnits() : Width;
                double height = Root?.Height != null && Root.Height.UnitType != SvgUnitType.Percentage ? Root.Height.ToUserUnits() : Height;
                return new SizeF((float)width, (float)height);
            }
        }

        public SvgImage Clone() {
            return Clone(null);
        }
        public SvgImage Clone(Action<SvgElement, Hashtable> updateProperties) {
            var image = new SvgImage();
            foreach(var element in elements)
                image.elements.Add(element.DeepCopy(updateProperties));
            return image;
        }

        /// <summary>A copy whose content is drawn through the matrix; the view box stays.</summary>
        public SvgImage SetTransform(WinMatrix matrix) {
            var image = Clone();
            var root = image.Root;
            var group = new SvgGroup();
            var e = matrix.Elements;
            group.Transformations.Add(new SvgMatrix(e[0], e[1], e[2], e[3], e[4], e[5]));
            foreach(var child in root.Elements.ToList()) {
                root.Elements.Remove(child);
                group.Elements.Add(child);
            }
            root.Elements.Add(group);
            return image;
        }

        /// <summary>Maps user space to the viewport that width and height give (xMidYMid meet).</summary>
        public WinMatrix GetViewBoxTransform() {
            var matrix = new WinMatrix();
            var root = Root;
            if(root == null)
                return matrix;
            var viewBox = root.ViewBox;
            if(viewBox == null || viewBox.Width <= 0 || viewBox.Height <= 0)
                return matrix;
            var size = RenderSize;
            float scale = Math.Min(size.Width / (float)viewBox.Width, size.Height / (float)viewBox.Height);
            matrix.Translate((size.Width - (float)viewBox.Width * scale) / 2, (size.Height - (float)viewBox.Height * scale) / 2);
            matrix.Scale(scale, scale);
            matrix.Translate(-(float)viewBox.MinX, -(float)viewBox.MinY);
            return matrix;
        }

        /// <summary>Draws the image scaled to fit the size.</summary>
        public Image Render(Size size, ISvgPaletteProvider palette) {
            return new SvgBitmap(this).Render(size, palette, DefaultBoolean.Default, DefaultBoolean.Default);
        }
        public void Save(string path) {
            using(var stream = File.Create(path))
                SvgSerializer.SaveSvgImageToXML(stream, this);
        }
    }
}
