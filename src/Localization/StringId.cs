/*
 * Keys for localized strings, grouped by use: command captions and tooltips, save and confirmation
 * dialog texts, folder and export dialog texts, icon category names, and custom category labels.
 * Values are implicit and sequential from zero, so inserting or reordering a member renumbers
 * every later key.
 */
namespace SvgIconBuilder.Localization {
    public enum StringId {
        TempIconName,

        /// <summary>
        /// Editing command captions; the two toggle commands each have a separate ToolTip key after
        /// their caption.
        /// </summary>
        Flip,
        Rotate,
        Remove,
        ShiftToLeft,
        ShiftToRight,
        ShiftToUp,
        ShiftToDown,
        SaveAs,
        Save,
        NewIcon,
        BringForward,
        SendBackward,
        Reset,
        ExportToPng,
        TwoPixelsMargins,
        RemoveMargins,
        KeepDefaultMargins,
        ToggleSnapToGridMode,
        ToggleSnapToGridModeToolTip,
        ToggleViewPortMode,
        ToggleViewPortModeToolTip,
        ShowMagnifier,

        SaveAsDialogTitle,
        SaveAsDialogFilter,
        SaveAsDialogDefaultExt,

        SaveInMultipleSizesDialogText,

        /// <summary>
        /// Confirmation dialog body text followed by the captions of its possible buttons.
        /// </summary>
        ConfirmationDialogText,
        ConfirmationDialogSaveButtonText,
        ConfirmationDialogYesButtonText,
        ConfirmationDialogNoButtonText,
        ConfirmationDialogNextButtonText,
        ConfirmationDialogOkButtonText,
        ConfirmationDialogCancelButtonText,

        IconSizeSelectionDialogOriginalSizeFormat,

        CustomIconFolderBrowserDialogText,
        
        FolderBreakdownConfirmationDialogText,
        ExportFolderDialogDescription,
        PostExportDialogText,
        PostExportDialogGoToFolderButtonText,
        PostExportDialogOkButtonText,
        RemoveSelectedFolderPathConfirmationDialogText,

        /// <summary>
        /// Built-in icon category names, with All listed first.
        /// </summary>
        All,
        Business,
        Electronics,
        Misc,
        Security,
        Shopping,
        Travel,
        Weather,

        DefaultCustomIconsCategory,
        CustomCategoriesHeader
    }
}
