// Stand-in for DevExpress.LookAndFeel, written from this program's calls only; not the vendor's code.
using DevExpress.Skins;

namespace DevExpress.LookAndFeel {
    public enum LookAndFeelStyle {
        Skin = 3
    }

    /// <summary>The paint style and skin that controls use.</summary>
    public class UserLookAndFeel : ISkinProvider {
        internal LookAndFeelStyle Style { get; private set; }
        internal string SkinName { get; private set; }
        internal bool UseDefaultLookAndFeel { get; private set; }

        public void SetStyle(LookAndFeelStyle style, bool useWindowsXPTheme, bool useDefaultLookAndFeel, string skinName) {
            Style = style;
            UseDefaultLookAndFeel = useDefaultLookAndFeel;
            SkinName = skinName;
        }
    }
}
