// Stand-in for DevExpress.Utils.Svg, written from this program's calls only; not the vendor's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;

namespace DevExpress.Utils.Svg {
    /// <summary>
    /// An element of the SVG object model. Its attributes live in a table keyed by property name
    /// ("Fill", "Id", "Tag", "ViewBox", ...) or, for geometry, by the XML attribute name ("d", "cx",
    /// "x", "width" ...); DeepCopy hands that table to its callback.
    /// </summary>
    public class SvgElement {
        internal Hashtable Properties = new Hashtable();
        readonly SvgElementCollection elements;

        public SvgElement() {
            elements = new SvgElementCollection(this);
            Transformations = new List<SvgTransform>();
        }
        internal SvgElement(string tagName) : this() {
            TagName = tagName;
        }

        /// <summary>The XML name of the element ("path", "rect", "stop" ...).</summary>
        internal string TagName { get; set; }
        /// <summary>Text content, as a style element or a title holds it.</summary>
        internal string Content { get; set; }

        public IList<SvgElement> Elements { get { return elements; } }
        public SvgElement Parent { get; internal set; }
        public List<SvgTransform> Transformations { get; private set; }

        public object Tag { get { return Properties["Tag"]; } set { Set("Tag", value); } }
        public string Id { get { return Get<string>("Id"); } set { Set("Id", value); } }
        /// <summary>The class attribute: palette colours are looked up by this name.</summary>
        public string StyleName { get { return Get<string>("StyleName"); } set { Set("StyleName", value); } }
        /// <summary>The inline style attribute.</summary>
        public string Style { get { return Get<string>("Style"); } set { Set("Style", value); } }
        public string Fill { get { return Inherited("Fill", "#000000"); } set { Set("Fill", value); } }
        public string Stroke { get { return Inherited<string>("Stroke", null); } set { Set("Stroke", value); } }
        public double Opacity { get { return Get("Opacity", 1d); } set { Set("Opacity", value); } }
        public double FillOpacity { get { return Inherited("FillOpacity", 1d); } set { Set("FillOpacity", value); } }
        public double StrokeOpacity { get { return Inherited("StrokeOpacity", 1d); } set { Set("StrokeOpacity", value); } }
        public double StrokeWidth { get { return Inherited("StrokeWidth", 1d); } set { Set("StrokeWidth", value); } }
        public string StrokeLineCap { get { return Inherited<string>("StrokeLineCap", null); } set { Set("StrokeLineCap", value); } }
        public string StrokeLineJoin { get { return Inherited<string>("StrokeLineJoin", null); } set { Set("StrokeLineJoin", value); } }
        public double StrokeMiterLimit { get { return Inherited("StrokeMiterLimit", 4d); } set { Set("StrokeMiterLimit", value); } }
        public string StrokeDashArray { get { return Inherited<string>("StrokeDashArray", null); } set { Set("StrokeDashArray", value); } }
        public double StrokeDashOffset { get { return Inherited("StrokeDashOffset", 0d); } set { Set("StrokeDashOffset", value); } }
        public string Display { get { return Get<string>("Display"); } set { Set("Display", value); } }
        public string FillRule { get { return Inherited<string>("FillRule", null); } set { Set("FillRule", value); } }
        /// <summary>Factor on the colour channels; 1 keeps the colour.</summary>
        public double Brightness { get { return Get("Brightness", 1d); } set { Set("Brightness", value); } }
        /// <summary>Whether palette style names recolour this element.</summary>
        public bool UsePalette { get { return Get("UsePalette", true); } set { Set("UsePalette", value); } }

        T Get<T>(string key, T defaultValue = default(T)) {
            object value = Properties[key];
            return value is T ? (T)value : defaultValue;
        }
        T Inherited<T>(string key, T defaultValue) {
            for(var element = this; element != null; element = element.Parent) {
                object value = element.Properties[key];
                if(value is T)
                    return (T)value;
            }
            return defaultValue;
        }
        internal void Set(string key, object value) {
            if(value == null)
                Properties.Remove(key);
            else
                Properties[key] = value;
        }

