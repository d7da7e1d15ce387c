// Stand-in for DevExpress.Utils.Menu menu managers, written from this program's calls only; not the vendor's code.
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;

namespace DevExpress.Utils.Menu {
    /// <summary>Shows DXPopupMenu objects on screen.</summary>
    public interface IDXMenuManager {
        void ShowPopupMenu(DXPopupMenu menu, Control control, Point location);
    }

    public static class MenuManagerHelper {
        /// <summary>The menu manager for the look and feel; there is one per look-and-feel object.</summary>
        public static IDXMenuManager GetMenuManager(UserLookAndFeel lookAndFeel, Control control) {
            return ToolStripMenuManager.Get(lookAndFeel);
        }
        /// <summary>Shows the menu at location, in control's client coordinates.</summary>
        public static void ShowMenu(DXPopupMenu menu, UserLookAndFeel lookAndFeel, IDXMenuManager manager, Control control, Point location) {
            if(menu == null || control == null)
                return;
            (manager ?? GetMenuManager(lookAndFeel, control)).ShowPopupMenu(menu, control, location);
        }
    }

    /// <summary>Shows the menu as a WinForms ContextMenuStrip built from its visible items (SVG images drawn at their SvgImageSize).</summary>
    sealed class ToolStripMenuManager : IDXMenuManager {
        static readonly System.Runtime.CompilerServices.ConditionalWeakTable<object, ToolStripMenuManager> managers =
            new System.Runtime.CompilerServices.ConditionalWeakTable<object, ToolStripMenuManager>();
        static readonly object noLookAndFeel = new object();
        ContextMenuStrip strip;

        public static ToolStripMenuManager Get(UserLookAndFeel lookAndFeel) {
            return managers.GetValue(lookAndFeel ?? noLookAndFeel, key => new ToolStripMenuManager());
        }

        public void ShowPopupMenu(DXPopupMenu menu, Control control, Point location) {
            menu.RaiseBeforePopup();
            strip?.Dispose();
            strip = null;
            if(!menu.Items.Cast<DXMenuItem>().Any(item => item.Visible))
                return;
            strip = new ContextMenuStrip();
            foreach(DXMenuItem item in menu.Items) {
                if(!item.Visible)
                    continue;
                if(item.BeginGroup && strip.Items.Count > 0)
                    strip.Items.Add(new ToolStripSeparator());
                var stripItem = new ToolStripMenuItem(item.Caption, item.ImageOptions.GetSvgOrImageUriImage((DevExpress.Utils.Design.ISvgPaletteProvider)null, null, -1));
                DXMenuCheckItem checkItem = item as DXMenuCheckItem;
                if(checkItem != null)
                    stripItem.Checked = checkItem.Checked;
                DXMenuItem source = item;
                stripItem.Click += (s, e) => {
                    source.PerformClick();
                    menu.RaiseItemClick(source);
                };
                strip.Items.Add(stripItem);
            }
            strip.Closed += (s, e) => menu.RaiseCloseUp();
            strip.Show(control, location);
        }
    }
}
