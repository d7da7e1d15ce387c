/*
 * A search box built on the DevExpress search control that uses its own repository item for its
 * buttons and view info. It only validates or searches when AllowAutoApply is on. It opens popup
 * menus under its editor buttons, and keeps a category button pressed while its menu is open.
 * ShowPopupMenu and the menu's CloseUp handler share the popupMenuButton field.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Drawing;
using System.Drawing.Imaging;
using DevExpress.XtraEditors.Editors;
using DevExpress.Skins;
using System.Drawing.Drawing2D;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Popup;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.Utils;
using DevExpress.XtraEditors.Registrator;
using DevExpress.Utils.KeyboardHandler;

namespace SvgIconBuilder.Components {
    public class SvgIconGallerySearchControl : SearchControl {
        #region Fields
        /// <summary>
        /// Holds the category button shown pressed while its menu is open. It is null at any other
        /// time.
        /// </summary>
        CategoryDropdownButton popupMenuButton;
        #endregion
        public SvgIconGallerySearchControl() {
        }
        protected override void CreateRepositoryItem() {
            RepositoryItemSvgIconGallerySearchControl item = new RepositoryItemSvgIconGallerySearchControl();
            // Links the item to this editor before it becomes the control's properties.
            item.SetOwnerEdit(this);
            fProperties = item;
        }
        public void ShowInputCaret() {
            // Sends a left click to the mask box's top-left corner so the text caret appears
            // there.
            SendMouse(ViewInfo.MaskBoxRect.Location, MouseButtons.Left);
        }
        public void ShowPopupMenu(EditorButton editorButton, DXPopupMenu popupMenu) {
            Rectangle r = ViewInfo.ButtonInfoByButton(editorButton).Bounds;
            // For example, button bounds (100, 2, 20, 18) open the menu at (100, 20).
            Point location = new Point(r.Left, r.Bottom);
            XtraForm form = FindForm() as XtraForm;
            if (editorButton is CategoryDropdownButton) {
                popupMenuButton = editorButton as CategoryDropdownButton;
                popupMenuButton.Down = true;
            }
            // The handler removes itself on close-up, so showing menus again doesn't stack
            // handlers.
            popupMenu.CloseUp += OnPopupMenuCloseUp;
            MenuManagerHelper.ShowMenu(popupMenu, WindowsFormsSettings.DefaultLookAndFeel, MenuManagerHelper.GetMenuManager(WindowsFormsSettings.DefaultLookAndFeel, form), this, location);
        }
        public override bool DoValidate() {
            // With auto-apply off, validation always passes and the base checks are skipped.
            if(!Properties.AllowAutoApply)
                return true;
            return base.DoValidate();
        }
        void OnPopupMenuCloseUp(object sender, EventArgs e) {
            (sender as DXPopupMenu).CloseUp -= OnPopupMenuCloseUp;
            if (popupMenuButton == null)
                return;
            popupMenuButton.Down = false;
            EditorButtonObjectInfoArgsEx args = ViewInfo.ButtonInfoByButton(popupMenuButton) as EditorButtonObjectInfoArgsEx;
            // Unlocks the button's state and resets it to Normal so it no longer draws as pressed.
            args.UnlockStateChanging(); args.State = ObjectState.Normal;
            popupMenuButton = null;
            Invalidate();
        }
        protected override void ActionSearch()
        {
            // Typing only triggers a search when auto-apply is enabled.
            if (!Properties.AllowAutoApply) return;
            base.ActionSearch();
        }
    }
    public class RepositoryItemSvgIconGallerySearchControl : RepositoryItemSearchControl {
        public RepositoryItemSvgIconGallerySearchControl() {
        }
        internal void SetOwnerEdit(BaseEdit edit)
        {
            base.SetOwnerEdit(edit);
        }

        public override BaseEditViewInfo CreateViewInfo() { return new SvgIconGallerySearchControlViewInfo(this); }

        public override void CreateDefaultButton() {
            // Adds the clear, category and recent-items buttons in that order, after any buttons
            // already present.
            Buttons.AddRange(GetDefaultButtons());
        }
        DefaultEditorButton[] GetDefaultButtons() {
            return new DefaultEditorButton[] {
                new ClearButton(),
                new CategorySearchButton(),
                new MRUButton()
            };
        }
    }
}
