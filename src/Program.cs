/*
 * Registers an embedded skin as the default look, carries user settings forward when needed, sets
 * DevExpress UI options and runs MainForm.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Windows.Forms;
using DevExpress.Skins;
using DevExpress.Skins.Info;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.Utils;
using SvgIconBuilder.Properties;

namespace SvgIconBuilder {
	static class Program {
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() {
			InitializeApplicationSkin();
			EnsureApplicationSettings();
            WindowsFormsSettings.AllowSkinEditorAttach = DefaultBoolean.True;
			WindowsFormsSettings.ScrollUIMode = ScrollUIMode.Fluent;
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new MainForm());
		}
		static void InitializeApplicationSkin() {
			SkinBlobXmlCreator skinCreator = new SkinBlobXmlCreator("SvgIconBuilder", "SvgIconBuilder.Skin.svgiconbuilder.SkinData.", typeof(MainForm).Assembly);
			SkinManager.Default.RegisterSkin(skinCreator);
			DevExpress.XtraEditors.WindowsFormsSettings.DefaultLookAndFeel.SetStyle(DevExpress.LookAndFeel.LookAndFeelStyle.Skin, false, false, "SvgIconBuilder");
		}
		static void EnsureApplicationSettings() {
			var settings = Properties.Settings.Default;
			// The check runs only while RequireUpgrade is set; it is cleared and saved below, so
			// later starts skip it.
			if(!settings.RequireUpgrade) return;
			bool allPropertiesAreDefault = true;
			foreach(SettingsProperty item in settings.Properties) {
				object currentValue = settings.PropertyValues[item.Name].PropertyValue;
				TypeConverter valueConverter = TypeDescriptor.GetConverter(item.PropertyType);
				// A default the converter can read is converted to the setting's type before
				// comparing: for an int setting with default "5", the converted 5 equals a current
				// 5, whereas the raw string would not.
				object defaultValue = item.DefaultValue != null && valueConverter.CanConvertFrom(item.DefaultValue.GetType()) ? valueConverter.ConvertFrom(item.DefaultValue) : item.DefaultValue;
				if(!Object.Equals(currentValue, defaultValue)) {
					allPropertiesAreDefault = false;
					break;
				}
			}
			// Only settings still all at their defaults are replaced with values saved by an
			// earlier version, so changed values are kept.
			if(allPropertiesAreDefault) settings.Upgrade();
			settings.RequireUpgrade = false;
			settings.Save();
		}
	}
}
