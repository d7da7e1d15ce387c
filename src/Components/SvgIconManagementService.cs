/*
 * Runs an SVG icon editor on a DevExpress diagram surface. Imported SvgImages are fitted to the
 * surface viewport and split into generated shapes, grouped in one container per icon area; later
 * the surface items are rebuilt into an SvgImage to save as SVG or export as PNG. Initialize must
 * run before almost any other member, because they read the surface it stores. The undo history
 * serves as the unsaved-changes flag: saving and resetting clear it, and changes are reported
 * through IconChanged. FileName, the scale factor recorded on a center import, and lazily created
 * dialogs keyed by private objects are the state shared by the import, save and export paths.
 */
namespace SvgIconBuilder.Components {
    using System;
    using System.IO;
    using System.Linq;
    using DevExpress.Diagram.Core;
    using DevExpress.XtraDiagram;
    using DevExpress.Diagram.Core.Shapes;
    using Drawing = System.Drawing;
    using DevExpress.Utils.Svg;
    using SvgIconBuilder.Localization;
    using SvgIconBuilder.Utils;
    using DevExpress.Utils.Design;
    using System.Drawing;
    using DevExpress.Diagram.Core.InteractiveLayout;
    using DevExpress.Diagram.Core.Native;
    using DevExpress.XtraDiagram.Utils;
    using System.Windows.Forms;
    using DevExpress.XtraDiagram.Diagnostic;
    using DevExpress.Diagram.Core.Commands;
    using DevExpress.XtraDiagram.Controls;
    using DevExpress.Diagram.Core.Localization;
    using DevExpress.Internal;
    using DevExpress.Data.Utils;
    using DevExpress.Data.Internal;

    /// <summary>
    /// Представляет сервис управления иконкой.
    /// </summary>
    public class SvgIconManagementService : IService<SvgIconSurface>, IDisposable {
        // Contains the previous scale value (previously, SVG icon was imported) ,
        // that allows to restore a user defined scale.
        float actualOriginalScale = 1;

        SvgIconSurface surface;
        SvgElementsGenerationParameters generationParametersCore;
        /// <summary>
        /// Each dialog is registered and looked up in DialogService under one of these objects, so
        /// only their reference identity matters; GetSavedIconName compares against them to tell
        /// the file dialog from the folder dialog.
        /// </summary>
        readonly object confirmationDialogId = new object();
        readonly object exportCompletionDialogId = new object();
        readonly object requestIconSizesDialogId = new object();
        readonly object saveIconDialogId = new object();
        readonly object browseExportFolderDialogId = new object();
        readonly object browseSaveFolderDialogId = new object();
        // represents a name for the new not yet saved icon
        public readonly string TempIconName;
        /// <summary>
        /// Guards InitializeDialogs so the dialogs are registered once, on the first read of the
        /// DialogService property.
        /// </summary>
        bool dialogsInitialized = false;

        /// <summary>
        /// FileName starts equal to TempIconName; SaveIcon and Reset compare the two to recognise
        /// an icon that has never been saved and must ask for a destination.
        /// </summary>
        public SvgIconManagementService() {
            FileName = Localizer.GetString(StringId.TempIconName);
            TempIconName = Localizer.GetString(StringId.TempIconName);
        }

        public void Dispose() {
            surface = null;
        }

        
        public void Initialize(SvgIconSurface owner) {
            // Each CommandsRequerySuggested notification from the surface is reported as a Layout
            // change, so IconChanged subscribers hear about diagram edits without subscribing to
            // the diagram themselves.
            surface = owner;
            (surface as IDiagramControl).CommandsRequerySuggested += (o, e) => RaiseIconChanged(IconChangeActionType.Layout);
        }

        public event IconChangedEventHandler IconChanged;

        public DialogService DialogService {
            get {
                // Reading this property is what creates the dialogs: the first read runs
                // InitializeDialogs, which reads this property again for each registration.
                if(!dialogsInitialized)
                    InitializeDialogs();
                return Services.GetService<DialogService>();
            }
        }

        /// <summary>
        /// Возвращает или задает полный путь к текущему файлу иконки.
        /// </summary>
        public string FileName {
            get;
            set;
        }

