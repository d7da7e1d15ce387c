/*
 * Builds a popup menu from the commands of an SvgIconSurface, leaving out commands whose Kind is
 * CommandTargets.Control. The constructor fills the menu once. Before each popup, every item is
 * shown or hidden according to whether its command can run on the surface, and clicking an item
 * runs its command on that surface.
 */
using DevExpress.Utils.Menu;
using SvgIconBuilder.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace SvgIconBuilder.Components {
    public class SvgIconSurfaceContextMenu : DXPopupMenu{
        SvgIconSurface target;
        IDictionary<string, Command<SvgIconSurface>> commandsCore;
        public SvgIconSurfaceContextMenu(SvgIconSurface target) : base() {
            this.target = target;
            CreateMenuItems();
        }
        public override void Dispose() {
            base.Dispose();
            target = null;
        }
        protected override void OnBeforePopup() {
            ValidateMenuItems();
            base.OnBeforePopup();
        }
        /// <summary>
        /// Built from the target's commands on first access and reused afterwards.
        /// </summary>
        public IDictionary<string, Command<SvgIconSurface>> Commands {
            get {
                if(commandsCore == null) {
                    commandsCore = target.Commands
                        .Where(x => x.Value.Kind != CommandTargets.Control)
                        .ToDictionary(x => x.Key, x => x.Value);
                }
                return commandsCore;
            }
        }
        /// <summary>
        /// Commands with GroupIndex -1 are anchors, and the others are grouped by index. Group i
        /// goes just before the i-th anchor, with its first member starting a new group, and the
        /// anchor then starts another. Example: anchors A, B and group 0 = x, y give x, y, A, B,
        /// with x and A starting groups. Anchors with a parameter are skipped but still count
        /// toward i.
        /// </summary>
        protected void CreateMenuItems() {
            var groupItems = Commands.Where(x => x.Value.GroupIndex == -1).ToArray();
            var itemGroups = Commands.Where(x => x.Value.GroupIndex >= 0).ToLookup(x => x.Value.GroupIndex, x => x.Value);
            for(int i = 0; i < groupItems.Length; i++) {
                if(!groupItems[i].Value.HasParameter) {
                    var groupItem = false;
                    if(itemGroups.Contains(i)) {
                        var items = itemGroups[i].ToArray();
                        for(int j = 0; j < items.Length; j++) {
                            Items.Add(CreateMenuItem(items[j] ,j == 0));
                        }
                        groupItem = true;
                    }
                    Items.Add(CreateMenuItem(groupItems[i].Value, groupItem));
                }
            }
        }
        DXMenuItem CreateMenuItem(Command<SvgIconSurface> command, bool beginGroup = false) {
            DXMenuItem item = new DXMenuItem() { BeginGroup = beginGroup };
            item.Caption = command.DisplayText;
            item.ImageOptions.SvgImage = command.SvgImage;
            item.ImageOptions.SvgImageSize = new Size(16, 16);
            item.Tag = command;
            // The handler reads the command back from the clicked item's Tag and runs it on the
            // current target.
            item.Click += (s, e) => {
                ((s as DXMenuItem).Tag as Command<SvgIconSurface>).Execute(target);
            };
            return item;
        }
        public void ValidateMenuItems() {
            foreach(DXMenuItem item in Items) {
                Command<SvgIconSurface> command = item.Tag as Command<SvgIconSurface>;
                // CanExecute controls visibility rather than enabled state, and it is given null
                // as its second argument.
                item.Visible = command.CanExecute(target, null);
            }
        }
    }
}
