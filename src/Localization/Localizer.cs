/*
 * Supplies the application's UI strings through the DevExpress localization framework, keyed by
 * StringId. The static constructor installs a ResxLocalizer as the active localizer the first time
 * Localizer is used. GetString then reads through that localizer. PopulateStringTable holds the
 * built-in English table, and a Localizer carrying it is passed to each ResxLocalizer it creates.
 * Callers only need GetString; no setup call is required.
 */
using DevExpress.Utils.Localization;
using DevExpress.Utils.Localization.Internal;

namespace SvgIconBuilder.Localization {
    public class Localizer : XtraLocalizer<StringId> {

        static Localizer() {
            // Runs before the first use of any static member such as GetString, so Active already
            // has a provider when GetString reads it.
            SetActiveLocalizerProvider(new DefaultActiveLocalizerProvider<StringId>(CreateDefaultLocalizer()));
        }
        /// <summary>
        /// Both this and CreateResXLocalizer return a fresh ResxLocalizer, which itself constructs
        /// a new Localizer.
        /// </summary>
        static XtraLocalizer<StringId> CreateDefaultLocalizer() {
            return new ResxLocalizer();
        }

        public override XtraLocalizer<StringId> CreateResXLocalizer() {
            return new ResxLocalizer();
        }
        /// <summary>
        /// Resolves through whichever localizer the active provider holds, so swapping the provider
        /// changes what every call returns.
        /// </summary>
        public static string GetString(StringId id) {
            return Active.GetLocalizedString(id);
        }

        /// <summary>
        /// Stores each text verbatim, one AddString per StringId, so placeholders, pipes and
        /// escapes below stay exactly as written.
        /// </summary>
        protected override void PopulateStringTable() {
            AddString(StringId.TempIconName, "Icon.svg");
            AddString(StringId.Flip, "Flip");
            AddString(StringId.Rotate, "Rotate");
            AddString(StringId.Remove, "Remove");
            AddString(StringId.Reset, "Reset");
            AddString(StringId.ShiftToLeft, "Shift To Left");
            AddString(StringId.ShiftToRight, "Shift To Right");
            AddString(StringId.ShiftToUp, "Shift To Up");
            AddString(StringId.ShiftToDown, "Shift To Down");
            AddString(StringId.SaveAs, "Save As");
            AddString(StringId.Save, "Save");
            AddString(StringId.NewIcon, "New Icon");
            AddString(StringId.ToggleSnapToGridMode, "X2 Grid");
            AddString(StringId.ToggleSnapToGridModeToolTip, "2-pixel grid cells. Leave this option enabled to produce icons that are more adaptable to size scaling.");
            AddString(StringId.ToggleViewPortMode, "ViewPort");
            AddString(StringId.ToggleViewPortModeToolTip, "Not defined");
            AddString(StringId.BringForward, "Bring Forward");
            AddString(StringId.SendBackward, "Send Backward");
            AddString(StringId.ExportToPng, "Export To PNG");
            AddString(StringId.ShowMagnifier, "Magnifier");
            AddString(StringId.TwoPixelsMargins, "2-px margins");
            AddString(StringId.RemoveMargins, "Remove margins");
            AddString(StringId.KeepDefaultMargins, "Keep default margins");
            AddString(StringId.SaveAsDialogTitle, "Save icon dialog");
            // Follows the file dialog filter syntax of a description and a pattern joined by a
            // pipe, so the pipe must survive translation.
            AddString(StringId.SaveAsDialogFilter, "Scalable Vector Graphics Format (*.svg)|*.svg");
            AddString(StringId.SaveAsDialogDefaultExt, "svg");
            AddString(StringId.SaveInMultipleSizesDialogText, "Select folder path to save images");
            // The {0} slot stays literal in the table and is filled only by a later format call.
            AddString(StringId.ConfirmationDialogText, @"Do you want to save changes to {0}?");
            AddString(StringId.ConfirmationDialogSaveButtonText, "SAVE");
            AddString(StringId.ConfirmationDialogNoButtonText, "NO");
            AddString(StringId.ConfirmationDialogYesButtonText, "YES");
            AddString(StringId.ConfirmationDialogNextButtonText, "NEXT");
            AddString(StringId.ConfirmationDialogCancelButtonText, "CANCEL");
            AddString(StringId.ConfirmationDialogOkButtonText, "OK");
            AddString(StringId.ExportFolderDialogDescription, "Select folder path to export PNG images");
            AddString(StringId.FolderBreakdownConfirmationDialogText, "The folder you've selected contains other sub-folders.\nDo you want to add an image category for each sub-folder?\n\nClick \"No\" to add all icons into one category\nnamed after the selected folder.");
            AddString(StringId.CustomIconFolderBrowserDialogText, "Choose a folder with vector images");
            // Takes two format arguments; with 32 and 24 it reads "Source Size 32x24px".
            AddString(StringId.IconSizeSelectionDialogOriginalSizeFormat, "Source Size {0}x{1}px");
            AddString(StringId.PostExportDialogText, "Icons successfully saved.");
            AddString(StringId.PostExportDialogGoToFolderButtonText, "GO TO FOLDER");
            AddString(StringId.PostExportDialogOkButtonText, "OK");
            AddString(StringId.RemoveSelectedFolderPathConfirmationDialogText, "Remove selected folders?");
            AddString(StringId.All, "All");
            AddString(StringId.Business, "Business");
            AddString(StringId.Electronics, "Electronics");
            AddString(StringId.Misc, "Misc");
            AddString(StringId.Security, "Security");
            AddString(StringId.Shopping, "Shopping");
            AddString(StringId.Travel, "Travel");
            AddString(StringId.Weather, "Weather");
            // Same text as Misc, so the default custom category and the built-in Misc category
            // display alike.
            AddString(StringId.DefaultCustomIconsCategory, "Misc");
            AddString(StringId.CustomCategoriesHeader, "Custom");
        }
    }
}