        /// <summary>
        /// Возвращает имя текущего файла. 
        /// </summary>
        public string IconName {
            // When FileName is a folder chosen for multi-size saving, the name is the folder name
            // plus .svg, e.g. a folder named star gives star.svg; for a file path it is the file
            // name with its extension.
            get { return Directory.Exists(FileName) ? Path.GetFileName(FileName) + ".svg" : Path.GetFileName(FileName); }
        }

        public SvgElementsGenerationParameters GenerationParameters {
            get {
                // Created on first use because the delegates it holds read the surface, which is
                // only set by Initialize.
                if(generationParametersCore == null)
                    generationParametersCore = CreateShapeGenerationParams();
                return generationParametersCore;
            }
        }

        public bool CanSaveIcon { get { return IconLayoutChanged; } }

        /// <summary>
        /// Anything undoable counts as a layout change; SaveIcon and Reset clear the undo history,
        /// which turns this and CanSaveIcon back to false.
        /// </summary>
        public bool IconLayoutChanged { get { return surface.UndoManager.CanUndo(); } }

        public PaddingF? DefaultIconContentPadding {
            get {
                // A padding of 2 on each side exists only in the default viewport mode; other
                // modes get null, which makes callers skip padding entirely.
                if(surface.OptionsBehavior.ViewPortMode != ViewPortMode.Default)
                    return null;
                else return new PaddingF(2f);
            }
        }

        private void InitializeDialogs() {
            if(dialogsInitialized)
                return;
            // Set before the registrations below, because each of them reads DialogService, which
            // would otherwise call this method again without end.
            dialogsInitialized = true;

            // All dialogs are owned by the form hosting the surface, so they open over it.
            var dialogOwner = surface.FindForm();

            DialogService
                .Init<ActionChoiceDialog>(exportCompletionDialogId)
                .With(
                    StringId.PostExportDialogText,
                    dialogOwner,
                    MessageBoxButtons.OKCancel,
                    new StringId?[] { StringId.PostExportDialogGoToFolderButtonText, StringId.PostExportDialogOkButtonText },
                    MessageBoxDefaultButton.Button1,
                    null,
                    MessageBoxDefaultButton.Button1);

            // The size dialog hosts an IconSizeSelectionDialogControl; its selection later decides
            // between saving one file and saving into a folder, and at which scale the single file
            // is written.
            DialogService
                .Init<ActionChoiceDialog>(requestIconSizesDialogId)
                .With(
                    messageBoxText: null, control: new IconSizeSelectionDialogControl(),
                    owner: dialogOwner,
                    buttons: MessageBoxButtons.OKCancel,
                    buttonsText: new StringId?[] { StringId.ConfirmationDialogNextButtonText },
                    defaultButton: MessageBoxDefaultButton.Button1);
            
            var saveDialog = DialogService.Init<SaveFileDialog>(saveIconDialogId);
            saveDialog.Filter = Localizer.GetString(StringId.SaveAsDialogFilter);
            saveDialog.DefaultExt = Localizer.GetString(StringId.SaveAsDialogDefaultExt);
            saveDialog.Title = Localizer.GetString(StringId.SaveAsDialogTitle);
            // The save dialog proposes the temporary name until UpdateDialogFileName replaces it
            // before each display.
            saveDialog.FileName = TempIconName;

            // Two folder browsers: one chooses the PNG export root, the other the folder that
            // receives all sizes of a saved icon.
            var browseForExportDialog = DialogService.Init<FolderBrowserDialog>(browseExportFolderDialogId);
            browseForExportDialog.Description = Localizer.GetString(StringId.ExportFolderDialogDescription);

            var browseForSaveDialog = DialogService.Init<FolderBrowserDialog>(browseSaveFolderDialogId);
            browseForSaveDialog.Description = Localizer.GetString(StringId.SaveInMultipleSizesDialogText);
        }

