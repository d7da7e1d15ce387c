/*
 * Holds the state of a custom caption button, and FormCaptionCustomButtonInfo shows it, reading
 * Checked, Enabled and Style from its owner each time they are asked for. Group rules and
 * repainting both go through ButtonPanel, the collection of caption buttons. While ButtonPanel is
 * null, checking a button leaves every other button alone and nothing repaints.
 */
using System.Linq;
using System.Windows.Forms;
using DevExpress.Skins.XtraForm;
using DevExpress.Utils;
using DevExpress.XtraBars.Docking2010;

namespace SvgIconBuilder.Components {
    /// <summary>
    /// A button in the form caption, beside the standard ones. A checked button of a group
    /// (GroupIndex above zero) unchecks the other buttons of its group.
    /// </summary>
    public class FormCaptionCustomButton {
        bool checkedCore;
        bool enabledCore;

        /// <summary>
        /// Checked is set last, through its setter and after GroupIndex is set. enabled goes
        /// straight to the field, so building a button repaints nothing.
        /// </summary>
        public FormCaptionCustomButton(string caption, AppearanceObject appearance, Padding padding, ButtonStyle style, bool isChecked, int groupIndex, bool enabled, object tag) {
            Caption = caption;
            Appearance = appearance;
            Padding = padding;
            Style = style;
            GroupIndex = groupIndex;
            enabledCore = enabled;
            Tag = tag;
            Checked = isChecked;
        }
        public string Caption { get; private set; }
        public AppearanceObject Appearance { get; private set; }
        public Padding Padding { get; private set; }
        public ButtonStyle Style { get; private set; }
        public int GroupIndex { get; private set; }
        public object Tag { get; set; }
        public FormCaptionButtonCollection ButtonPanel { get; set; }

        public bool Checked {
            get { return checkedCore; }
            set {
                if(checkedCore == value)
                    return;
                // The checked button of a group stays checked until another button of the group is checked.
                if(!value && GroupIndex > 0 && ButtonPanel != null && !ButtonPanel.OfType<FormCaptionCustomButtonInfo>().Any(i => i.Owner != this && i.Owner.GroupIndex == GroupIndex && i.Owner.Checked))
                    return;
                // This is set before the loop below runs. When another button unchecks, its setter
                // looks for some other checked button in the group and finds this one. If this
                // were set after the loop, each of those unchecks would be refused.
                checkedCore = value;
                if(value && GroupIndex > 0 && ButtonPanel != null) {
                    foreach(var other in ButtonPanel.OfType<FormCaptionCustomButtonInfo>().Select(i => i.Owner))
                        if(other != this && other.GroupIndex == GroupIndex)
                            other.Checked = false;
                }
                Invalidate();
            }
        }
        public bool Enabled {
            get { return enabledCore; }
            set {
                if(enabledCore == value)
                    return;
                enabledCore = value;
                Invalidate();
            }
        }
        /// <summary>
        /// Does nothing without a panel, or when the panel's owner is not a BaseFormPainter.
        /// </summary>
        void Invalidate() {
            (ButtonPanel?.Owner as BaseFormPainter)?.InvalidateButtons();
        }
    }

    /// <summary>
    /// The caption button that shows a FormCaptionCustomButton.
    /// </summary>
    public class FormCaptionCustomButtonInfo : FormCaptionButton {
        public FormCaptionCustomButtonInfo(FormCaptionCustomButton owner) {
            Owner = owner;
            // Text is copied only once, which holds because Caption cannot change after
            // construction.
            Text = owner.Caption;
        }
        public FormCaptionCustomButton Owner { get; private set; }
        public bool Checked { get { return Owner.Checked; } }
        public bool Enabled { get { return Owner.Enabled; } }
        public bool IsEnabled { get { return Owner.Enabled; } }
        public ButtonStyle Style { get { return Owner.Style; } }
    }
}
