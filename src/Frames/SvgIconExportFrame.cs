/*
 * A WinForms frame that shows a gallery of SVG icons, lets the user pick one content padding for
 * every icon (0, 2 or the icon's own source padding), recolors the checked icon, and previews it
 * on an SvgIconSurface. On load, the default padding is chosen from the icon kind and applied to
 * every gallery item. A padding button changes IconsPadding, which rewrites every item's SvgImage
 * and shows the checked item on the surface again. Each item's source padding is measured once and
 * cached, so the source option can still restore it after images have been rewritten.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Diagram.Core;
using DevExpress.Utils.Svg;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Ribbon.Gallery;
using DevExpress.XtraEditors;
using SvgIconBuilder.Components;
using SvgIconBuilder.Frames;
using SvgIconBuilder.Properties;
using SvgIconBuilder.Utils;
using DevExpress.XtraEditors.ViewInfo;
using System.Drawing.Printing;
using DevExpress.Utils;
using DevExpress.Utils.Animation;
using DevExpress.Utils.Drawing;

namespace SvgIconBuilder.Frames
{
	public class SvgIconExportFrame : UserControl, IIconGalleryGroupProvider
	{
		/// <summary>
		/// Parameters used each time an icon is placed on the surface; UpdateItemsGenParams keeps
		/// them in step with IconsPadding and IconKind.
		/// </summary>
		SvgElementsGenerationParameters itemsGenParams;
		/// <summary>
		/// Null means "keep each icon's source padding" rather than a uniform value.
		/// </summary>
		int? iconsPaddingCore;
		CustomIconsFolder[] selectedFoldersCore;
		SvgIconGalleryGroupInitializer iconGroupInitializer;
		/// <summary>
		/// Source padding per item, recorded the first time the item is visited, before its image
		/// is ever rewritten; measuring later would return the already-adjusted padding.
		/// </summary>
		readonly Dictionary<SvgIconGalleryItem, PaddingF> srcIconContentPaddings =
			new Dictionary<SvgIconGalleryItem, PaddingF>();
		IContainer components;
		protected SvgColorGalleryControl colorsGallery;
		GalleryControlClient colorsGalleryClient;
		internal SvgIconGalleryControl iconGallery;
		GalleryControlClient iconGalleryClient;
		PanelControl panelControl2;
		PanelControl panelControl4;
		PanelControl panelControl3;
		PanelControl panelControl5;
		internal SvgIconSurface svgIconSurface;
		PanelControl panelControl1;
		LabelControl labelControl1;
		PanelControl panelControl8;
		CheckButton twoPaddingCheckEdit;
		CheckButton srcPaddingCheckEdit;
		CheckButton zeroPaddingCheckEdit;
		PanelControl panelControl6;

		public SvgIconExportFrame()
		{
			InitializeComponent();
			// Registers this frame with the shared Services registry under two service types, so
			// other code can reach it as the icon loader and gallery group provider.
			Services.RegisterService<CustomIconsLoadingService, SvgIconExportFrame>(this);
			Services.RegisterService<SvgIconGalleryGroupService, SvgIconExportFrame>(this);
			itemsGenParams = CreateShapeGenerationParameters();
			// Switches off shift, remove and context-menu commands and unregisters undo/redo, so
			// none of these can act on the preview.
			DisableCommands();
		}
		void DisableCommands()
		{
			var commandNames = new[]
			{
	"ShiftLeftCommand",
	"ShiftTopCommand",
	"ShiftRightCommand",
	"ShiftBottomCommand",
	"RemoveCommand",
	"ShowContextMenuCommand"
};
			foreach (var name in commandNames)
				svgIconSurface.Commands[name].Enabled = false;
			svgIconSurface.UnregisterDiagramCommands(DiagramCommandsBase.UndoRedoCommands);
		}

		public SvgIconGalleryItemGroup IconGroup =>
			iconGallery.Gallery.Groups.FirstOrDefault() as SvgIconGalleryItemGroup;

		public SvgIconKind IconKind
		{
			get => IconGroup.IconsKind;
			set
			{
				// Only the generation parameters (viewport 32x32 or 16x16) are refreshed here;
				// gallery images are rescaled on the next padding update.
				IconGroup.IconsKind = value;
				OnIconKindChanged();
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int? IconsPadding
		{
			get { return iconsPaddingCore; }
			set
			{
				// Re-checking the button that is already active changes nothing, so no rebuild and
				// no waiting indicator.
				if (iconsPaddingCore == value) return;
				iconsPaddingCore = value;
				OnIconsPaddingChanged();
			}
		}

		public int? DefaultActionIconsPadding => null;
		public int? DefaultIconsPadding => 2;

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CustomIconsFolder[] SelectedFolders
		{
			// Null becomes an empty array, so callers never see null.
			get { return selectedFoldersCore ?? new CustomIconsFolder[0]; }
			set { selectedFoldersCore = value; }
		}

		public IList<SvgIconGalleryItem> SelectedItems =>
			IconGroup.GetCheckedItems().OfType<SvgIconGalleryItem>().ToList();

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// Caption sizing comes first; the padding pass then rewrites every item's image.
			InitializeIconGalleryGroup(iconGallery.Gallery.IconGroup);
			InitializeIconsContentPadding();
		}

		void InitializeIconsContentPadding()
		{
			// The field is set directly, bypassing the setter, so no waiting indicator is shown
			// and the rebuild runs once below. Icon kind gives 2, any other kind gives null
			// (source padding).
			iconsPaddingCore = IconKind == SvgIconKind.Icon ? DefaultIconsPadding : DefaultActionIconsPadding;
			var checkButtons = new[] { zeroPaddingCheckEdit, twoPaddingCheckEdit, srcPaddingCheckEdit };
			foreach (var checkButton in checkButtons)
			{
				var padding = GetPaddingValue(checkButton.Tag);
				// Checking a button fires OnSelectedPaddingCheckedChanged, but the value already
				// equals IconsPadding, so the setter returns early. With null, srcPaddingCheckEdit
				// matches because it has no Tag.
				if (padding == IconsPadding)
					checkButton.Checked = true;
			}
			UpdateIconsContentPadding();
		}

		void UpdateItemsGenParams()
		{
			itemsGenParams.CanApplyContentPadding = IconsPadding.HasValue;
			// For example, IconsPadding 2 gives a uniform PaddingF(2); null disables content
			// padding.
			itemsGenParams.PreferredContentPadding = IconsPadding.HasValue ? (PaddingF?)new PaddingF(IconsPadding.Value) : null;
			itemsGenParams.ViewportTargetSize = IconKind == SvgIconKind.Icon ? new SizeF(32, 32) : new SizeF(16, 16);
		}
		void OnIconKindChanged()
		{
			UpdateItemsGenParams();
		}
		void InitializeIconGalleryGroup(SvgIconGalleryItemGroup iconGroup)
		{
			// The caption height is 16 scaled by DPI, e.g. 1.5 gives Math.Round(24) = 24 px.
			iconGroup.CaptionControlSize = new Size(100, (int)Math.Round(DevExpress.Skins.DpiProvider.Default.DpiScaleFactor * 16));
		}

		/// <summary>
		/// Copies the surface's default creators, but wraps the container creator so every
		/// container is created with CanMove false.
		/// </summary>
		SvgElementsGenerationParameters CreateShapeGenerationParameters()
		{
			SvgElementsGenerationParameters defaultGenParams = svgIconSurface.IconService.GenerationParameters;
			return new SvgElementsGenerationParameters(defaultGenParams.ShapeInstanceCreator,
				defaultGenParams.ShapeDescriptionCreator,
				() =>
				{
					SvgElementContainer container = defaultGenParams.ContainerInstanceCreator();
					container.CanMove = false;
					return container;
				});
		}
		public SvgIconGalleryItemGroup GetGroup(SvgIconKind iconKind)
		{
			// The iconKind argument is ignored; the frame has a single group.
			return iconGallery.Gallery.Groups.FirstOrDefault() as SvgIconGalleryItemGroup;
		}
		public SvgIconGalleryGroupInitializer GetInitializer()
		{
			// Created once, from SelectedFolders at that moment; later changes to SelectedFolders
			// do not reach it.
			if (iconGroupInitializer == null)
				iconGroupInitializer = new SvgIconGalleryGroupExportInitializer(SelectedFolders);
			return iconGroupInitializer;
		}
		void OnColorsGalleryItemCheckedChanged(object sender, GalleryItemEventArgs e)
		{
			svgIconSurface.ExecuteCommand("SetFillColorCommand", e);
			// The gallery thumbnail is rebuilt from the surface only when exactly one icon is
			// checked.
			if (SelectedItems.Count != 1) return;
			SvgIconGalleryItem selectedItem = SelectedItems.First();
			selectedItem.ImageOptions.SvgImage = Services.GetService<SvgIconManagementService>().CreateIcon();
		}
		void OnIconGalleryItemCheckedChanged(object sender, GalleryItemEventArgs e)
		{
			if (SelectedItems.Count == 1)
			{
				ShowIconIntoSurface(SelectedItems.First());
				return;
			}
			ResetSurfaceIcon();
		}
		void ShowIconIntoSurface(SvgIconGalleryItem iconItem)
		{
			// The surface is cleared first, so it shows only one icon.
			ResetSurfaceIcon();
			Services.GetService<SvgIconManagementService>().AddIcon(iconItem.ImageOptions.SvgImage, IconArea.Center, itemsGenParams);
		}
		void ResetSurfaceIcon()
		{
			Services.GetService<SvgIconManagementService>().Reset();
		}
		void OnSelectedPaddingCheckedChanged(object sender, EventArgs e)
		{
			CheckButton btn = sender as CheckButton;
			if (!btn.Checked) return;
			IconsPadding = GetPaddingValue(btn.Tag);
		}
		int? GetPaddingValue(object value)
		{
			// Tags hold boxed ints: 0 gives 0, 2 gives 2, and a missing Tag gives null.
			return value == null ? null : (int?)value;
		}

		void OnIconsPaddingChanged()
		{
			// The rebuild touches every gallery item, so a waiting indicator wraps it.
			Services.GetService<TransitionService>().ShowWaitingIndicator(this);
			UpdateIconsContentPadding();
			Services.GetService<TransitionService>().HideWaitingIndicator();
		}
		void UpdateIconsContentPadding()
		{
			UpdateItemsGenParams();
			ResetSurfaceIcon();
			// BeginUpdate/EndUpdate batch the per-item image changes into one gallery refresh.
			iconGallery.Gallery.BeginUpdate();
			foreach (SvgIconGalleryItem item in iconGallery.Gallery.IconGroup.Items)
			{
				SvgImage image = item.ImageOptions.SvgImage;
				if (!srcIconContentPaddings.ContainsKey(item))
				{
					PaddingF contentPadding = GetContentPadding(image);
					srcIconContentPaddings.Add(item, contentPadding);
				}
				// Null IconsPadding restores the cached source padding; otherwise every side gets
				// the same value.
				PaddingF padding = !IconsPadding.HasValue ? srcIconContentPaddings[item] : new PaddingF(IconsPadding.Value);
				SetContentPadding(ref image, padding);
				item.ImageOptions.SvgImage = image;
			}
			iconGallery.Gallery.EndUpdate();
			var selectedItem = SelectedItems.FirstOrDefault();
			if (selectedItem != null)
				ShowIconIntoSurface(selectedItem);
		}
		PaddingF GetContentPadding(SvgImage image)
		{
			PaddingF padding = SvgImageAdjustmentHelper.GetImageContentPadding(image);
			SizeF viewportTargetSize = IconKind == SvgIconKind.Icon ? new SizeF(32, 32) : new SizeF(16, 16);
			var factorToScaleByViewport = SvgImageAdjustmentHelper.GetFactorToScaleByViewport(image,
				true,
				ViewPortMode.Default,
				viewportTargetSize: viewportTargetSize);
			// The measured padding is scaled into target-viewport units (32 or 16), the same units
			// SetContentPadding uses.
			return padding * factorToScaleByViewport;
		}
		void SetContentPadding(ref SvgImage image, PaddingF padding)
		{
			SizeF viewportTargetSize = IconKind == SvgIconKind.Icon ? new SizeF(32, 32) : new SizeF(16, 16);
			SvgImageAdjustmentHelper.SetImageContentPadding(padding, ref image,
				true,
				ViewPortMode.Default,
				viewportTargetSize: viewportTargetSize);
			// After padding is applied, the image is scaled to the target viewport; the flag
			// passed is true only for the Icon kind.
			SvgImageAdjustmentHelper.ScaleImageByViewport(viewportTargetSize, ref image,
				IconKind == SvgIconKind.Icon,
				ViewPortMode.Default);
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Designer layout. Padding buttons carry their value in Tag: zero is 0, two is 2 and
		/// starts checked, and the source button has no Tag, which is read as null.
		/// </summary>
		void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SvgIconExportFrame));
			DevExpress.Diagram.Core.PointerTool pointerTool1 = new DevExpress.Diagram.Core.PointerTool();
			DevExpress.XtraBars.Ribbon.GalleryItemGroup galleryItemGroup1 = new DevExpress.XtraBars.Ribbon.GalleryItemGroup();
			SvgIconBuilder.Components.SvgIconGalleryItemGroup svgIconGalleryItemGroup1 = new SvgIconBuilder.Components.SvgIconGalleryItemGroup();
			this.svgIconSurface = new SvgIconBuilder.Components.SvgIconSurface();
			this.colorsGallery = new SvgColorGalleryControl();
			this.colorsGalleryClient = new DevExpress.XtraBars.Ribbon.GalleryControlClient();
			this.iconGallery = new SvgIconBuilder.Components.SvgIconGalleryControl();
			this.iconGalleryClient = new DevExpress.XtraBars.Ribbon.GalleryControlClient();
			this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
			this.panelControl4 = new DevExpress.XtraEditors.PanelControl();
			this.panelControl8 = new DevExpress.XtraEditors.PanelControl();
			this.zeroPaddingCheckEdit = new DevExpress.XtraEditors.CheckButton();
			this.srcPaddingCheckEdit = new DevExpress.XtraEditors.CheckButton();
			this.twoPaddingCheckEdit = new DevExpress.XtraEditors.CheckButton();
			this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
			this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
			this.panelControl3 = new DevExpress.XtraEditors.PanelControl();
			this.panelControl5 = new DevExpress.XtraEditors.PanelControl();
			this.panelControl6 = new DevExpress.XtraEditors.PanelControl();
			((System.ComponentModel.ISupportInitialize)(this.svgIconSurface)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.colorsGallery)).BeginInit();
			this.colorsGallery.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.iconGallery)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.iconGallery.Gallery)).BeginInit();
			this.iconGallery.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
			this.panelControl2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl4)).BeginInit();
			this.panelControl4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl8)).BeginInit();
			this.panelControl8.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl3)).BeginInit();
			this.panelControl3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl6)).BeginInit();
			this.SuspendLayout();
			// 
			// svgIconSurface
			// 
			resources.ApplyResources(this.svgIconSurface, "svgIconSurface");
			this.svgIconSurface.Name = "svgIconSurface";
			this.svgIconSurface.OptionsBehavior.AllowEmptySelection = false;
			this.svgIconSurface.OptionsBehavior.GlueToConnectionPointDistance = 0F;
			this.svgIconSurface.OptionsBehavior.GlueToItemDistance = 0F;
			this.svgIconSurface.OptionsBehavior.MinDragDistance = 0.5F;
			this.svgIconSurface.OptionsBehavior.PanTool = pointerTool1;
			this.svgIconSurface.OptionsBehavior.PointerToolDragMode = DevExpress.Diagram.Core.PointerToolDragMode.ByEntireBounds;
			this.svgIconSurface.OptionsBehavior.ScrollMode = DevExpress.Diagram.Core.DiagramScrollMode.Touch;
			this.svgIconSurface.OptionsBehavior.SelectedStencils = new DevExpress.Diagram.Core.StencilCollection(new string[] {
            "BasicShapes",
            "BasicFlowchartShapes"});
			this.svgIconSurface.OptionsBehavior.ShowSelectionRectangle = false;
			this.svgIconSurface.OptionsBehavior.SnapToGridMode = SvgIconBuilder.Components.SnapToGridMode.SnapToMajorCell;
			this.svgIconSurface.OptionsBehavior.SnapToItems = false;
			this.svgIconSurface.OptionsBehavior.SnapToItemsDistance = 3F;
			this.svgIconSurface.OptionsView.BringIntoViewMargin = 0F;
			this.svgIconSurface.OptionsView.CanvasSizeMode = DevExpress.Diagram.Core.CanvasSizeMode.Fill;
			this.svgIconSurface.OptionsView.PageMargin = new System.Windows.Forms.Padding(0);
			this.svgIconSurface.OptionsView.PaperKind = System.Drawing.Printing.PaperKind.Letter;
			this.svgIconSurface.OptionsView.ScrollMargin = new System.Windows.Forms.Padding(0);
			this.svgIconSurface.OptionsView.ShowPageBreaks = false;
			this.svgIconSurface.OptionsView.ShowRulers = false;
			this.svgIconSurface.PlaceholderTextAppearance.Font = ((System.Drawing.Font)(resources.GetObject("svgIconSurface.PlaceholderTextAppearance.Font")));
			this.svgIconSurface.PlaceholderTextAppearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(120)))), ((int)(((byte)(120)))), ((int)(((byte)(120)))));
			this.svgIconSurface.PlaceholderTextAppearance.Options.UseFont = true;
			this.svgIconSurface.PlaceholderTextAppearance.Options.UseForeColor = true;
			this.svgIconSurface.PlaceholderTextAppearance.Options.UseTextOptions = true;
			this.svgIconSurface.PlaceholderTextAppearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.svgIconSurface.PlaceholderTextAppearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.svgIconSurface.Tag = DragMode.InnerDragging;
			// 
			// colorsGallery
			// 
			this.colorsGallery.Controls.Add(this.colorsGalleryClient);
			this.colorsGallery.Cursor = System.Windows.Forms.Cursors.Default;
			resources.ApplyResources(this.colorsGallery, "colorsGallery");
			this.colorsGallery.Gallery.DrawImageBackground = false;
			resources.ApplyResources(galleryItemGroup1, "galleryItemGroup1");
			this.colorsGallery.Gallery.Groups.AddRange(new DevExpress.XtraBars.Ribbon.GalleryItemGroup[] {
            galleryItemGroup1});
			this.colorsGallery.Gallery.ImageSize = new System.Drawing.Size(25, 25);
			this.colorsGallery.Gallery.ItemCheckMode = DevExpress.XtraBars.Ribbon.Gallery.ItemCheckMode.Single;
			this.colorsGallery.Gallery.ItemImageLayout = DevExpress.Utils.Drawing.ImageLayoutMode.MiddleCenter;
			this.colorsGallery.Gallery.ScaleImages = DevExpress.Utils.DefaultBoolean.True;
			this.colorsGallery.Gallery.ShowGroupCaption = false;
			this.colorsGallery.Gallery.ShowScrollBar = DevExpress.XtraBars.Ribbon.Gallery.ShowScrollBar.Auto;
			this.colorsGallery.Gallery.UseMaxImageSize = true;
			this.colorsGallery.Gallery.ItemCheckedChanged += new DevExpress.XtraBars.Ribbon.GalleryItemEventHandler(this.OnColorsGalleryItemCheckedChanged);
			this.colorsGallery.Name = "colorsGallery";
			this.colorsGallery.Tag = "SetFillColorCommand | UpdateGalleryColorTrigger";
			// 
			// colorsGalleryClient
			// 
			this.colorsGalleryClient.GalleryControl = this.colorsGallery;
			resources.ApplyResources(this.colorsGalleryClient, "colorsGalleryClient");
			// 
			// iconGallery
			// 
			this.iconGallery.Controls.Add(this.iconGalleryClient);
			this.iconGallery.Cursor = System.Windows.Forms.Cursors.Default;
			resources.ApplyResources(this.iconGallery, "iconGallery");
			this.iconGallery.Gallery.Appearance.GroupCaption.Font = ((System.Drawing.Font)(resources.GetObject("iconGallery.Gallery.Appearance.GroupCaption.Font")));
			this.iconGallery.Gallery.Appearance.GroupCaption.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(120)))), ((int)(((byte)(120)))), ((int)(((byte)(120)))));
			this.iconGallery.Gallery.Appearance.GroupCaption.Options.UseFont = true;
			this.iconGallery.Gallery.Appearance.GroupCaption.Options.UseForeColor = true;
			this.iconGallery.Gallery.ContentHorzAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.iconGallery.Gallery.DrawImageBackground = false;
			this.iconGallery.Gallery.FixedImageSize = false;
			resources.ApplyResources(svgIconGalleryItemGroup1, "svgIconGalleryItemGroup1");
			svgIconGalleryItemGroup1.CaptionAlignment = DevExpress.XtraBars.Ribbon.GalleryItemGroupCaptionAlignment.Near;
			svgIconGalleryItemGroup1.CaptionControlSize = new System.Drawing.Size(100, 16);
			this.iconGallery.Gallery.Groups.AddRange(new DevExpress.XtraBars.Ribbon.GalleryItemGroup[] {
            svgIconGalleryItemGroup1});
			this.iconGallery.Gallery.ItemCheckMode = DevExpress.XtraBars.Ribbon.Gallery.ItemCheckMode.Single;
			this.iconGallery.Gallery.ItemCheckedChanged += new DevExpress.XtraBars.Ribbon.GalleryItemEventHandler(this.OnIconGalleryItemCheckedChanged);
			this.iconGallery.Name = "iconGallery";
			this.iconGallery.Tag = DragMode.OuterDragging;
			// 
			// iconGalleryClient
			// 
			this.iconGalleryClient.GalleryControl = this.iconGallery;
			resources.ApplyResources(this.iconGalleryClient, "iconGalleryClient");
			this.iconGalleryClient.Tag = DragMode.OuterDragging;
			// 
			// panelControl2
			// 
			this.panelControl2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.panelControl2.Controls.Add(this.panelControl4);
			this.panelControl2.Controls.Add(this.panelControl3);
			resources.ApplyResources(this.panelControl2, "panelControl2");
			this.panelControl2.Name = "panelControl2";
			// 
			// panelControl4
			// 
			this.panelControl4.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.panelControl4.Controls.Add(this.iconGallery);
			this.panelControl4.Controls.Add(this.panelControl8);
			this.panelControl4.Controls.Add(this.panelControl1);
			this.panelControl4.Controls.Add(this.labelControl1);
			resources.ApplyResources(this.panelControl4, "panelControl4");
			this.panelControl4.Name = "panelControl4";
			// 
			// panelControl8
			// 
			this.panelControl8.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.panelControl8.Controls.Add(this.zeroPaddingCheckEdit);
			this.panelControl8.Controls.Add(this.srcPaddingCheckEdit);
			this.panelControl8.Controls.Add(this.twoPaddingCheckEdit);
			resources.ApplyResources(this.panelControl8, "panelControl8");
			this.panelControl8.Name = "panelControl8";
			// 
			// zeroPaddingCheckEdit
			// 
			this.zeroPaddingCheckEdit.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("zeroPaddingCheckEdit.Appearance.Font")));
			this.zeroPaddingCheckEdit.Appearance.Options.UseFont = true;
			this.zeroPaddingCheckEdit.Appearance.Options.UseTextOptions = true;
			this.zeroPaddingCheckEdit.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.zeroPaddingCheckEdit.GroupIndex = 0;
			this.zeroPaddingCheckEdit.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
			this.zeroPaddingCheckEdit.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			this.zeroPaddingCheckEdit.ImageOptions.SvgImage = global::SvgIconBuilder.Properties.Resources.IconWithoutPaddings;
			resources.ApplyResources(this.zeroPaddingCheckEdit, "zeroPaddingCheckEdit");
			this.zeroPaddingCheckEdit.Name = "zeroPaddingCheckEdit";
			this.zeroPaddingCheckEdit.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
			this.zeroPaddingCheckEdit.TabStop = false;
			this.zeroPaddingCheckEdit.Tag = 0;
			this.zeroPaddingCheckEdit.CheckedChanged += new System.EventHandler(this.OnSelectedPaddingCheckedChanged);
			// 
			// srcPaddingCheckEdit
			// 
			this.srcPaddingCheckEdit.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("srcPaddingCheckEdit.Appearance.Font")));
			this.srcPaddingCheckEdit.Appearance.Options.UseFont = true;
			this.srcPaddingCheckEdit.Appearance.Options.UseTextOptions = true;
			this.srcPaddingCheckEdit.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.srcPaddingCheckEdit.GroupIndex = 0;
			this.srcPaddingCheckEdit.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
			this.srcPaddingCheckEdit.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			this.srcPaddingCheckEdit.ImageOptions.SvgImage = global::SvgIconBuilder.Properties.Resources.IconWithOriginalPaddings;
			resources.ApplyResources(this.srcPaddingCheckEdit, "srcPaddingCheckEdit");
			this.srcPaddingCheckEdit.Name = "srcPaddingCheckEdit";
			this.srcPaddingCheckEdit.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
			this.srcPaddingCheckEdit.TabStop = false;
			this.srcPaddingCheckEdit.CheckedChanged += new System.EventHandler(this.OnSelectedPaddingCheckedChanged);
			// 
			// twoPaddingCheckEdit
			// 
			this.twoPaddingCheckEdit.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("twoPaddingCheckEdit.Appearance.Font")));
			this.twoPaddingCheckEdit.Appearance.Options.UseFont = true;
			this.twoPaddingCheckEdit.Appearance.Options.UseTextOptions = true;
			this.twoPaddingCheckEdit.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.twoPaddingCheckEdit.Checked = true;
			this.twoPaddingCheckEdit.GroupIndex = 0;
			this.twoPaddingCheckEdit.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
			this.twoPaddingCheckEdit.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			this.twoPaddingCheckEdit.ImageOptions.SvgImage = global::SvgIconBuilder.Properties.Resources.IconWith2pxPaddings;
			resources.ApplyResources(this.twoPaddingCheckEdit, "twoPaddingCheckEdit");
			this.twoPaddingCheckEdit.Name = "twoPaddingCheckEdit";
			this.twoPaddingCheckEdit.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
			this.twoPaddingCheckEdit.Tag = 2;
			this.twoPaddingCheckEdit.CheckedChanged += new System.EventHandler(this.OnSelectedPaddingCheckedChanged);
			// 
			// panelControl1
			// 
			resources.ApplyResources(this.panelControl1, "panelControl1");
			this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.panelControl1.Name = "panelControl1";
			// 
			// labelControl1
			// 
			this.labelControl1.AllowHtmlString = true;
			this.labelControl1.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelControl1.Appearance.Font")));
			this.labelControl1.Appearance.Options.UseFont = true;
			this.labelControl1.Appearance.Options.UseTextOptions = true;
			this.labelControl1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			resources.ApplyResources(this.labelControl1, "labelControl1");
			this.labelControl1.Name = "labelControl1";
			// 
			// panelControl3
			// 
			this.panelControl3.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.panelControl3.Controls.Add(this.colorsGallery);
			this.panelControl3.Controls.Add(this.panelControl5);
			this.panelControl3.Controls.Add(this.svgIconSurface);
			this.panelControl3.Controls.Add(this.panelControl6);
			resources.ApplyResources(this.panelControl3, "panelControl3");
			this.panelControl3.Name = "panelControl3";
			// 
			// panelControl5
			// 
			this.panelControl5.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			resources.ApplyResources(this.panelControl5, "panelControl5");
			this.panelControl5.Name = "panelControl5";
			// 
			// panelControl6
			// 
			this.panelControl6.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			resources.ApplyResources(this.panelControl6, "panelControl6");
			this.panelControl6.Name = "panelControl6";
			// 
			// SvgIconExportFrame
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.panelControl2);
			this.Name = "SvgIconExportFrame";
			((System.ComponentModel.ISupportInitialize)(this.svgIconSurface)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.colorsGallery)).EndInit();
			this.colorsGallery.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.iconGallery.Gallery)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.iconGallery)).EndInit();
			this.iconGallery.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
			this.panelControl2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panelControl4)).EndInit();
			this.panelControl4.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panelControl8)).EndInit();
			this.panelControl8.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl3)).EndInit();
			this.panelControl3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panelControl5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl6)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