        /// <summary>
        /// Supplies SvgImageGenerator with three factories: a shape item for each generated
        /// description and bounds, a shape description built from an SvgImage, and the container
        /// that groups an icon's shapes.
        /// </summary>
        private SvgElementsGenerationParameters CreateShapeGenerationParams() {
            return new SvgElementsGenerationParameters(
                (ShapeDescription description, RectangleF bounds) => {
                    var shape = DiagramItemFactory.CreateShape(surface, ItemUsage.Regular) as SvgElementShape;
                    shape.Shape = description;
                    shape.Bounds = bounds;
                    // A zero minimum size lets the item take whatever bounds it is given, however
                    // small.
                    shape.MinSize = new Drawing.SizeF(0, 0);
                    return shape;
                },
                (SvgImage image) => {
                    var geometry = ShapeGeometry.FromSvgImage(image);
                    ShapeGetter shapeGetter = new ShapeGetter((w, h, c) => {
                        var size = geometry.GetBounds();
                        // The longer side of the geometry decides the factor, keeping proportions:
                        // bounds 20x10 requested at width 40 give a scale of 2 on both axes.
                        var scale = size.Width > size.Height ? w / size.Width : h / size.Height;
                        // A zero-size side divides to infinity, e.g. 0x0 bounds with a nonzero
                        // requested height, and then the geometry is returned unscaled.
                        if(double.IsInfinity(scale))
                            return geometry;
                        var scaleSize = new System.Windows.Size(scale, scale);
                        return geometry.Scale(scaleSize);
                    });

                      // The rectangle shape is reused with the SVG geometry's own size as default
                      // size and the getter above for drawing at any size.
                      return DevExpress.Diagram.Core.BasicShapes.Rectangle.Update(null, null, () => { return geometry.GetBounds().Size; }, shapeGetter);
                },
                () => surface.ItemsFactory.Create<SvgElementContainer>());
        }

        /// <summary>
        /// Добавляет указанное изображение в список фигур. 
        /// </summary>
        /// <param name="iconImage">Изображение, задающее вид иконки.</param>
        /// <param name="iconArea">Область, в которой будет расположена иконка .</param>
        public void AddIcon(SvgImage iconImage, IconArea iconArea, SvgElementsGenerationParameters genParams = null) {
            if(genParams == null)
                genParams = GenerationParameters;

            // Only the Center area counts as a large icon when padding and scale factors are
            // computed.
            bool isLarge = iconArea == IconArea.Center;

            //Compute actual content padiing
            var actualContentPadding = GetOriginalIconImageContentPadding(iconImage, isLarge, genParams.ViewportTargetSize);

            // Padding, size and scale factor are read from the image as imported, before
            // AdjustIconImageToViewport replaces iconImage through ref; the container keeps them
            // as its original values.
            var actualSize = iconImage.GetSize();

            var viewPortFactor = GetFactorToScaleIconByViewport(iconImage, isLarge, genParams.ViewportTargetSize);

            AdjustIconImageToViewport(
                ref iconImage, 
                isLarge, 
                preferredContentPadding: genParams.PreferredContentPadding,
                genParams.ViewportTargetSize,
                genParams.CanApplyContentPadding);

            if(iconArea == IconArea.Center) {
                // Only a center icon records its scale factor; CreateIcon(true) and the size
                // dialog later divide by it to recover the imported size.
                actualOriginalScale = viewPortFactor;

                // In default viewport mode the viewport takes the requested target size or the
                // surface default; in other modes it takes the adjusted image's own size.
                surface.ViewPort = new RectangleF(
                    Point.Empty,
                    surface.OptionsBehavior.ViewPortMode == ViewPortMode.Default
                    ? genParams.ViewportTargetSize ?? surface.DefaultViewPortSize
                    : iconImage.GetSize());
            }

            {
                var container = genParams.ContainerInstanceCreator();
                // Bounds are computed after any viewport change above, so corner areas are placed
                // against the new viewport.
                container.Bounds = CalcContainerBounds(iconImage, iconArea);
                container.Area = iconArea;
                container.OriginalContentPadding = actualContentPadding;
                container.OriginalSize = actualSize;
                // Embedded pack icons get no default content padding on their container.
                if(!SvgIconPackLoader.IsEmbeddedIcon(iconImage))
                    container.ContentPadding = DefaultIconContentPadding;

                var shapes = SvgImageGenerator.GenerateSvgElementShapesFrom(iconImage, genParams );
                foreach(var shape in shapes) {
                    RegisterSvgElementShape(shape.Shape);   //должен быть для всех, а не только для целиком
                    container.Items.Add(shape);
                }
                var alreadyExistContainer = GetIconContainerByArea(iconArea);
                // An area holds one container: an existing one is removed and the new one is
                // inserted at its index within the same Execute call, keeping item order; both
                // branches leave the new container selected.
                if(alreadyExistContainer != null) {
                    int indexAlreadyExistContainer = surface.Items.IndexOf(alreadyExistContainer);
                    SelectionActions.Execute(surface,(t) => {
                            AddRemoveDiagramItemActions.RemoveItem(t, alreadyExistContainer);
                            AddRemoveDiagramItemActions.AddItems(t, surface, new[] { new ItemAddInfo(container, surface.RootItem(), indexAlreadyExistContainer) });
                        },
                        DevExpress.Diagram.Core.Native.TransactionContext.Custom,
                        null,
                        true,
                        RestoreSelectionInfo.RestoreSpecificItems(new[] { container }));
                }
                else {
                    SelectionActions.Execute(surface,(t) => {
                            AddRemoveDiagramItemActions.AddItems(t, surface, new[] { new ItemAddInfo(container, surface.RootItem()) });
                        },
                        DevExpress.Diagram.Core.Native.TransactionContext.Custom,
                        null,
                        true,
                        RestoreSelectionInfo.RestoreSpecificItems(new[] { container }));
                }
            }
        }