        /// <summary>
        /// Copies the element and its children; the callback may change each copy's property table
        /// before the copy is made from it.
        /// </summary>
        public SvgElement DeepCopy(Action<SvgElement, Hashtable> updateProperties = null) {
            var table = (Hashtable)Properties.Clone();
            var viewBox = table["ViewBox"] as SvgViewBox;
            if(viewBox != null)
                table["ViewBox"] = new SvgViewBox(viewBox.MinX, viewBox.MinY, viewBox.Width, viewBox.Height);
            if(updateProperties != null)
                updateProperties(this, table);
            var copy = CreateEmptyCopy();
            copy.Properties = table;
            foreach(var child in Elements)
                copy.Elements.Add(child.DeepCopy(updateProperties));
            return copy;
        }
        /// <summary>A deep copy whose presentation properties are those given.</summary>
        public SvgElement Clone(SvgElementProperties properties) {
            var copy = DeepCopy();
            properties.ApplyTo(copy);
            return copy;
        }
        SvgElement CreateEmptyCopy() {
            var copy = (SvgElement)Activator.CreateInstance(GetType(), true);
            copy.TagName = TagName;
            copy.Content = Content;
            copy.Transformations.AddRange(Transformations);
            return copy;
        }
        public override string ToString() {
            return "<" + TagName + (Id != null ? " id=\"" + Id + "\"" : "") + ">";
        }

        internal static double ParseNumber(string value) {
            value = value.Trim();
            if(value.EndsWith("%"))
                return double.Parse(value.TrimEnd('%'), CultureInfo.InvariantCulture) / 100d;
            return double.Parse(value, CultureInfo.InvariantCulture);
        }

        class SvgElementCollection : Collection<SvgElement> {
            readonly SvgElement owner;
            public SvgElementCollection(SvgElement owner) {
                this.owner = owner;
            }
            protected override void InsertItem(int index, SvgElement item) {
                item.Parent = owner;
                base.InsertItem(index, item);
            }
            protected override void SetItem(int index, SvgElement item) {
                item.Parent = owner;
                base.SetItem(index, item);
            }
            protected override void RemoveItem(int index) {
                if(this[index].Parent == owner)
                    this[index].Parent = null;
                base.RemoveItem(index);
            }
            protected override void ClearItems() {
                foreach(var item in this)
                    if(item.Parent == owner)
                        item.Parent = null;
                base.ClearItems();
            }
        }
    }

    /// <summary>The presentation properties of an element, as GetElementProperties copies them.</summary>
    public class SvgElementProperties {
        public SvgElementProperties() {
            Transformations = new List<SvgTransform>();
        }
        public string Fill { get; set; }
        public double Opacity { get; set; }
        public double FillOpacity { get; set; }
        public string Id { get; set; }
        public string StyleName { get; set; }
        public string Style { get; set; }
        public string Stroke { get; set; }
        public double StrokeWidth { get; set; }
        public string StrokeLineCap { get; set; }
        public string StrokeLineJoin { get; set; }
        public double StrokeMiterLimit { get; set; }
        public string StrokeDashArray { get; set; }
        public double StrokeDashOffset { get; set; }
        public double StrokeOpacity { get; set; }
        public string Display { get; set; }
        public string FillRule { get; set; }
        public double Brightness { get; set; }
        public bool UsePalette { get; set; }
        public List<SvgTransform> Transformations { get; private set; }

        internal void ApplyTo(SvgElement element) {
            element.Fill = Fill;
            element.Opacity = Opacity;
            element.FillOpacity = FillOpacity;
            element.Id = Id;
            element.StyleName = StyleName;
            element.Style = Style;
            element.Stroke = Stroke;
            element.StrokeWidth = StrokeWidth;
            element.StrokeLineCap = StrokeLineCap;
            element.StrokeLineJoin = StrokeLineJoin;
            element.StrokeMiterLimit = StrokeMiterLimit;
            element.StrokeDashArray = StrokeDashArray;
            element.StrokeDashOffset = StrokeDashOffset;
            element.StrokeOpacity = StrokeOpacity;
            element.Display = Display;
            element.FillRule = FillRule;
            element.Brightness = Brightness;
            element.UsePalette = UsePalette;
            element.Transformations.Clear();
            element.Transformations.AddRange(Transformations);
        }
    }

