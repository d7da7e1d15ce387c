// Stand-in for DevExpress.XtraEditors, written from this program's calls only; not the vendor's code.
using System;
using System.ComponentModel;
using DevExpress.LookAndFeel;
using DevExpress.Utils;

namespace DevExpress.XtraEditors {
    public enum ScrollUIMode {
        Fluent = 2
    }

    public enum FormBorderEffect {
        Shadow = 1
    }

    public enum ImageLocation {
        TopCenter = 2,
        MiddleCenter = 5
    }

    public enum ImageAlignToText {
        LeftCenter = 2
    }

    public enum SplitFixedPanel {
        Panel2 = 2
    }

    /// <summary>Application-wide settings of the controls.</summary>
    public static class WindowsFormsSettings {
        static readonly UserLookAndFeel defaultLookAndFeel = new UserLookAndFeel();

        static WindowsFormsSettings() {
            AllowSkinEditorAttach = DefaultBoolean.Default;
        }
        public static DefaultBoolean AllowSkinEditorAttach { get; set; }
        public static ScrollUIMode ScrollUIMode { get; set; }
        public static UserLookAndFeel DefaultLookAndFeel { get { return defaultLookAndFeel; } }
    }

    /// <summary>The property grid category of a member.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public class DXCategoryAttribute : CategoryAttribute {
        public DXCategoryAttribute(string category) : base(category) {
        }
    }
}
