namespace SvgIconBuilder.Properties {
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.10.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool RequireUpgrade {
            get {
                return ((bool)(this["RequireUpgrade"]));
            }
            set {
                this["RequireUpgrade"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("3")]
        public float MagnifierZoomFactor {
            get {
                return ((float)(this["MagnifierZoomFactor"]));
            }
            set {
                this["MagnifierZoomFactor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::SvgIconBuilder.Frames.CustomIconsFolderList CustomIconsFolderList {
            get {
                return ((global::SvgIconBuilder.Frames.CustomIconsFolderList)(this["CustomIconsFolderList"]));
            }
            set {
                this["CustomIconsFolderList"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::SvgIconBuilder.Frames.SelectedCategoriesAliases SelectedCategoriesAliases {
            get {
                return ((global::SvgIconBuilder.Frames.SelectedCategoriesAliases)(this["SelectedCategoriesAliases"]));
            }
            set {
                this["SelectedCategoriesAliases"] = value;
            }
        }
    }
}
