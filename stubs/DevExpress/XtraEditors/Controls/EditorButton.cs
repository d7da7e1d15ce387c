// Stand-in for DevExpress.XtraEditors.Controls, written from this program's calls only; not the vendor's code.
using System;
using System.Collections.ObjectModel;
using DevExpress.Utils;

namespace DevExpress.XtraEditors.Controls {
    public enum BorderStyles {
        NoBorder = 1
    }

    // 0 is a button with no predefined glyph.
    public enum ButtonPredefines {
        Ellipsis = 1,
        Glyph = 2,
        Close = 3
    }

    public enum TextEditStyles {
        Standard,
        HideTextEditor = 2
    }

    public enum CameraMenuItemVisibility {
        Auto
    }

    public enum ShowDropDown {
        Never,
        SingleClick
    }

    public enum DetailLevel {
        Full,
        Minimum
    }

    /// <summary>Marks the constructor that designers use to write a button out.</summary>
    [AttributeUsage(AttributeTargets.Constructor)]
    public class EditorButtonPreferredConstructorAttribute : Attribute {
    }

    public class EditorButtonImageOptions : ImageOptions {
    }

    /// <summary>A button inside a button editor. Changing it notifies the collection it is in.</summary>
    public class EditorButton {
        bool enabled = true, visible = true, isLeft;

        internal EditorButton(ButtonPredefines kind) {
            Kind = kind;
            ImageOptions = new EditorButtonImageOptions();
        }
        /// <summary>
        /// This constructor keeps only the kind, caption, width, the three flags, image options,
        /// shortcut, appearance, tooltip and tag; the hovered, pressed and disabled appearances,
        /// the super tip and the tooltip anchor are dropped, while DevExpress keeps them on the
        /// button.
        /// </summary>
        [EditorButtonPreferredConstructor]
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft, EditorButtonImageOptions imageOptions,
            KeyShortcut shortcut, AppearanceObject appearance, AppearanceObject appearanceHovered, AppearanceObject appearancePressed, AppearanceObject appearanceDisabled,
            string toolTip, object tag, SuperToolTip superTip, ToolTipAnchor toolTipAnchor) {
            Kind = kind;
            Caption = caption;
            Width = width;
            this.enabled = enabled;
            this.visible = visible;
            this.isLeft = isLeft;
            ImageOptions = imageOptions ?? new EditorButtonImageOptions();
            Shortcut = shortcut;
            Appearance = appearance;
            ToolTip = toolTip;
            Tag = tag;
        }

        /// <summary>
        /// Kind has a private setter and Caption, Width, Shortcut, Appearance and ToolTip are
        /// internal here, unlike DevExpress, where any caller can set them.
        /// </summary>
        public ButtonPredefines Kind { get; private set; }
        public object Tag { get; set; }
        public EditorButtonImageOptions ImageOptions { get; private set; }
        internal string Caption { get; set; }
        // Width in pixels; -1 or 0 makes the button square.
        internal int Width { get; set; }
        internal KeyShortcut Shortcut { get; set; }
        internal AppearanceObject Appearance { get; set; }
        internal string ToolTip { get; set; }
        internal EditorButtonCollection Collection { get; set; }

        public bool Enabled {
            get { return enabled; }
            set {
                if(enabled == value) return;
                enabled = value;
                OnChanged();
            }
        }
        public bool Visible {
            get { return visible; }
            set {
                if(visible == value) return;
                visible = value;
                OnChanged();
            }
        }
        /// <summary>Whether the button sits at the left edge of the editor instead of the right.</summary>
        public virtual bool IsLeft {
            get { return isLeft; }
            set {
                if(isLeft == value) return;
                isLeft = value;
                OnChanged();
            }
        }
        protected void OnChanged() {
            Collection?.RaiseChanged();
        }
    }

    /// <summary>The buttons of an editor; any change in the list or in a button raises Changed.</summary>
    public class EditorButtonCollection : Collection<EditorButton> {
        internal event EventHandler Changed;

        public void AddRange(EditorButton[] buttons) {
            foreach(EditorButton button in buttons)
                Add(button);
        }
        internal void RaiseChanged() {
            Changed?.Invoke(this, EventArgs.Empty);
        }
        protected override void InsertItem(int index, EditorButton item) {
            base.InsertItem(index, item);
            item.Collection = this;
            RaiseChanged();
        }
        protected override void SetItem(int index, EditorButton item) {
            this[index].Collection = null;
            base.SetItem(index, item);
            item.Collection = this;
            RaiseChanged();
        }
        protected override void RemoveItem(int index) {
            this[index].Collection = null;
            base.RemoveItem(index);
            RaiseChanged();
        }
        protected override void ClearItems() {
            foreach(EditorButton button in this)
                button.Collection = null;
            base.ClearItems();
            RaiseChanged();
        }
    }

    public class ButtonPressedEventArgs : EventArgs {
        public ButtonPressedEventArgs(EditorButton button) {
            Button = button;
        }
        public EditorButton Button { get; private set; }
    }

    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);
}
