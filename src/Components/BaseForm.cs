/*
 * Extends a skinned form so its caption bar draws an optional image and an editable set of extra
 * header buttons, and reports clicks on them through a form event. The form owns the button
 * collection. Its border painter reads that collection and the caption image back through the
 * form. The painter's caption-button collection puts one info object per custom button ahead of
 * the standard buttons each time buttons are created. Adding or removing a custom button
 * invalidates the form. The painter tracks the hot and pressed custom button from mouse input,
 * turns them into drawing states, and on a click flips the button's Checked flag and raises the
 * form's event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.XtraEditors;
using DevExpress.Skins.XtraForm;
using System.Drawing;
using DevExpress.Utils.Drawing;
using DevExpress.Utils;
using System.Windows.Forms;
using DevExpress.Skins;
using System.Collections;
using DevExpress.Utils.Design;
using System.Drawing.Design;
using DevExpress.XtraBars.Docking2010;

namespace SvgIconBuilder.Components {
    public class BaseForm : XtraForm {

        public BaseForm() {
            // The painter reaches this collection through the form when it merges buttons, so it
            // has to exist from construction on; the private setter keeps it the same instance for
            // the form's lifetime.
            this.CustomHeaderButtons = new CustomHeaderButtonCollection(this);
        }

        /// <summary>
        /// When null, the painter reports an empty icon size and draws no icon; otherwise the image
        /// is drawn at its size scaled by ScaleUtils.
        /// </summary>
        [DefaultValue(null)]
        public Image CaptionImage { get; set; }

        /// <summary>
        /// Content serialization makes the designer write the collection's items rather than assign
        /// a new collection, which fits the private setter.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Localizable(true)]
        public CustomHeaderButtonCollection CustomHeaderButtons { get; private set; }

        /// <summary>
        /// Swaps in BaseFormPainter, which draws CaptionImage and the custom header buttons.
        /// </summary>
        protected override FormPainter CreateFormBorderPainter() {
            return new BaseFormPainter(this, base.LookAndFeel);
        }

        /// <summary>
        /// Handlers live in the component's shared Events list under this key, so the form needs no
        /// delegate field for the event.
        /// </summary>
        static object customHeaderButtonClickEventKey = new object();
        public event CustomHeaderButtonClickEventHandler CustomHeaderButtonClick {
            add { Events.AddHandler(customHeaderButtonClickEventKey, value); }
            remove { Events.RemoveHandler(customHeaderButtonClickEventKey, value); }
        }
        /// <summary>
        /// Called by the painter after it has already flipped the clicked button's Checked flag;
        /// with no handler attached it does nothing.
        /// </summary>
        protected internal void RaiseCustomHeaderButtonClick(CustomHeaderButtonClickEventArgs ea) {
            CustomHeaderButtonClickEventHandler handler = Events[customHeaderButtonClickEventKey] as CustomHeaderButtonClickEventHandler;
            if(handler != null)
                handler(this, ea);
        }
    }
    /// <summary>
    /// Custom caption buttons bound to one form: every add or remove repaints that form and then
    /// raises CollectionChanged with the affected button.
    /// </summary>
    [System.ComponentModel.ListBindable(false)]
    [TypeConverter("DevExpress.Utils.Design.UniversalCollectionTypeConverter, " + AssemblyInfo.SRAssemblySharedLib)]
    [Editor("DevExpress.Utils.Design.DXInstantUpdateCollectionEditor, " + AssemblyInfo.SRAssemblySharedLib, typeof(UITypeEditor))]
    [DXCollectionEditorItemInfo(typeof(FormCaptionCustomButton))]
    public class CustomHeaderButtonCollection : DXCollectionBase<FormCaptionCustomButton>, IList<FormCaptionCustomButton> {

        BaseForm owner;
        public CustomHeaderButtonCollection(BaseForm owner) {
            this.owner = owner;
        }

        public event CollectionChangedEventHandler<FormCaptionCustomButton> CollectionChanged;

        /// <summary>
        /// Hides the base indexer so reads and writes are typed as FormCaptionCustomButton and go
        /// through GetItem and SetItem.
        /// </summary>
        new public FormCaptionCustomButton this[int index] { get { return GetItem(index); } set { SetItem(index, value); } }

        /// <summary>
        /// The base add runs first, so the item is already in the list when the form repaints and
        /// listeners are told.
        /// </summary>
        protected override int AddCore(FormCaptionCustomButton value) {
            int result = base.AddCore(value);
            OnCollectionChanged(CollectionChangedAction.Add, value);
            return result;
        }
        protected override void RemoveCore(FormCaptionCustomButton value) {
            base.RemoveCore(value);
            OnCollectionChanged(CollectionChangedAction.Remove, value);
        }

        /// <summary>
        /// The caption repaint is requested before any CollectionChanged handler runs.
        /// </summary>
        protected virtual void OnCollectionChanged(CollectionChangedAction action, FormCaptionCustomButton value) {
            this.owner.Invalidate();
            RaiseCollectionChanged(action, value);
        }

        protected void RaiseCollectionChanged(CollectionChangedAction action, FormCaptionCustomButton item) {
            if(CollectionChanged != null)
                CollectionChanged(this, new CollectionChangedEventArgs<FormCaptionCustomButton>(action, item));
        }
    }

    /// <summary>
    /// Paints a BaseForm caption and tracks which custom caption button is hovered or held down.
    /// </summary>
    public class BaseFormPainter : FormPainter {
        /// <summary>
        /// Current hover and press targets; null means no custom button is in that state.
        /// </summary>
        FormCaptionCustomButtonInfo hotCustomButtonCore;
        FormCaptionCustomButtonInfo pressedCustomButtonCore;

        public BaseFormPainter(System.Windows.Forms.Control owner, ISkinProvider provider)
            : base(owner, provider) {
        }

        protected override FormCaptionButtonCollection CreateFormCaptionButtonCollection() {
            return new BaseFormCaptionButtonCollection(this);
        }

        /// <summary>
        /// Combines the form's Appearance with the skin's text appearance, in that order, into a
        /// new FrozenAppearance that is returned instead of the base object.
        /// </summary>
        protected override AppearanceObject GetTextAppearance() {
            AppearanceObject textAppearance = base.GetTextAppearance();
            FrozenAppearance combinedAppearance = new FrozenAppearance();
            AppearanceHelper.Combine(combinedAppearance, XtraFormOwner.Appearance, textAppearance);
            return combinedAppearance;
        }

        #region Prop
        public CustomHeaderButtonCollection CustomHeaderButtons {
            get { return Form.CustomHeaderButtons; }
        }
        public Image CaptionImage {
            get { return Form.CaptionImage; }
        }
        /// <summary>
        /// The other properties in this region read through this cast and assume the owner is a
        /// BaseForm.
        /// </summary>
        public BaseForm Form {
            get { return XtraFormOwner as BaseForm; }
        }
        /// <summary>
        /// Assigning the current value is ignored, so moving within one button causes no redraw;
        /// any change redraws the caption buttons.
        /// </summary>
        public FormCaptionCustomButtonInfo HotCustomButton {
            get { return hotCustomButtonCore; }
            set {
                if(HotCustomButton == value)
                    return;
                hotCustomButtonCore = value;
                this.InvalidateButtons();
            }
        }
        public FormCaptionCustomButtonInfo PressedCustomButton {
            get { return pressedCustomButtonCore; }
            set {
                if(PressedCustomButton == value)
                    return;
                pressedCustomButtonCore = value;
                this.InvalidateButtons();
            }
        }
        #endregion

        #region TitleIcon
        /// <summary>
        /// An empty size reserves no icon space in the caption layout when there is no image.
        /// </summary>
        protected override Size GetIconSize() {
            if(CaptionImage == null)
                return Size.Empty;
            return ScaleUtils.ScaleValue(CaptionImage.Size);
        }
        public override void DrawIcon(GraphicsCache cache) {
            if(CaptionImage == null)
                return;
            cache.Graphics.DrawImage(CaptionImage, IconBounds);
        }
        /// <summary>
        /// Taking the margin from the skin caption element lines the icon up with the skinned
        /// caption padding.
        /// </summary>
        protected override int GetIconLeftMargin() {
            SkinElementInfo info = GetCaptionInfo();
            return info.Element.ContentMargins.Left;
        }
        #endregion

        /// <summary>
        /// Only the skin caption element is painted here; no title text is drawn because DrawText
        /// is empty.
        /// </summary>
        protected override void DrawBackground(GraphicsCache cache) {
            SkinElementInfo info = GetCaptionInfo();
            ObjectPainter.DrawObject(cache, SkinElementPainter.Default, info);
        }

        protected override void DrawText(GraphicsCache cache) {
        }

        /// <summary>
        /// Standard buttons use the base logic, and a disabled custom button is always Disabled. A
        /// push button gets Hot only while hovered, and Pressed only while hovered and held, so a
        /// held button the mouse has left shows Normal. A check button also gets Pressed whenever
        /// it is Checked. Example: a checked check button away from the mouse gives Pressed;
        /// hovered, it gives Hot | Pressed.
        /// </summary>
        protected override ObjectState CalcButtonState(FormCaptionButton button) {
            FormCaptionCustomButtonInfo customButton = button as FormCaptionCustomButtonInfo; ;
            if(customButton == null)
                return base.CalcButtonState(button);
            ObjectState state = ObjectState.Normal;
            if(!customButton.Enabled)
                return ObjectState.Disabled;
            bool stateMode = customButton.Style == ButtonStyle.CheckButton;
            if(customButton == HotCustomButton || stateMode) {
                if(customButton == HotCustomButton)
                    state |= ObjectState.Hot;
                if(PressedCustomButton == button || (stateMode && customButton.Checked))
                    state |= ObjectState.Pressed;
            }
            return state;
        }

        /// <summary>
        /// When message 0x215 arrives with an LParam other than this painter's handle, both the
        /// pressed and hot custom buttons are cleared.
        /// </summary>
        public override bool DoWndProc(ref Message msg) {
            if(msg.Msg == 0x215) {
                if(msg.LParam != this.Handle)
                    PressedCustomButton = HotCustomButton = null;
            }
            return base.DoWndProc(ref msg);
        }

        protected override void WMNCHitTest(ref Message msg) {
            base.WMNCHitTest(ref msg);
            // After the base hit test, a result of 3 is replaced with 2 before it goes back to the
            // system.
            if(msg.Result.ToInt32() == 3) msg.Result = new IntPtr(2);
        }

        /// <summary>
        /// A press is recorded only when the base handler accepted it; a standard button under the
        /// mouse yields null here.
        /// </summary>
        public override bool OnMouseDown(System.Windows.Forms.MouseEventArgs e) {
            bool handled = base.OnMouseDown(e);
            if(handled) {
                PressedCustomButton = base.Buttons.GetButton(e, this) as FormCaptionCustomButtonInfo;
            }
            return handled;
        }
        public override bool OnMouseUp(System.Windows.Forms.MouseEventArgs e) {
            // Any release ends the pressed state, wherever the mouse is.
            PressedCustomButton = null;
            return base.OnMouseUp(e);
        }
        public override bool OnMouseMove(System.Windows.Forms.MouseEventArgs e) {
            FormCaptionCustomButtonInfo button = base.Buttons.GetButton(e, this) as FormCaptionCustomButtonInfo;
            // A button becomes hot only if it is a custom, enabled button and either nothing is
            // held or it is the held one; moving from a held button onto another leaves no hot
            // button.
            HotCustomButton = (button == null || !button.IsEnabled || (PressedCustomButton != null && PressedCustomButton != button)) ? null : button;
            return base.OnMouseMove(e);
        }
        /// <summary>
        /// Runs for every caption button click; RaiseCustomButtonClick returns early for standard
        /// buttons.
        /// </summary>
        protected override void OnClick(System.Windows.Forms.MouseEventArgs e, FormCaptionButtonAction kind) {
            base.OnClick(e, kind);
            RaiseCustomButtonClick(e);
        }

        private void RaiseCustomButtonClick(MouseEventArgs e) {
            FormCaptionCustomButtonInfo info = base.Buttons.GetButton(e, this) as FormCaptionCustomButtonInfo;
            if(info == null)
                return;
            var form = XtraFormOwner as BaseForm;
            if(form == null)
                return;
            // The event args are built first, then Checked is flipped whatever the button's style,
            // so handlers read the new Checked value.
            var buttonEventArgs = new CustomHeaderButtonClickEventArgs(info.Owner);
            info.Owner.Checked = !info.Checked;
            form.RaiseCustomHeaderButtonClick(buttonEventArgs);
        }

        /// <summary>
        /// Gives the Hot and Pressed setters above, and outside callers, a public way to redraw the
        /// caption buttons.
        /// </summary>
        public void InvalidateButtons() {
            base.RedrawButtons();
        }

    }

    /// <summary>
    /// Caption button list that places the form's custom buttons in front of the standard ones.
    /// </summary>
    public class BaseFormCaptionButtonCollection : FormCaptionButtonCollection {
        public BaseFormCaptionButtonCollection(BaseFormPainter painter)
            : base(painter) {
        }
        public override void CreateButtons(FormCaptionButtonKind visibleButtons) {
            base.CreateButtons(visibleButtons);
            MergeCustomButtons();
        }
        /// <summary>
        /// Walking from the last custom button down and inserting each at index 0 keeps collection
        /// order: for A, B, C, C goes in first, then B before it, then A, giving A, B, C ahead of
        /// the standard buttons. Each button's ButtonPanel then points at this list.
        /// </summary>
        protected void MergeCustomButtons() {
            CustomHeaderButtonCollection customButtons = (base.Owner as BaseFormPainter).CustomHeaderButtons;
            for(int i = customButtons.Count - 1; i >= 0; i--) {
                this.Insert(0, new FormCaptionCustomButtonInfo(customButtons[i]));
                customButtons[i].ButtonPanel = this;
            }
        }
        protected override void OnRemove(int index, object value) {
            // The info is read before the base removal, while the index still refers to it; after
            // removal its button's ButtonPanel is cleared.
            var caption = this[index] as FormCaptionCustomButtonInfo;
            base.OnRemove(index, value);
            caption.Owner.ButtonPanel = null;
        }
    }

    /// <summary>
    /// Carries the custom button that was clicked to CustomHeaderButtonClick handlers.
    /// </summary>
    public class CustomHeaderButtonClickEventArgs : EventArgs {
        public CustomHeaderButtonClickEventArgs(FormCaptionCustomButton button) {
            this.Button = button;
        }
        public FormCaptionCustomButton Button { get; private set; }
    }
}
