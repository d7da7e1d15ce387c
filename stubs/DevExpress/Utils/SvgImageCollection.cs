// Stand-in for DevExpress.Utils.SvgImageCollection, written from this program's calls only; not the vendor's code.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using DevExpress.Utils.Svg;

namespace DevExpress.Utils {
    /// <summary>A named set of SVG images, read from static properties of a resources class.</summary>
    public class SvgImageCollection : Component, ISupportInitialize {
        readonly Dictionary<string, SvgImage> images = new Dictionary<string, SvgImage>();

        public SvgImageCollection(IContainer container) {
            if(container != null)
                container.Add(this);
        }

        /// <summary>
        /// Reads the static property resourceName of resourceType (for example a generated
        /// Resources class) and stores its SvgImage under name.
        /// </summary>
        public void Add(string name, string resourceName, Type resourceType) {
            PropertyInfo property = resourceType.GetProperty(resourceName, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            if(property == null)
                throw new ArgumentException("No static resource property '" + resourceName + "' in " + resourceType.FullName + ".", nameof(resourceName));
            images[name] = property.GetValue(null, null) as SvgImage;
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }
}
