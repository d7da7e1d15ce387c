using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace SvgIconBuilder.Components {
    /// <summary>
    /// Joins controls to the surface through their tags: a tag lists command ids and trigger names
    /// split by '|'. A trigger named in a control's tag is bound to that control and to every
    /// control inside it; each trigger decides which of them it serves.
    /// </summary>
    public static class ApplicationModelHelper {
        public static void BindTriggers(Control root, SvgIconSurface surface, IDictionary<string, Trigger<SvgIconSurface, Control>> triggers) {
            foreach(var name in GetTagItems(root).Where(triggers.ContainsKey))
                foreach(var control in SelfAndDescendants(root))
                    triggers[name].Bind(surface, control);
            foreach(Control child in root.Controls)
                BindTriggers(child, surface, triggers);
        }
        public static string[] GetTagItems(Control control) {
            var tag = control.Tag as string;
            return tag == null ? new string[0] : tag.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
        }
        static IEnumerable<Control> SelfAndDescendants(Control control) {
            yield return control;
            foreach(Control child in control.Controls)
                foreach(var descendant in SelfAndDescendants(child))
                    yield return descendant;
        }
    }

    /// <summary>
    /// The triggers that keep controls in step with the surface, by name.
    /// </summary>
    public static class SvgIconSurfaceTriggers {
        public static IDictionary<string, Trigger<SvgIconSurface, Control>> Create() {
            return new Dictionary<string, Trigger<SvgIconSurface, Control>>();
        }
    }
}