        public void AdjustIconImageToViewport(
            ref SvgImage iconImage, 
            bool isLargeIcon, 
            PaddingF? preferredContentPadding = default(PaddingF?),
            SizeF? targetViewportSize = default(SizeF?),
            bool canApplyContentPadding = true) {
            // Padding is applied first and scaling second, so the added padding is scaled together
            // with the content; with canApplyContentPadding false only scaling happens.
            if (canApplyContentPadding)
                ApplyPaddingToIconImage(ref iconImage, isLargeIcon, preferredContentPadding, targetViewportSize);
            ScaleIconImageByViewport(ref iconImage, isLargeIcon, targetViewportSize);
        }

        public void ApplyPaddingToIconImage(
            ref SvgImage iconImage, 
            bool isLargeIcon, 
            PaddingF? prefferedContentPadding,
            SizeF? targetViewportSize) {
            // An explicit preferred padding always wins; otherwise only large, non-embedded icons
            // get the default padding, and in non-default viewport modes even that is null, so
            // nothing is applied.
            var prefferedPaddingResolved = prefferedContentPadding ?? (
                !SvgIconPackLoader.IsEmbeddedIcon(iconImage) && isLargeIcon ? DefaultIconContentPadding : null);

            if (prefferedPaddingResolved != null)
                ApplyPaddingToIconImageContent(prefferedPaddingResolved.Value, ref iconImage, isLargeIcon, targetViewportSize);

        }

        public void AdjustIconImageContentPadding(ref SvgImage iconImage, bool isLargeImage) {
            // Uses the current surface viewport as the reference size because no target size is
            // passed.
            if (DefaultIconContentPadding != null)
                ApplyPaddingToIconImageContent(
                    DefaultIconContentPadding.Value,
                    ref iconImage, isLargeImage,
                    null);
        }

        /// <summary>
        /// Applies specified padiing in viewport units to the content of specified icon image 
        /// </summary>
        /// <param name="paddingInViewportUnits">Padding in viewport unints</param>
        /// <param name="iconImage">Updating icon image</param>
        /// <param name="isLargeIcon">True for icons larger then 32x32</param>
        /// <param name="targetViewportSize">Viewport size used to sclae icon images.</param>
        public void ApplyPaddingToIconImageContent(
            PaddingF paddingInViewportUnits,
            ref SvgImage iconImage, 
            bool isLargeIcon, 
            SizeF? targetViewportSize = default(SizeF?)) {


            // Without a target size the padding is computed against the surface's current viewport
            // size.
            SvgImageAdjustmentHelper.SetImageContentPadding(
                paddingInViewportUnits,
                ref iconImage, 
                isLargeIcon, 
                surface.OptionsBehavior.ViewPortMode,
                targetViewportSize ?? surface.ViewPort.Size);

        }