    public class SvgRoot : SvgElement {
        public SvgRoot() : base("svg") { }
        public static SvgRoot Create() {
            return new SvgRoot();
        }
        public SvgViewBox ViewBox { get { return Properties["ViewBox"] as SvgViewBox; } set { Set("ViewBox", value); } }
        public SvgUnit Width { get { return Properties["width"] as SvgUnit; } set { Set("width", value); } }
        public SvgUnit Height { get { return Properties["height"] as SvgUnit; } set { Set("height", value); } }
    }
    public class SvgGroup : SvgElement {
        public SvgGroup() : base("g") { }
    }
    /// <summary>A group that carries the properties and transforms of the element it stands for.</summary>
    public class SvgTransformGroup : SvgGroup {
        public static SvgTransformGroup Create(SvgElementProperties properties) {
            var group = new SvgTransformGroup();
            properties.ApplyTo(group);
            return group;
        }
    }
    public class SvgUse : SvgElement {
        public SvgUse() : base("use") { }
        /// <summary>The href, such as "#part".</summary>
        public Uri ReferencedElement { get { return Properties["ReferencedElement"] as Uri; } set { Set("ReferencedElement", value); } }
    }
    public class SvgDefinitions : SvgElement {
        public SvgDefinitions() : base("defs") { }
    }
    public class SvgClipPath : SvgElement {
        public SvgClipPath() : base("clipPath") { }
    }
    public class SvgStyleElement : SvgElement {
        public SvgStyleElement() : base("style") { }
    }
    /// <summary>linearGradient and radialGradient.</summary>
    public class SvgGradient : SvgElement {
        public SvgGradient() : base("linearGradient") { }
    }

    public enum SvgUnitType { User, Pixel, Percentage, Em, Ex, Inch, Centimeter, Millimeter, Point, Pica }

    public class SvgUnit {
        public SvgUnit(double value, SvgUnitType unitType = SvgUnitType.User) {
            Value = value;
            UnitType = unitType;
        }
        public double Value { get; private set; }
        public SvgUnitType UnitType { get; private set; }

        static readonly string[] suffixes = { "px", "%", "em", "ex", "in", "cm", "mm", "pt", "pc" };
        static readonly SvgUnitType[] types = { SvgUnitType.Pixel, SvgUnitType.Percentage, SvgUnitType.Em, SvgUnitType.Ex,
            SvgUnitType.Inch, SvgUnitType.Centimeter, SvgUnitType.Millimeter, SvgUnitType.Point, SvgUnitType.Pica };
        internal static SvgUnit Parse(string text) {
            text = text.Trim();
            for(int i = 0; i < suffixes.Length; i++)
                if(text.EndsWith(suffixes[i], StringComparison.OrdinalIgnoreCase))
                    return new SvgUnit(double.Parse(text.Substring(0, text.Length - suffixes[i].Length), CultureInfo.InvariantCulture), types[i]);
            return new SvgUnit(double.Parse(text, CultureInfo.InvariantCulture));
        }
        /// <summary>The value in user units (96 dpi); a percentage has no absolute value and gives 0.</summary>
        internal double ToUserUnits() {
            switch(UnitType) {
                case SvgUnitType.Inch: return Value * 96;
                case SvgUnitType.Centimeter: return Value * 96 / 2.54;
                case SvgUnitType.Millimeter: return Value * 96 / 25.4;
                case SvgUnitType.Point: return Value * 96 / 72;
                case SvgUnitType.Pica: return Value * 16;
                case SvgUnitType.Em: return Value * 16;
                case SvgUnitType.Ex: return Value * 8;
                case SvgUnitType.Percentage: return 0;
                default: return Value;
            }
        }
        public override string ToString() {
            int index = Array.IndexOf(types, UnitType);
            return Value.ToString(CultureInfo.InvariantCulture) + (index < 0 ? "" : suffixes[index]);
        }
    }

    public class SvgViewBox {
        public SvgViewBox() { }
        internal SvgViewBox(double minX, double minY, double width, double height) {
            MinX = minX;
            MinY = minY;
            Width = width;
            Height = height;
        }
        public double MinX { get; set; }
        public double MinY { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public override string ToString() {
            return string.Join(" ", new[] { MinX, MinY, Width, Height }.Select(v => v.ToString(CultureInfo.InvariantCulture)));
        }
    }
}
