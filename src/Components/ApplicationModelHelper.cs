using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;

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
            return tag == null ? new string[0] : tag.Split('|').Select(x => x.Trim()).Where(x => x.Length > 0).ToArray();
        }
        static IEnumerable<Control> SelfAndDescendants(Control control) {
            yield return control;
            foreach(Control child in control.Controls)
                foreach(var descendant in SelfAndDescendants(child))
                    yield return descendant;
        }
    }

    /// <summary>
    /// The triggers that keep controls in step with the surface, by name. Each one follows the
    /// icon service's IconChanged (layout, selection, save and clear) and serves the controls its
    /// CanBind test accepts: a command control is one whose tag names a command of the surface.
    /// </summary>
    public static class SvgIconSurfaceTriggers {
        public static IDictionary<string, Trigger<SvgIconSurface, Control>> Create() {
            return new Dictionary<string, Trigger<SvgIconSurface, Control>> {
                { "BindCommandsTrigger", new Trigger<SvgIconSurface, Control>(BindClick, (s, c) => s.ExecuteCommand(GetCommandId(s, c)), null, (s, c) => c is ButtonBase && GetCommandId(s, c) != null) },
                { "ValidateCommandsForSelectedItemsTrigger", CreateValidationTrigger(SvgIconSurfaceCommands.SelectedItemCommandId) },
                { "ValidateCommandsForItemsTrigger", CreateValidationTrigger(SvgIconSurfaceCommands.ItemCommandId) },
                { "IconNameChangeTrigger", new Trigger<SvgIconSurface, Control>(BindIconChanged, UpdateIcon, null, (s, c) => c is SvgPreviewPictureEdit || c is Frames.SvgIconPreviewFrame) },
                { "UpdateGalleryColorTrigger", new Trigger<SvgIconSurface, Control>(BindIconChanged, UpdateGalleryColor, null, (s, c) => c is SvgColorGalleryControl) },
                { "UpdateChangeIconPaddingButtonGroupTrigger", new Trigger<SvgIconSurface, Control>(BindIconChanged, UpdatePaddingButton, null, (s, c) => c is CheckButton && GetCommandId(s, c) != null) },
                { "IconLayoutChangeTrigger", new Trigger<SvgIconSurface, Control>(BindIconChanged, (s, c) => c.Enabled = s.IconService.CanSaveIcon, null, (s, c) => c is ButtonBase) }
            };
        }
        static string GetCommandId(SvgIconSurface surface, Control control) {
            return ApplicationModelHelper.GetTagItems(control).FirstOrDefault(surface.Commands.ContainsKey);
        }
        static void BindClick(SvgIconSurface surface, Control control, Action<SvgIconSurface, Control> raise) {
            control.Click += (o, e) => raise(surface, control);
        }
        static void BindIconChanged(SvgIconSurface surface, Control control, Action<SvgIconSurface, Control> raise) {
            surface.IconService.IconChanged += (o, e) => raise(surface, control);
            raise(surface, control);
        }
        static Trigger<SvgIconSurface, Control> CreateValidationTrigger(string commandKind) {
            return new Trigger<SvgIconSurface, Control>(BindIconChanged, (s, c) => c.Enabled = s.CanExecuteCommand(GetCommandId(s, c)), null,
                (s, c) => GetCommandId(s, c) != null && Equals(s.Commands[GetCommandId(s, c)].Tag, commandKind));
        }
        /// <summary>
        /// The live preview and the preview page show the icon as CreateIcon composes it; nothing on an empty surface.
        /// </summary>
        static void UpdateIcon(SvgIconSurface surface, Control control) {
            var icon = surface.Items.Any() ? surface.IconService.CreateIcon() : null;
            var preview = control as SvgPreviewPictureEdit;
            if(preview != null)
                preview.SvgImage = icon;
            else
                ((Frames.SvgIconPreviewFrame)control).Icon = icon;
        }
        /// <summary>
        /// Checks the colour cell of the selected element's fill, or of its stroke when the outline is selected.
        /// </summary>
        static void UpdateGalleryColor(SvgIconSurface surface, Control control) {
            var gallery = ((SvgColorGalleryControl)control).Gallery;
            var shape = surface.SelectionInfo.SelectedItem as SvgElementShape;
            string colorId = null;
            if(shape != null) {
                bool outline = surface.SelectionInfo.SelectionType == SvgElementSelectionType.Outline;
                bool custom = outline ? shape.Style.UseCustomStrokeColor : shape.Style.UseCustomFillColor;
                colorId = custom ? ColorCellImageCache.CustomColorId : outline ? shape.Style.StrokePaletteStyleName : shape.Style.StyleName;
            }
            foreach(var item in gallery.Groups.SelectMany(g => g.Items.Cast<GalleryItem>()).ToList())
                if(item.Checked != Equals(item.Tag, colorId))
                    gallery.SetItemCheckInternal(item, !item.Checked);
        }
        /// <summary>
        /// Checks the margin button whose padding the selected icon has.
        /// </summary>
        static void UpdatePaddingButton(SvgIconSurface surface, Control control) {
            var container = SvgIconSurfaceCommands.GetSelectedItems(surface).FirstOrDefault() as SvgElementContainer;
            if(container == null)
                return;
            ((CheckButton)control).Checked = container.ContentPadding == SvgIconSurfaceCommands.GetPaddingValueToCommand(GetCommandId(surface, control));
        }
    }
}