        public void ScaleIconImageByViewport(
            ref SvgImage iconImage,
            bool isLargeIcon, 
            SizeF? targetViewportSize = default(SizeF?)) {


            // The same fallback applies: the current viewport size stands in when no target size
            // is given.
            SvgImageAdjustmentHelper.ScaleImageByViewport(
                targetViewportSize ?? surface.ViewPort.Size,
                ref iconImage,
                isLargeIcon,
                surface.OptionsBehavior.ViewPortMode);
        }

        /// <summary>
        /// Returns a factor that is used to adjust imageIcon proportionally
        /// to the current viewport (or specified one).
        /// It's garanteed that for automatic viewport mode image gets re-sized that matches the viewport.
        /// For custom viewport sizes, image is scaled propotionally to fit the viewport within its actual size.
        /// </summary>
        /// <param name="iconImage">Updated icon image</param>
        /// <param name="isLargeIcon">Represents a category that includes only icons larger that 32x32</param>
        /// <param name="targetViewportSize">
        /// If specified, viewport size to work with. Otherwise, uses surface.ViewPort.Size by default.
        /// </param>
        /// <returns>Scaling factor to be applied to original icon image</returns>
        public float GetFactorToScaleIconByViewport(
            SvgImage iconImage,
            bool isLargeIcon,
            SizeF? targetViewportSize = default(SizeF?)) {
            // Both the current viewport size and the optional target are passed on, leaving the
            // helper to choose which one governs.
            return SvgImageAdjustmentHelper.GetFactorToScaleByViewport(
                iconImage,
                isLargeIcon, 
                surface.OptionsBehavior.ViewPortMode, 
                surface.ViewPort.Size, 
                targetViewportSize);
        }

        PaddingF GetOriginalIconImageContentPadding(SvgImage iconImage, bool isLargeIcon, SizeF? targetViewportSize = null) {
            var originalPadding = SvgImageAdjustmentHelper.GetImageContentPadding(iconImage);

            var factor = GetFactorToScaleIconByViewport(iconImage, isLargeIcon, targetViewportSize);

            // The padding measured in the imported image is converted to viewport scale: a padding
            // of 1 with a factor of 2 becomes 2.
            return originalPadding * factor;
        }

        public void AddIcon(SvgImage icon, bool isLarge) {
            // Large icons go to Center; small ones take the first free corner.
            IconArea area = SelectContainerArea(isLarge);
            AddIcon(icon, area, null);
        }

        // Регистрирует фигуру в панели инструментов
        internal void RegisterSvgElementShape(ShapeDescription shape) {
            // The stencil id is the shape's hash code as text, so each call registers its own
            // stencil under the SVG Shapes caption for the toolbox.
            var stencil = new DiagramStencil(shape.GetHashCode().ToString(), "SVG Shapes");
            stencil.RegisterShape(shape);
            DiagramToolboxRegistrator.RegisterStencil(stencil);
        }

        /// <summary>
        /// Вычисляет границы контейнера на основании области иконки и размера побора, в котором будет вписана иконка.
        /// </summary>
        /// <param name="icon">Иконка, для которой производится вычисление.</param>
        /// <param name="area">Область иконки.</param>
        /// <returns>RectangleF</returns>
        public RectangleF CalcContainerBounds(SvgImage icon, IconArea area) {
            SizeF iconViewportSize = DevExpress.XtraDiagram.ConvertHelper.ToWinSize(new System.Windows.Size(icon.Width, icon.Height));
            var viewport = surface.ViewPort;
            // рассчитываем размер иконки, пропорциональный размеру побора
            iconViewportSize = SvgImageAdjustmentHelper.GetPrefferedImageSize(icon,
                area == IconArea.Center, surface.OptionsBehavior.ViewPortMode, viewport.Size);
            // Center and NotFixed keep the origin location because no case below moves them. For a
            // 0,0,32,32 viewport an 8x8 BottomRight icon lands at X 24, Y 24.
            var bounds = new RectangleF(Point.Empty, iconViewportSize);
            // рассчитываем расположение иконки в соответствии с областью
            switch(area) {
                case IconArea.BottomLeft:
                    bounds.X = viewport.X;
                    bounds.Y = viewport.Bottom - bounds.Height;
                    break;
                case IconArea.TopLeft:
                    bounds.Location = viewport.Location;
                    break;
                case IconArea.TopRight:
                    bounds.X = viewport.Right - bounds.Width;
                    bounds.Y = viewport.Top;
                    break;
                case IconArea.BottomRight:
                    bounds.X = viewport.Right - bounds.Width;
                    bounds.Y = viewport.Bottom - bounds.Height;
                    break;
            }
            return bounds;
        }

