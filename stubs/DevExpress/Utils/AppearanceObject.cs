// Stand-in for DevExpress.Utils appearances, written from this program's calls only; not the vendor's code.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils.Drawing;

namespace DevExpress.Utils {
    /// <summary>
    /// Font, colour and text layout settings of a visual element. A value counts only while its
    /// Options flag is set; otherwise the default (the control font, the control text colour) is
    /// used.
    /// </summary>
    public class AppearanceObject {
        Font font;
        Color foreColor;

        public AppearanceObject() {
            Options = new AppearanceOptions();
            TextOptions = new TextOptions();
        }

        public Font Font {
            get { return font ?? Control.DefaultFont; }
            set {
                font = value;
                Options.UseFont = value != null;
            }
        }
        public Color ForeColor {
            get { return foreColor; }
            set {
                foreColor = value;
                Options.UseForeColor = !value.IsEmpty;
            }
        }
        // Background colour; read by GraphicsCache.FillRectangle.
        internal Color BackColor { get; set; }
        public FontStyle FontStyleDelta { get; set; }
        public AppearanceOptions Options { get; private set; }
        public TextOptions TextOptions { get; private set; }

        /// <summary>
        /// The font in effect: the set font (or the default one) with FontStyleDelta added.
        /// </summary>
        public Font GetFont() {
            Font baseFont = Options.UseFont ? Font : Control.DefaultFont;
            if(FontStyleDelta == FontStyle.Regular || (baseFont.Style & FontStyleDelta) == FontStyleDelta)
                return baseFont;
            return new Font(baseFont, baseFont.Style | FontStyleDelta);
        }
        internal Color GetForeColor() {
            return Options.UseForeColor && !ForeColor.IsEmpty ? ForeColor : SystemColors.ControlText;
        }
        /// <summary>
        /// A brush of the text colour; a given cache owns it and disposes it with itself.
        /// </summary>
        public Brush GetForeBrush(GraphicsCache cache) {
            Color color = GetForeColor();
            return cache != null ? cache.GetSolidBrush(color) : new SolidBrush(color);
        }
        public StringFormat GetStringFormat() {
            StringFormat format = new StringFormat(StringFormat.GenericDefault);
            TextOptions options = TextOptions;
            format.Alignment = ToStringAlignment(options.HAlignment);
            format.LineAlignment = options.VAlignment == VertAlignment.Center ? StringAlignment.Center : StringAlignment.Near;
            if(options.WordWrap != WordWrap.Wrap)
                format.FormatFlags |= StringFormatFlags.NoWrap;
            return format;
        }
        static StringAlignment ToStringAlignment(HorzAlignment alignment) {
            return alignment == HorzAlignment.Center ? StringAlignment.Center : StringAlignment.Near;
        }
        internal void AssignFrom(AppearanceObject source) {
            font = source.font;
            foreColor = source.foreColor;
            BackColor = source.BackColor;
            FontStyleDelta = source.FontStyleDelta;
            Options.UseFont = source.Options.UseFont;
            Options.UseForeColor = source.Options.UseForeColor;
            Options.UseTextOptions = source.Options.UseTextOptions;
            TextOptions.HAlignment = source.TextOptions.HAlignment;
            TextOptions.VAlignment = source.TextOptions.VAlignment;
            TextOptions.WordWrap = source.TextOptions.WordWrap;
        }
    }

    public class AppearanceOptions {
        public bool UseFont { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseTextOptions { get; set; }
    }

    public class TextOptions {
        public HorzAlignment HAlignment { get; set; }
        public VertAlignment VAlignment { get; set; }
        public WordWrap WordWrap { get; set; }
    }

    /// <summary>An appearance that designers write out; it behaves as a plain appearance.</summary>
    public class SerializableAppearanceObject : AppearanceObject {
    }

    /// <summary>An appearance built once (for example by AppearanceHelper.Combine) for painting.</summary>
    public class FrozenAppearance : AppearanceObject {
    }

    public static class AppearanceHelper {
        /// <summary>
        /// Fills destination from the appearances in order of priority: each value comes from the
        /// first appearance whose Options flag for it is set, else from the last appearance.
        /// </summary>
        public static void Combine(AppearanceObject destination, params AppearanceObject[] appearances) {
            if(destination == null || appearances == null || appearances.Length == 0)
                return;
            AppearanceObject fallback = appearances[appearances.Length - 1];
            destination.AssignFrom(fallback);
            for(int i = appearances.Length - 1; i >= 0; i--) {
                AppearanceObject source = appearances[i];
                if(source == null) continue;
                if(source.Options.UseFont)
                    destination.Font = source.Font;
                if(source.Options.UseForeColor)
                    destination.ForeColor = source.ForeColor;
                if(source.Options.UseTextOptions) {
                    destination.Options.UseTextOptions = true;
                    destination.TextOptions.HAlignment = source.TextOptions.HAlignment;
                    destination.TextOptions.VAlignment = source.TextOptions.VAlignment;
                    destination.TextOptions.WordWrap = source.TextOptions.WordWrap;
                }
            }
        }
    }
}
