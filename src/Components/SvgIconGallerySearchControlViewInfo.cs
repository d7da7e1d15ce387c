/*
 * Customizes a search control's view info so that a category dropdown button can be drawn as held
 * down. When button info is built, the view info creates the extended args type. If the button is
 * a CategoryDropdownButton with Down set, the Pressed flag is added and further state changes are
 * locked. After that, any later assignments to State on those args are ignored.
 * CategorySearchButton stores its own IsLeft value and raises OnChanged only when that value
 * actually changes.
 */
namespace SvgIconBuilder.Components {
    using DevExpress.Utils;
    using DevExpress.Utils.Drawing;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Drawing;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraEditors.ViewInfo;
    using System.ComponentModel;
    using System.Windows.Forms;

    public class SvgIconGallerySearchControlViewInfo : SearchControlViewInfo {
        public SvgIconGallerySearchControlViewInfo(RepositoryItem item)
            : base(item) { }
        /// <summary>
        /// Empty override, so the content rectangle is not adjusted to the focus rectangle.
        /// </summary>
        protected override void UpdateContentRectByFocusRect() { }
        /// <summary>
        /// No padding is reserved around the mask box.
        /// </summary>
        protected override Padding MaskBoxPadding { get { return Padding.Empty; } }
        protected override EditorButtonObjectInfoArgs CreateButtonInfo(EditorButton button, int index) {
            var boButton = base.CreateButtonInfo(button, index) as EditorButtonObjectInfoArgsEx;
            if(button is CategoryDropdownButton && (button as CategoryDropdownButton).Down) {
                // Pressed is OR-ed into the existing state bits. Locking afterwards keeps later
                // State assignments from clearing it for the life of these args.
                boButton.State |= ObjectState.Pressed;
                boButton.LockStateChanging();
            }
            return boButton;
        }
        protected override EditorButtonObjectInfoArgs CreateButtonInfoInstance(EditorButton button) {
            // Every button's info is built as the extended args type, which supports the state
            // lock.
            return new EditorButtonObjectInfoArgsEx(button, PaintAppearance);
        }
    }

    public class EditorButtonObjectInfoArgsEx : EditorButtonObjectInfoArgs {
        /// <summary>
        /// A counter rather than a flag, so each LockStateChanging call needs its own
        /// UnlockStateChanging call.
        /// </summary>
        int stateChangingLock;
        public EditorButtonObjectInfoArgsEx(EditorButton button) : base(button) { }
        public EditorButtonObjectInfoArgsEx(EditorButton button, AppearanceObject appearance) : base(button, appearance) { }
        public EditorButtonObjectInfoArgsEx(EditorButton button, AppearanceObject appearance, bool isStandalone) : base(button, appearance, isStandalone) { }
        public EditorButtonObjectInfoArgsEx(GraphicsCache cache, EditorButton button, AppearanceObject appearance) : base(cache, button, appearance) { }
        public override ObjectState State {
            get { return base.State; }
            set {
                // With two locks and one unlock the count is still 1, so assignments are still
                // dropped.
                if(stateChangingLock > 0)
                    return;
                base.State = value;
            }
        }
        public void LockStateChanging() { stateChangingLock++; }
        public void UnlockStateChanging() {
            // Unlocking at zero does nothing, so the count never goes negative.
            if(stateChangingLock == 0)
                return;
            stateChangingLock--;
        }
    }
    public class CategoryDropdownButton : EditorButton {
        [EditorButtonPreferredConstructor]
        public CategoryDropdownButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft, EditorButtonImageOptions imageOptions,
            KeyShortcut shortcut, AppearanceObject appearance,
            AppearanceObject appearanceHovered, AppearanceObject appearancePressed, AppearanceObject appearanceDisabled,
            string toolTip, object tag, SuperToolTip superTip, ToolTipAnchor toolTipAnchor)
            : base(kind, caption, width, enabled, visible, isLeft, imageOptions, shortcut, appearance, appearanceHovered, appearancePressed, appearanceDisabled, toolTip, tag, superTip, toolTipAnchor) {
        }
        /// <summary>
        /// Hidden from the property grid and never written by the designer. It is set in code to
        /// show the button as pressed.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Down { get; set; }
    }

    public class CategorySearchButton : SearchButton {
        /// <summary>
        /// Backing field for IsLeft, which starts as false.
        /// </summary>
        bool isLeftCore;
        [EditorButtonPreferredConstructor]
        public CategorySearchButton() : base() { }
        [EditorButtonPreferredConstructor]
        public CategorySearchButton(string caption, int width, bool enabled, bool visible, ImageLocation imageLocation, System.Drawing.Image image, bool allowGlyph, KeyShortcut shortcut, AppearanceObject appearance, string toolTip, object tag, SuperToolTip superTip, bool enableImageTransparency)
            : base(caption, width, enabled, visible, imageLocation, image, allowGlyph, shortcut, appearance, toolTip, tag, superTip, enableImageTransparency) { }
        public override bool IsLeft {
            get { return isLeftCore; }
            set {
                // Raising OnChanged is skipped when the value is unchanged.
                if(IsLeft == value) return;
                isLeftCore = value;
                OnChanged();
            }
        }
    }
}