        IconArea SelectContainerArea(bool isLarge) {
            if(isLarge) return IconArea.Center;

            // Corners are tried in enum declaration order, skipping NotFixed and Center.
            var areas = (IconArea[])Enum.GetValues(typeof(IconArea));
            var filteredAreas = areas.Except(new[] { IconArea.NotFixed, IconArea.Center }).ToList();
            foreach(var area in filteredAreas)
                if(GetIconContainerByArea(area) == null)
                    return area;

            // With every corner occupied BottomRight is returned, and AddIcon then replaces the
            // container already there.
            return IconArea.BottomRight;
        }

        /// <summary>
        /// Возвращает контейнер, содержащий иконку из указанной области.
        /// </summary>
        /// <param name="iconPosition">Область, из которой требуется получить иконку.</param>
        /// <returns>SvgElementContainer</returns>
        public SvgElementContainer GetIconContainerByArea(IconArea iconPosition) {
            // Only top-level surface items are searched, and the first container with the area
            // wins.
            foreach(var item in surface.Items.OfType<SvgElementContainer>()) {
                if(item.Area == iconPosition) return item;
            }
            return null;
        }

        /// <summary>
        /// Формирует изображение иконки по текущему состоянию редактора.
        /// </summary>
        /// <param name="scaleToOriginalSize">Признак, указывающий, требуется ли масштабировать иконку, чтобы вернуть к исходному размеру.</param>
        /// <returns>SvgImage</returns>
        public SvgImage CreateIcon(bool scaleToOriginalSize = false) {
            // The image covers the current surface items clipped to or framed by the current
            // viewport.
            var image = SvgImageGenerator.BuildSvgImageFrom(surface.Items, surface.ViewPort);

            using (Stream stream = new MemoryStream()) {
                SvgSerializer.SaveSvgImageToXML(stream, image);
                // The stream is rewound so the new SvgImage reads the XML just written from its
                // start; the returned image is the one reloaded from that XML.
                stream.Seek(0, SeekOrigin.Begin);
                image = new SvgImage(stream);
            }
            
            // With scaleToOriginalSize the image is shrunk by the factor recorded on import: a
            // factor of 2 passes 0.5 on each axis, taking a 32x32 viewport back to 16x16.
            if (!scaleToOriginalSize)
                return image;
            else return SvgImageEditingHelper.Scale(image, new SizeF(1/actualOriginalScale, 1/actualOriginalScale));
        }

        /// <summary>
        /// Выполняет экспорт иконки в формат изображений PNG.
        /// </summary>
        public void ExportToPng() {

            // Four square PNG sizes are produced for every export.
            var iconSizes = new[] {
                new Size(16, 16), new Size(32, 32), new Size(64, 64), new Size(128, 128) };

            // Closing the folder browser with anything but OK cancels the export before anything
            // is written.
            if(DialogService.Show(browseExportFolderDialogId) != DialogResult.OK)
                return;

            var iconName = Path.GetFileNameWithoutExtension(FileName);

            // Files go into a subfolder named after the icon file without extension, created when
            // missing.
            var iconFolderPath = Path.Combine(GetExportFolderPath(), iconName);
            if(!Directory.Exists(iconFolderPath))
                Directory.CreateDirectory(iconFolderPath);

            foreach(var size in iconSizes) {
                var bitmap = CreateIconBitmap(size);
                // For an icon named star the 16 pixel file is star_16x16.png; each bitmap is
                // disposed right after saving.
                var bitmapName = $"{iconName}_{size.Width}x{size.Height}.png";
                bitmap.Save(Path.Combine(iconFolderPath, bitmapName), Drawing.Imaging.ImageFormat.Png);
                bitmap.Dispose();
            }

            //Show completion dialog
            if(DialogService.Show(exportCompletionDialogId) == DialogResult.OK) {
                //Show Export folder
                ProcessStartTrace.Trusted(() => SafeProcess.Start(iconFolderPath), iconFolderPath);
            }
        }

