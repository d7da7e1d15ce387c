// Stand-in for DevExpress.Utils.Svg reading and writing, written from this program's calls only; not the vendor's code.
using System;
using DevExpress.Utils.Design;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;

namespace DevExpress.Utils.Svg {
    public static class SvgSerializer {
        const string SvgNamespace = "http://www.w3.org/2000/svg";
        const string XlinkNamespace = "http://www.w3.org/1999/xlink";

        public static void SaveSvgImageToXML(Stream stream, SvgImage image) {
            var settings = new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false) };
            using(var writer = XmlWriter.Create(stream, settings)) {
                writer.WriteStartDocument();
                if(image.Root != null)
                    Write(writer, image.Root, null, true);
                writer.WriteEndDocument();
            }
        }
        /// <summary>The markup of the image; with a palette, palette style names are written as their colours.</summary>
        internal static string ToXml(SvgImage image, ISvgPaletteProvider palette) {
            var text = new StringBuilder();
            using(var writer = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
                Write(writer, image.Root, palette, false);
            return text.ToString();
        }

        static readonly (string Key, string Attribute)[] TextProperties = {
            ("Id", "id"), ("StyleName", "class"), ("Fill", "fill"), ("Stroke", "stroke"),
            ("StrokeLineCap", "stroke-linecap"), ("StrokeLineJoin", "stroke-linejoin"), ("StrokeDashArray", "stroke-dasharray"),
            ("Display", "display"), ("FillRule", "fill-rule"), ("Style", "style")
        };
        static readonly (string Key, string Attribute)[] NumberProperties = {
            ("Opacity", "opacity"), ("FillOpacity", "fill-opacity"), ("StrokeOpacity", "stroke-opacity"), ("StrokeWidth", "stroke-width"),
            ("StrokeMiterLimit", "stroke-miterlimit"), ("StrokeDashOffset", "stroke-dashoffset")
        };
        static readonly string[] ProgramOnlyProperties = { "Tag", "Brightness", "UsePalette", "XmlnsXlink", "ViewBox", "ReferencedElement" };

        /// <summary>
        /// Writes the element and its children. For drawing (no style sheets) the opacity is folded
        /// into the fill and stroke opacities of the drawn elements (inheritedOpacity carries the
        /// ancestors' part), since the Svg package draws an opacity layer wrongly when scaled.
        /// </summary>
        static void Write(XmlWriter writer, SvgElement element, ISvgPaletteProvider palette, bool withStyleSheets, double inheritedOpacity = 1d) {
            if(element is SvgStyleElement && !withStyleSheets)
                return;
            writer.WriteStartElement(element.TagName, SvgNamespace);
            if(element is SvgRoot && element.Properties["XmlnsXlink"] != null)
                writer.WriteAttributeString("xmlns", "xlink", null, (string)element.Properties["XmlnsXlink"]);
            string paletteStyle = palette != null && element.UsePalette ? GetPaletteStyle(element, palette) : null;
            foreach(var p in TextProperties) {
                string value = element.Properties[p.Key] as string;
                if(p.Key == "Style" && paletteStyle != null)
                    value = value == null ? paletteStyle : value + ";" + paletteStyle;
                if(value != null)
                    writer.WriteAttributeString(p.Attribute, value);
            }
            double opacity = inheritedOpacity * element.Opacity;
            bool foldOpacity = !withStyleSheets && opacity < 1d && element.Elements.Count == 0;
            foreach(var p in NumberProperties) {
                object value = element.Properties[p.Key];
                if(!withStyleSheets && p.Key == "Opacity")
                    continue;
                if(foldOpacity && p.Key == "FillOpacity")
                    value = element.FillOpacity * opacity;
                if(foldOpacity && p.Key == "StrokeOpacity")
                    value = element.StrokeOpacity * opacity;
                if(value is double)
                    writer.WriteAttributeString(p.Attribute, ((double)value).ToString("R", CultureInfo.InvariantCulture));
            }
            var root = element as SvgRoot;
            if(root != null && root.ViewBox != null)
                writer.WriteAttributeString("viewBox", root.ViewBox.ToString());
            var use = element as SvgUse;
            if(use != null && use.ReferencedElement != null)
                writer.WriteAttributeString("xlink", "href", XlinkNamespace, use.ReferencedElement.ToString());
            foreach(string key in element.Properties.Keys.OfType<string>().OrderBy(k => k, StringComparer.Ordinal)) {
                if(TextProperties.Any(p => p.Key == key) || NumberProperties.Any(p => p.Key == key) || ProgramOnlyProperties.Contains(key))
                    continue;
                string text = Convert.ToString(element.Properties[key], CultureInfo.InvariantCulture);
                int colon = key.IndexOf(':');
                if(colon < 0)
                    writer.WriteAttributeString(key, text);
                else if(key.StartsWith("xlink:"))
                    writer.WriteAttributeString("xlink", key.Substring(colon + 1), XlinkNamespace, text);
                else if(key.StartsWith("xml:"))
                    writer.WriteAttributeString("xml", key.Substring(colon + 1), null, text);
            }
            if(element.Transformations.Count > 0)
                writer.WriteAttributeString("transform", string.Join(" ", element.Transformations.Select(t => t.ToSvg())));
            if(element.Content != null)
                writer.WriteString(element.Content);
            foreach(var child in element.Elements)
                Write(writer, child, palette, withStyleSheets, withStyleSheets ? 1d : opacity);
            writer.WriteEndElement();
        }
        /// <summary>
        /// A class that names a palette style paints the fill in that palette colour, and a fill or
        /// stroke that names one takes its colour; an inline style outranks the attributes.
        /// </summary>
        static string GetPaletteStyle(SvgElement element, ISvgPaletteProvider palette) {
            var declarations = new List<string>();
            string fill = element.Properties["Fill"] as string;
            var classColor = element.StyleName == null ? System.Drawing.Color.Empty : palette.GetColorByStyleName(element.StyleName, string.Empty);
            if(!classColor.IsEmpty && fill != "none")
                declarations.Add("fill:" + ToCss(classColor));
            else if(fill != null) {
                var fillColor = palette.GetColorByStyleName(fill, string.Empty);
                if(!fillColor.IsEmpty)
                    declarations.Add("fill:" + ToCss(fillColor));
            }
            string stroke = element.Properties["Stroke"] as string;
            if(stroke != null) {
                var strokeColor = palette.GetColorByStyleName(stroke, string.Empty);
                if(!strokeColor.IsEmpty)
                    declarations.Add("stroke:" + ToCss(strokeColor));
            }
            return declarations.Count > 0 ? string.Join(";", declarations) : null;
        }
        static string ToCss(System.Drawing.Color color) {
            return color.A == 0 ? "none" : System.Drawing.ColorTranslator.ToHtml(System.Drawing.Color.FromArgb(color.R, color.G, color.B));
        }
    }

    /// <summary>Reads SVG markup into the object model, with the style sheets' rules applied to the elements.</summary>
    static class SvgReader {
        const string SvgNamespace = "http://www.w3.org/2000/svg";
        static readonly Dictionary<string, string> PropertyKeys = new Dictionary<string, string> {
            { "id", "Id" }, { "class", "StyleName" }, { "style", "Style" }, { "fill", "Fill" }, { "stroke", "Stroke" },
            { "stroke-linecap", "StrokeLineCap" }, { "stroke-linejoin", "StrokeLineJoin" }, { "stroke-dasharray", "StrokeDashArray" },
            { "display", "Display" }, { "fill-rule", "FillRule" },
            { "opacity", "Opacity" }, { "fill-opacity", "FillOpacity" }, { "stroke-opacity", "StrokeOpacity" }, { "stroke-width", "StrokeWidth" },
            { "stroke-miterlimit", "StrokeMiterLimit" }, { "stroke-dashoffset", "StrokeDashOffset" }
        };
        static readonly string[] UnitAttributes = { "x", "y", "width", "height" };

        public static SvgElement Read(Stream stream) {
            var document = new XmlDocument { XmlResolver = null };
            using(var reader = XmlReader.Create(stream, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null }))
                document.Load(reader);
            var root = Read(document.DocumentElement);
            var rules = new List<(string Selector, string Declarations)>();
            Visit(root, e => {
                if(e is SvgStyleElement && e.Content != null)
                    rules.AddRange(ParseStyleSheet(e.Content));
            });
            Visit(root, e => ApplyStyles(e, rules));
            return root;
        }
        static void Visit(SvgElement element, Action<SvgElement> action) {
            action(element);
            foreach(var child in element.Elements)
                Visit(child, action);
        }
        static SvgElement Read(XmlElement node) {
            var element = Create(node.LocalName);
            foreach(XmlAttribute attribute in node.Attributes) {
                string name = attribute.LocalName, value = attribute.Value;
                if(attribute.Prefix == "xmlns" || name == "xmlns") {
                    if(name == "xlink")
                        element.Properties["XmlnsXlink"] = value;
                    continue;
                }
                if(name == "href" && element is SvgUse)
                    element.Properties["ReferencedElement"] = new Uri(value, UriKind.RelativeOrAbsolute);
                else if(name == "transform")
                    element.Transformations.AddRange(SvgTransform.Parse(value));
                else if(name == "viewBox" && element is SvgRoot) {
                    var v = value.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries).Select(SvgElement.ParseNumber).ToArray();
                    element.Properties["ViewBox"] = new SvgViewBox(v[0], v[1], v[2], v[3]);
                }
                else if(UnitAttributes.Contains(name))
                    element.Properties[name] = SvgUnit.Parse(value);
                else if(!SetProperty(element, name, value) && (attribute.Prefix.Length == 0 || attribute.Prefix == "xlink" || attribute.Prefix == "xml"))
                    element.Properties[attribute.Name] = value;
            }
            foreach(XmlNode child in node.ChildNodes) {
                if(child is XmlElement && (child.NamespaceURI == SvgNamespace || child.NamespaceURI.Length == 0))
                    element.Elements.Add(Read((XmlElement)child));
                else if(child is XmlText || child is XmlCDataSection)
                    element.Content += child.Value;
            }
            return element;
        }
        static SvgElement Create(string tagName) {
            switch(tagName) {
                case "svg": return new SvgRoot();
                case "g": return new SvgGroup();
                case "use": return new SvgUse();
                case "defs": return new SvgDefinitions();
                case "clipPath": return new SvgClipPath();
                case "style": return new SvgStyleElement();
                case "linearGradient":
                case "radialGradient": return new SvgGradient { TagName = tagName };
                default: return new SvgElement(tagName);
            }
        }
        /// <summary>Sets a presentation property from its attribute text; false for any other attribute.</summary>
        static bool SetProperty(SvgElement element, string name, string value) {
            string key;
            if(!PropertyKeys.TryGetValue(name, out key))
                return false;
            double number;
            if(key == "Opacity" || key.EndsWith("Opacity") || key == "StrokeWidth" || key == "StrokeMiterLimit" || key == "StrokeDashOffset") {
                if(double.TryParse(value.Trim().Replace("px", ""), NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                    element.Properties[key] = number;
            }
            else
                element.Properties[key] = value.Trim();
            return true;
        }

        static IEnumerable<(string, string)> ParseStyleSheet(string css) {
            css = Regex.Replace(css, @"/\*.*?\*/", "", RegexOptions.Singleline);
            foreach(Match rule in Regex.Matches(css, @"([^{}]+)\{([^}]*)\}"))
                foreach(var selector in rule.Groups[1].Value.Split(','))
                    yield return (selector.Trim(), rule.Groups[2].Value);
        }
        /// <summary>Rules from the style sheets (selectors .class, #id and tag), then the inline style, outrank the attributes.</summary>
        static void ApplyStyles(SvgElement element, List<(string Selector, string Declarations)> rules) {
            var classes = (element.StyleName ?? "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            foreach(var rule in rules) {
                bool matches = rule.Selector.StartsWith(".") ? classes.Contains(rule.Selector.Substring(1))
                    : rule.Selector.StartsWith("#") ? rule.Selector.Substring(1) == element.Id
                    : rule.Selector == element.TagName;
                if(matches)
                    ApplyDeclarations(element, rule.Declarations);
            }
            if(element.Style != null)
                ApplyDeclarations(element, element.Style);
        }
        static void ApplyDeclarations(SvgElement element, string declarations) {
            string style = element.Style, styleName = element.StyleName, id = element.Id;
            foreach(var declaration in declarations.Split(';')) {
                int colon = declaration.IndexOf(':');
                if(colon > 0)
                    SetProperty(element, declaration.Substring(0, colon).Trim(), declaration.Substring(colon + 1));
            }
            element.Style = style;
            element.StyleName = styleName;
            element.Id = id;
        }
    }
}
