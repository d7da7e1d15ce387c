using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using DevExpress.Utils.Svg;
using SvgIconBuilder.Components;
using SvgIconBuilder.Localization;

namespace SvgIconBuilder.Utils {
    /// <summary>
    /// Loads the icon pack embedded in the program: resources named
    /// "SvgIconBuilder.IconPack.&lt;Category&gt;.&lt;Name&gt;.svg".
    /// </summary>
    public static class SvgIconPackLoader {
        const string ResourcePrefix = "SvgIconBuilder.IconPack.";
        /// <summary>
        /// Marks the root of an embedded icon; the id travels with the image through its copies.
        /// </summary>
        const string EmbeddedIconId = "SvgIconBuilderIconPack";

        public static IEnumerable<SvgEmbeddedIconGalleryItem> LoadIconsWith(Func<string, bool> categoryFilter, Action<SvgIconGalleryItem> itemInitializer) {
            Assembly assembly = typeof(SvgIconPackLoader).Assembly;
            var names = assembly.GetManifestResourceNames().Where(n => n.StartsWith(ResourcePrefix) && n.EndsWith(".svg")).OrderBy(n => n, StringComparer.Ordinal);
            foreach(var resourceName in names) {
                var parts = resourceName.Substring(ResourcePrefix.Length).Split('.');
                string category = parts[0];
                if(!categoryFilter(category))
                    continue;
                SvgImage image;
                using(Stream stream = assembly.GetManifestResourceStream(resourceName))
                    image = SvgImage.FromStream(stream);
                image.Root.Id = EmbeddedIconId;
                var item = CreateIconItem<SvgEmbeddedIconGalleryItem>(string.Join(".", parts, 1, parts.Length - 2), GetCategoryDisplayName(category), image);
                itemInitializer?.Invoke(item);
                yield return item;
            }
        }
        /// <summary>
        /// The category as the galleries show it: the localized name for the categories StringId
        /// names, the resource name for the others (Actions).
        /// </summary>
        static string GetCategoryDisplayName(string category) {
            if(!Enum.IsDefined(typeof(StringId), category))
                return category;
            return Localizer.GetString((StringId)Enum.Parse(typeof(StringId), category));
        }
        public static T CreateIconItem<T>(string name, string category, SvgImage image) where T : SvgIconGalleryItem, new() {
            var item = new T();
            item.Caption = name;
            item.Hint = name;
            item.Category = category;
            item.ImageOptions.SvgImage = image;
            return item;
        }
        public static bool IsEmbeddedIcon(SvgImage image) {
            return image != null && image.Root != null && image.Root.Id == EmbeddedIconId;
        }
    }
}