        /// <summary>
        /// Reads the folder chosen in the export browser that ExportToPng has just shown.
        /// </summary>
        string GetExportFolderPath() {
            var dialog = DialogService.Query<FolderBrowserDialog>(browseExportFolderDialogId);
            return dialog.SelectedPath;
        }

        /// <summary>
        /// Rebuilds the SVG from the surface on every call, so each export size renders the current
        /// layout.
        /// </summary>
        public Image CreateIconBitmap(Size size) {
            var image = CreateIcon();
            return new SvgBitmap(image).Render(size, IconPalettes.Default, DevExpress.Utils.DefaultBoolean.Default, DevExpress.Utils.DefaultBoolean.Default);
        }

        public bool Reset(bool showConfirmDialog = false) {
            // None stays the result when there are no changes or no prompt is wanted, and then the
            // reset goes ahead silently.
            DialogResult result = DialogResult.None;
            if(IconLayoutChanged && showConfirmDialog) {
                // The confirmation text takes IconName each time the dialog is shown, so it names
                // the icon's current name.
                var confirmationDialog = DialogService.Init<ActionChoiceDialog>(confirmationDialogId);
                confirmationDialog.Reset();
                confirmationDialog.With(
                    string.Format(Localizer.GetString(StringId.ConfirmationDialogText), IconName),
                    surface.FindForm(),
                    MessageBoxButtons.YesNoCancel,
                    new[] { Localizer.GetString(StringId.ConfirmationDialogSaveButtonText) },
                    MessageBoxDefaultButton.Button1);
                result = DialogService.Show(confirmationDialogId);
                if(result == DialogResult.Yes) {
                    // An unsaved icon needs a destination first; the save dialog result replaces
                    // the Yes, so cancelling it yields Cancel and aborts the reset.
                    if(FileName == TempIconName)
                        result = ShowSaveFileDialog();
                    // A named icon keeps Yes here and is written straight to FileName.
                    if(result == DialogResult.OK || result == DialogResult.Yes)
                        SaveIconCore();
                }
            }
            // Only Cancel stops the reset; answering No discards the changes.
            if(result == DialogResult.Cancel) return false;
            // Clearing the undo history after deleting the items makes IconLayoutChanged false for
            // the empty surface, and FileName returns to the temporary name before listeners hear
            // Clear.
            surface.DeleteItems(surface.Items);
            surface.UndoManager.Clear();
            ClearSaveFileDialog();
            RaiseIconChanged(IconChangeActionType.Clear);
            return true;
        }

        void SaveIconCore() {
            // A folder destination receives two files: the icon at viewport size named after the
            // folder, e.g. star.svg, and the icon scaled back to its imported size with its size
            // in the name, e.g. star_16x16.svg.
            if(Directory.Exists(FileName)) {
                var originalIconImage = CreateIcon();
                var iconImage = CreateIcon(true);
                originalIconImage.Save(Path.Combine(FileName, IconName));
                // Adding 0.5 before the int cast rounds positive sizes to the nearest whole
                // number: 15.6 becomes 16.
                var iconImageSize = new Size((int)(iconImage.Width + 0.5), (int)(iconImage.Height + 0.5));
                iconImage.Save(Path.Combine(FileName, String.Format("{0}_{1}x{2}.svg", Path.GetFileName(FileName), iconImageSize.Width, iconImageSize.Height)));
            } else {
                // A single file is the icon at the size chosen in the size dialog.
                var iconImage = CreateIcon(DialogService.Query<ActionChoiceDialog>(requestIconSizesDialogId).GetClientControl<IconSizeSelectionDialogControl>().SelectedIconSizes == IconSizes.Original);
                iconImage.Save(FileName);
            }
        }

        public void SaveIcon(bool forceDialogShow = false) {
            // Short-circuit order matters: the dialog is shown only for an unsaved icon or Save
            // As, and any result other than OK abandons the save.
            if((FileName == TempIconName || forceDialogShow) && ShowSaveFileDialog() != DialogResult.OK) return;
            SaveIconCore();
            // The saved layout becomes the new baseline, so CanSaveIcon is false until the next
            // edit.
            surface.UndoManager.Clear();
            RaiseIconChanged(IconChangeActionType.Save);
        }

        public void SaveIconAs() {
            SaveIcon(true);
        }

        protected void RaiseIconChanged(IconChangeActionType actionType) {
            // Listeners receive the icon name as it is at the moment of raising.
            if(IconChanged != null)
                IconChanged(this, new IconChangedEventArgs(IconName, actionType));
        }

        DialogResult ShowSaveFileDialog() {
            // The scale stays 1 until a center import records another factor; then the user is
            // first asked at which size to save.
            var originialImageScaleFactorRestored = (actualOriginalScale == 1);
            var result = DialogResult.Cancel;
            if (!originialImageScaleFactorRestored) {
                UpdateOriginalScaleSizeValueInDialog();

                result = DialogService.Show(requestIconSizesDialogId);
            }

            // Cancelling the size dialog returns its result without showing a save dialog.
            if(!originialImageScaleFactorRestored && 
                result != DialogResult.OK)
                return result;
            // Choosing all sizes switches to the folder browser; any other choice, and the case
            // without a size question, uses the save file dialog.
            var dialogId = !originialImageScaleFactorRestored 
                    ? GetSaveIconDialogId()
                    : saveIconDialogId;

            // The file dialog is refreshed with the current icon name even when the folder browser
            // is the one shown.
            UpdateDialogFileName(IconName);
            result = DialogService.Show(dialogId);

            if(result == DialogResult.OK) {
                // FileName becomes the chosen file or folder; a folder path is what makes
                // SaveIconCore write the multi-size pair.
                FileName = GetSavedIconName(dialogId);
            }
            return result;
        }

        object GetSaveIconDialogId() {
            var dialog = DialogService.Query<ActionChoiceDialog>(requestIconSizesDialogId);
            var clientControl = dialog.GetClientControl<IconSizeSelectionDialogControl>();
            // Any selection other than All saves a single file.
            if(clientControl.SelectedIconSizes != IconSizes.All)
                return saveIconDialogId;
            return browseSaveFolderDialogId;
        }

        void UpdateOriginalScaleSizeValueInDialog() {
            var iconViewport = surface.ViewPort.Size;
            // The size shown as original is the viewport divided by the recorded factor: 32x32
            // with a factor of 2 gives 16x16; ToSize truncates, so 7.5 becomes 7.
            var originalSize = new SizeF(
                iconViewport.Width / actualOriginalScale,
                iconViewport.Height / actualOriginalScale).ToSize();
            var dialog = DialogService.Query<ActionChoiceDialog>(requestIconSizesDialogId);
            var clientControl = dialog.GetClientControl<IconSizeSelectionDialogControl>();
            clientControl.OriginalSize = originalSize;
        }

        void ClearSaveFileDialog() {
            // Returning to the temporary name makes the next save ask for a destination again.
            FileName = TempIconName;
        }

        void UpdateDialogFileName(string fileName) {
            var saveDialog = DialogService.Query<SaveFileDialog>(saveIconDialogId);
            saveDialog.FileName = fileName;
        }

        string GetSavedIconName(object dialogId) {
            // Dialog ids are compared by reference, so only the exact saveIconDialogId object
            // selects the file dialog.
            if(dialogId == saveIconDialogId) {
                var dialog = DialogService.Query<SaveFileDialog>(dialogId);
                return dialog.FileName;
            }
            else {
                var dialog = DialogService.Query<FolderBrowserDialog>(dialogId);
                return dialog.SelectedPath;
            }
        }
    }

    /// <summary>
    /// Carries the icon name and the kind of change for IconChanged; both values are fixed when the
    /// arguments are created.
    /// </summary>
    public class IconChangedEventArgs : EventArgs {
        public IconChangedEventArgs(string iconName, IconChangeActionType action) {
            this.IconName = iconName;
            this.Action = action;
        }
        public string IconName { get; private set; }
        public IconChangeActionType Action { get; private set; }
    }
}
