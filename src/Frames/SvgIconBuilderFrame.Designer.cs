using DevExpress.Utils.Svg;
using SvgIconBuilder.Components;
using SvgIconBuilder.Properties;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Windows.Forms;
using SvgIconBuilder.Utils;

namespace SvgIconBuilder.Frames {
    partial class SvgIconBuilderFrame {
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraBars.Ribbon.GalleryControlClient colorsGalleryClient;
        private DevExpress.XtraBars.Ribbon.GalleryControlClient actionIconGalleryClient;
        private DevExpress.XtraBars.Ribbon.GalleryControlClient iconGalleryClient;
        private SvgIconSurface svgIconSurface;
        internal DevExpress.XtraEditors.SplitContainerControl splitContainerControl;
        protected DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.SimpleButton removeButton;
        private DevExpress.XtraEditors.SimpleButton shiftLeftButton;
        private DevExpress.XtraEditors.SimpleButton flipButton;
        private DevExpress.XtraEditors.SimpleButton rotateButton;
        private DevExpress.XtraEditors.SimpleButton shiftTopButton;
        private DevExpress.XtraEditors.SimpleButton shiftBottomButton;
        private DevExpress.XtraEditors.SimpleButton shiftRightButton;
        private DevExpress.XtraEditors.PanelControl panelControl3;
        private DevExpress.XtraEditors.PanelControl panelControl4;
        protected DevExpress.XtraEditors.PanelControl panelControl5;
        private DevExpress.XtraEditors.SimpleButton clearButton;
        private DevExpress.XtraEditors.SimpleButton saveButton;
        private DevExpress.XtraEditors.SimpleButton exportToPngButton;
        internal SvgIconGalleryControl iconGallery;
        private DevExpress.XtraEditors.CheckButton checkButton1;
        private DevExpress.XtraEditors.SimpleButton magnifierButton;
        internal SvgIconGalleryControl actionIconGallery;
        protected SvgColorGalleryControl colorsGallery;
        private DevExpress.Utils.SvgImageCollection svgImageCollection1;
        private DevExpress.XtraEditors.CheckButton checkButton4;
        private DevExpress.XtraEditors.CheckButton checkButton3;
        private DevExpress.XtraEditors.CheckButton checkButton2;
        internal DevExpress.XtraEditors.SimpleButton saveAsButton;
        internal DevExpress.XtraEditors.SeparatorControl separatorControl1;
        internal SvgPreviewPictureEdit iconLivePreview;
        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Component Designer generated code
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SvgIconBuilderFrame));
            SvgIconBuilder.Components.SvgIconGalleryItemGroup svgIconGalleryItemGroup1 = new SvgIconBuilder.Components.SvgIconGalleryItemGroup();
            SvgIconBuilder.Components.SvgIconGalleryItemGroup svgIconGalleryItemGroup2 = new SvgIconBuilder.Components.SvgIconGalleryItemGroup();
            DevExpress.XtraBars.Ribbon.GalleryItemGroup galleryItemGroup1 = new DevExpress.XtraBars.Ribbon.GalleryItemGroup();
            this.splitContainerControl = new DevExpress.XtraEditors.SplitContainerControl();
            this.iconGallery = new SvgIconBuilder.Components.SvgIconGalleryControl();
            this.iconGalleryClient = new DevExpress.XtraBars.Ribbon.GalleryControlClient();
            this.actionIconGallery = new SvgIconBuilder.Components.SvgIconGalleryControl();
            this.actionIconGalleryClient = new DevExpress.XtraBars.Ribbon.GalleryControlClient();
            this.colorsGallery = new SvgIconBuilder.Components.SvgColorGalleryControl();
            this.colorsGalleryClient = new DevExpress.XtraBars.Ribbon.GalleryControlClient();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.checkButton1 = new DevExpress.XtraEditors.CheckButton();
            this.magnifierButton = new DevExpress.XtraEditors.SimpleButton();
            this.iconLivePreview = new SvgIconBuilder.Components.SvgPreviewPictureEdit();
            this.shiftTopButton = new DevExpress.XtraEditors.SimpleButton();
            this.shiftBottomButton = new DevExpress.XtraEditors.SimpleButton();
            this.shiftRightButton = new DevExpress.XtraEditors.SimpleButton();
            this.removeButton = new DevExpress.XtraEditors.SimpleButton();
            this.shiftLeftButton = new DevExpress.XtraEditors.SimpleButton();
            this.flipButton = new DevExpress.XtraEditors.SimpleButton();
            this.rotateButton = new DevExpress.XtraEditors.SimpleButton();
            this.svgIconSurface = new SvgIconBuilder.Components.SvgIconSurface();
            this.panelControl3 = new DevExpress.XtraEditors.PanelControl();
            this.panelControl4 = new DevExpress.XtraEditors.PanelControl();
            this.panelControl5 = new DevExpress.XtraEditors.PanelControl();
            this.checkButton4 = new DevExpress.XtraEditors.CheckButton();
            this.checkButton3 = new DevExpress.XtraEditors.CheckButton();
            this.checkButton2 = new DevExpress.XtraEditors.CheckButton();
            this.exportToPngButton = new DevExpress.XtraEditors.SimpleButton();
            this.saveAsButton = new DevExpress.XtraEditors.SimpleButton();
            this.saveButton = new DevExpress.XtraEditors.SimpleButton();
            this.separatorControl1 = new DevExpress.XtraEditors.SeparatorControl();
            this.clearButton = new DevExpress.XtraEditors.SimpleButton();
            this.svgImageCollection1 = new DevExpress.Utils.SvgImageCollection(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl)).BeginInit();
            this.splitContainerControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.iconGallery)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.iconGallery.Gallery)).BeginInit();
            this.iconGallery.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.actionIconGallery)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.actionIconGallery.Gallery)).BeginInit();
            this.actionIconGallery.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.colorsGallery)).BeginInit();
            this.colorsGallery.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.iconLivePreview.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.svgIconSurface)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).BeginInit();
            this.panelControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl4)).BeginInit();
            this.panelControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl5)).BeginInit();
            this.panelControl5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.separatorControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.svgImageCollection1)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainerControl
            // 
            resources.ApplyResources(this.splitContainerControl, "splitContainerControl");
            this.splitContainerControl.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.Panel2;
            this.splitContainerControl.Horizontal = false;
            this.splitContainerControl.Name = "splitContainerControl";
            // 
            // splitContainerControl.Panel1
            // 
            this.splitContainerControl.Panel1.Controls.Add(this.iconGallery);
            resources.ApplyResources(this.splitContainerControl.Panel1, "splitContainerControl.Panel1");
            // 
            // splitContainerControl.Panel2
            // 
            this.splitContainerControl.Panel2.Controls.Add(this.actionIconGallery);
            resources.ApplyResources(this.splitContainerControl.Panel2, "splitContainerControl.Panel2");
            this.splitContainerControl.SplitterPosition = 230;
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
            svgIconGalleryItemGroup1.CaptionAlignment = DevExpress.XtraBars.Ribbon.GalleryItemGroupCaptionAlignment.Stretch;
            svgIconGalleryItemGroup1.CaptionControlSize = new System.Drawing.Size(100, 16);
            this.iconGallery.Gallery.Groups.AddRange(new DevExpress.XtraBars.Ribbon.GalleryItemGroup[] {
            svgIconGalleryItemGroup1});
            this.iconGallery.Gallery.ItemDoubleClick += new DevExpress.XtraBars.Ribbon.GalleryItemClickEventHandler(this.OnElementsGalleryItemDoubleClick);
            this.iconGallery.Name = "iconGallery";
            this.iconGallery.Tag = SvgIconBuilder.Utils.DragMode.OuterDragging;
            // 
            // iconGalleryClient
            // 
            this.iconGalleryClient.GalleryControl = this.iconGallery;
            resources.ApplyResources(this.iconGalleryClient, "iconGalleryClient");
            this.iconGalleryClient.Tag = SvgIconBuilder.Utils.DragMode.OuterDragging;
            // 
            // actionIconGallery
            // 
            this.actionIconGallery.Controls.Add(this.actionIconGalleryClient);
            this.actionIconGallery.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.actionIconGallery, "actionIconGallery");
            this.actionIconGallery.Gallery.Appearance.GroupCaption.Font = ((System.Drawing.Font)(resources.GetObject("actionIconGallery.Gallery.Appearance.GroupCaption.Font")));
            this.actionIconGallery.Gallery.Appearance.GroupCaption.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(120)))), ((int)(((byte)(120)))), ((int)(((byte)(120)))));
            this.actionIconGallery.Gallery.Appearance.GroupCaption.Options.UseFont = true;
            this.actionIconGallery.Gallery.Appearance.GroupCaption.Options.UseForeColor = true;
            this.actionIconGallery.Gallery.ContentHorzAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.actionIconGallery.Gallery.DrawImageBackground = false;
            this.actionIconGallery.Gallery.FixedImageSize = false;
            resources.ApplyResources(svgIconGalleryItemGroup2, "svgIconGalleryItemGroup2");
            svgIconGalleryItemGroup2.CaptionAlignment = DevExpress.XtraBars.Ribbon.GalleryItemGroupCaptionAlignment.Stretch;
            svgIconGalleryItemGroup2.CaptionControlSize = new System.Drawing.Size(100, 16);
            svgIconGalleryItemGroup2.IconsKind = SvgIconKind.ActionIcon;
            this.actionIconGallery.Gallery.Groups.AddRange(new DevExpress.XtraBars.Ribbon.GalleryItemGroup[] {
            svgIconGalleryItemGroup2});
            this.actionIconGallery.Gallery.ItemDoubleClick += new DevExpress.XtraBars.Ribbon.GalleryItemClickEventHandler(this.OnElementsGalleryItemDoubleClick);
            this.actionIconGallery.Name = "actionIconGallery";
            this.actionIconGallery.Tag = SvgIconBuilder.Utils.DragMode.OuterDragging;
            // 
            // actionIconGalleryClient
            // 
            this.actionIconGalleryClient.GalleryControl = this.actionIconGallery;
            resources.ApplyResources(this.actionIconGalleryClient, "actionIconGalleryClient");
            this.actionIconGalleryClient.Tag = SvgIconBuilder.Utils.DragMode.OuterDragging;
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
            this.colorsGallery.Gallery.ItemCheckMode = DevExpress.XtraBars.Ribbon.Gallery.ItemCheckMode.SingleCheck;
            this.colorsGallery.Gallery.ItemImageLayout = DevExpress.Utils.Drawing.ImageLayoutMode.Stretch;
            this.colorsGallery.Gallery.ScaleImages = DevExpress.Utils.DefaultBoolean.True;
            this.colorsGallery.Gallery.ShowGroupCaption = false;
            this.colorsGallery.Gallery.ShowScrollBar = DevExpress.XtraBars.Ribbon.Gallery.ShowScrollBar.Hide;
            this.colorsGallery.Gallery.ItemCheckedChanged += new DevExpress.XtraBars.Ribbon.GalleryItemEventHandler(this.OnColorsGalleryItemCheckedChanged);
            this.colorsGallery.Gallery.CustomColorChanged += new SvgIconBuilder.Components.CustomColorChangedEventHandler(this.OnColorsGalleryCustomColorChanged);
            this.colorsGallery.Name = "colorsGallery";
            this.colorsGallery.Tag = "SetFillColorCommand | UpdateGalleryColorTrigger";
            // 
            // colorsGalleryClient
            // 
            this.colorsGalleryClient.GalleryControl = this.colorsGallery;
            resources.ApplyResources(this.colorsGalleryClient, "colorsGalleryClient");
            // 
            // panelControl1
            // 
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.magnifierButton);
            this.panelControl1.Controls.Add(this.checkButton1);
            this.panelControl1.Controls.Add(this.iconLivePreview);
            this.panelControl1.Controls.Add(this.shiftTopButton);
            this.panelControl1.Controls.Add(this.shiftBottomButton);
            this.panelControl1.Controls.Add(this.shiftRightButton);
            this.panelControl1.Controls.Add(this.removeButton);
            this.panelControl1.Controls.Add(this.shiftLeftButton);
            this.panelControl1.Controls.Add(this.flipButton);
            this.panelControl1.Controls.Add(this.rotateButton);
            this.panelControl1.Controls.Add(this.colorsGallery);
            resources.ApplyResources(this.panelControl1, "panelControl1");
            this.panelControl1.Name = "panelControl1";
            // 
            // checkButton1
            // 
            this.checkButton1.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("checkButton1.Appearance.Font")));
            this.checkButton1.Appearance.Options.UseFont = true;
            this.checkButton1.Appearance.Options.UseTextOptions = true;
            this.checkButton1.Checked = true;
            resources.ApplyResources(this.checkButton1, "checkButton1");
            this.checkButton1.Name = "checkButton1";
            this.checkButton1.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            this.checkButton1.Tag = "ToggleSnapToGridModeCommand";
            // 
            // magnifierButton
            // 
            this.magnifierButton.AllowFocus = false;
            resources.ApplyResources(this.magnifierButton, "magnifierButton");
            this.magnifierButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopCenter;
            this.magnifierButton.ImageOptions.SvgImage = SvgIconBuilder.Properties.Resources.Magnifier;
            this.magnifierButton.Name = "magnifierButton";
            this.magnifierButton.Tag = "ShowMagnifierCommand";
            // 
            // iconLivePreview
            // 
            this.iconLivePreview.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.iconLivePreview, "iconLivePreview");
            this.iconLivePreview.Name = "iconLivePreview";
            this.iconLivePreview.Properties.NullText = resources.GetString("iconLivePreview.Properties.NullText");
            this.iconLivePreview.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
            this.iconLivePreview.Tag = "IconNameChangeTrigger";
            // 
            // shiftTopButton
            // 
            this.shiftTopButton.AllowFocus = false;
            resources.ApplyResources(this.shiftTopButton, "shiftTopButton");
            this.shiftTopButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopCenter;
            this.shiftTopButton.ImageOptions.SvgImage = SvgIconBuilder.Properties.Resources.Up;
            this.shiftTopButton.Name = "shiftTopButton";
            this.shiftTopButton.Tag = "ShiftTopCommand";
            // 
            // shiftBottomButton
            // 
            this.shiftBottomButton.AllowFocus = false;
            resources.ApplyResources(this.shiftBottomButton, "shiftBottomButton");
            this.shiftBottomButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopCenter;
            this.shiftBottomButton.ImageOptions.SvgImage = SvgIconBuilder.Properties.Resources.Down;
            this.shiftBottomButton.Name = "shiftBottomButton";
            this.shiftBottomButton.Tag = "ShiftBottomCommand";
            // 
            // shiftRightButton
            // 
            this.shiftRightButton.AllowFocus = false;
            resources.ApplyResources(this.shiftRightButton, "shiftRightButton");
            this.shiftRightButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopCenter;
            this.shiftRightButton.ImageOptions.SvgImage = SvgIconBuilder.Properties.Resources.Right;
            this.shiftRightButton.Name = "shiftRightButton";
            this.shiftRightButton.Tag = "ShiftRightCommand";
            // 
            // removeButton
            // 
            this.removeButton.AllowFocus = false;
            resources.ApplyResources(this.removeButton, "removeButton");
            this.removeButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopCenter;
            this.removeButton.ImageOptions.SvgImage = SvgIconBuilder.Properties.Resources.Delete;
            this.removeButton.ImageOptions.SvgImageSize = new System.Drawing.Size(48, 48);
            this.removeButton.Name = "removeButton";
            this.removeButton.Tag = "RemoveCommand";
            // 
            // shiftLeftButton
            // 
            this.shiftLeftButton.AllowFocus = false;
            resources.ApplyResources(this.shiftLeftButton, "shiftLeftButton");
            this.shiftLeftButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopCenter;
            this.shiftLeftButton.ImageOptions.SvgImage = SvgIconBuilder.Properties.Resources.Left;
            this.shiftLeftButton.Name = "shiftLeftButton";
            this.shiftLeftButton.Tag = "ShiftLeftCommand";
            // 
            // flipButton
            // 
            this.flipButton.AllowFocus = false;
            resources.ApplyResources(this.flipButton, "flipButton");
            this.flipButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopCenter;
            this.flipButton.ImageOptions.SvgImage = SvgIconBuilder.Properties.Resources.Flip;
            this.flipButton.ImageOptions.SvgImageSize = new System.Drawing.Size(48, 48);
            this.flipButton.Name = "flipButton";
            this.flipButton.Tag = "FlipCommand";
            // 
            // rotateButton
            // 
            this.rotateButton.AllowFocus = false;
            resources.ApplyResources(this.rotateButton, "rotateButton");
            this.rotateButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopCenter;
            this.rotateButton.ImageOptions.SvgImage = SvgIconBuilder.Properties.Resources.Rotate;
            this.rotateButton.ImageOptions.SvgImageSize = new System.Drawing.Size(48, 48);
            this.rotateButton.Name = "rotateButton";
            this.rotateButton.Tag = "RotateCommand";
            // 
            // svgIconSurface
            // 
            resources.ApplyResources(this.svgIconSurface, "svgIconSurface");
            this.svgIconSurface.Name = "svgIconSurface";
            this.svgIconSurface.OptionsBehavior.PanTool = null;
            this.svgIconSurface.OptionsBehavior.AllowEmptySelection = false;
            this.svgIconSurface.OptionsBehavior.GlueToConnectionPointDistance = 0F;
            this.svgIconSurface.OptionsBehavior.GlueToItemDistance = 0F;
            this.svgIconSurface.OptionsBehavior.MinDragDistance = 0.5F;
            this.svgIconSurface.OptionsBehavior.ScrollMode = DevExpress.Diagram.Core.DiagramScrollMode.Page;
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
            this.svgIconSurface.Tag = SvgIconBuilder.Utils.DragMode.InnerDragging;
            // 
            // panelControl3
            // 
            this.panelControl3.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl3.Controls.Add(this.panelControl4);
            this.panelControl3.Controls.Add(this.splitContainerControl);
            this.panelControl3.Controls.Add(this.panelControl1);
            resources.ApplyResources(this.panelControl3, "panelControl3");
            this.panelControl3.Name = "panelControl3";
            // 
            // panelControl4
            // 
            this.panelControl4.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl4.Controls.Add(this.svgIconSurface);
            this.panelControl4.Controls.Add(this.panelControl5);
            resources.ApplyResources(this.panelControl4, "panelControl4");
            this.panelControl4.Name = "panelControl4";
            // 
            // panelControl5
            // 
            this.panelControl5.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl5.Controls.Add(this.checkButton4);
            this.panelControl5.Controls.Add(this.checkButton3);
            this.panelControl5.Controls.Add(this.checkButton2);
            this.panelControl5.Controls.Add(this.exportToPngButton);
            this.panelControl5.Controls.Add(this.saveAsButton);
            this.panelControl5.Controls.Add(this.saveButton);
            this.panelControl5.Controls.Add(this.separatorControl1);
            this.panelControl5.Controls.Add(this.clearButton);
            resources.ApplyResources(this.panelControl5, "panelControl5");
            this.panelControl5.Name = "panelControl5";
            // 
            // checkButton4
            // 
            resources.ApplyResources(this.checkButton4, "checkButton4");
            this.checkButton4.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("checkButton4.Appearance.Font")));
            this.checkButton4.Appearance.Options.UseFont = true;
            this.checkButton4.Appearance.Options.UseTextOptions = true;
            this.checkButton4.GroupIndex = 0;
            this.checkButton4.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopCenter;
            this.checkButton4.ImageOptions.SvgImage = SvgIconBuilder.Properties.Resources.IconWithOriginalPaddings;
            this.checkButton4.Name = "checkButton4";
            this.checkButton4.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            this.checkButton4.TabStop = false;
            this.checkButton4.Tag = "SetIconOriginalPaddingCommand | UpdateChangeIconPaddingButtonGroupTrigger";
            // 
            // checkButton3
            // 
            resources.ApplyResources(this.checkButton3, "checkButton3");
            this.checkButton3.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("checkButton3.Appearance.Font")));
            this.checkButton3.Appearance.Options.UseFont = true;
            this.checkButton3.Appearance.Options.UseTextOptions = true;
            this.checkButton3.Checked = true;
            this.checkButton3.GroupIndex = 0;
            this.checkButton3.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopCenter;
            this.checkButton3.ImageOptions.SvgImage = SvgIconBuilder.Properties.Resources.IconWith2pxPaddings;
            this.checkButton3.Name = "checkButton3";
            this.checkButton3.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            this.checkButton3.Tag = "SetIconPaddingCommand | UpdateChangeIconPaddingButtonGroupTrigger";
            // 
            // checkButton2
            // 
            resources.ApplyResources(this.checkButton2, "checkButton2");
            this.checkButton2.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("checkButton2.Appearance.Font")));
            this.checkButton2.Appearance.Options.UseFont = true;
            this.checkButton2.Appearance.Options.UseTextOptions = true;
            this.checkButton2.GroupIndex = 0;
            this.checkButton2.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopCenter;
            this.checkButton2.ImageOptions.SvgImage = SvgIconBuilder.Properties.Resources.IconWithoutPaddings;
            this.checkButton2.Name = "checkButton2";
            this.checkButton2.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            this.checkButton2.TabStop = false;
            this.checkButton2.Tag = "FitIconToViewportCommand | UpdateChangeIconPaddingButtonGroupTrigger";
            // 
            // exportToPngButton
            // 
            this.exportToPngButton.AllowFocus = false;
            this.exportToPngButton.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("exportToPngButton.Appearance.Font")));
            this.exportToPngButton.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.exportToPngButton, "exportToPngButton");
            this.exportToPngButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopCenter;
            this.exportToPngButton.ImageOptions.SvgImage = SvgIconBuilder.Properties.Resources.ExportToPng;
            this.exportToPngButton.Name = "exportToPngButton";
            this.exportToPngButton.Tag = "ExportToPngCommand";
            // 
            // saveAsButton
            // 
            this.saveAsButton.AllowFocus = false;
            resources.ApplyResources(this.saveAsButton, "saveAsButton");
            this.saveAsButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopCenter;
            this.saveAsButton.ImageOptions.SvgImage = SvgIconBuilder.Properties.Resources.SaveAs;
            this.saveAsButton.Name = "saveAsButton";
            this.saveAsButton.Tag = "SaveAsCommand";
            // 
            // saveButton
            // 
            this.saveButton.AllowFocus = false;
            resources.ApplyResources(this.saveButton, "saveButton");
            this.saveButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopCenter;
            this.saveButton.ImageOptions.SvgImage = SvgIconBuilder.Properties.Resources.Save;
            this.saveButton.Name = "saveButton";
            this.saveButton.Tag = "SaveCommand | IconLayoutChangeTrigger";
            // 
            // separatorControl1
            // 
            this.separatorControl1.LineOrientation = System.Windows.Forms.Orientation.Vertical;
            resources.ApplyResources(this.separatorControl1, "separatorControl1");
            this.separatorControl1.Name = "separatorControl1";
            // 
            // clearButton
            // 
            this.clearButton.AllowFocus = false;
            resources.ApplyResources(this.clearButton, "clearButton");
            this.clearButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopCenter;
            this.clearButton.ImageOptions.SvgImage = SvgIconBuilder.Properties.Resources.Clear;
            this.clearButton.Name = "clearButton";
            this.clearButton.Tag = "ResetCommand";
            // 
            // svgImageCollection1
            // 
            this.svgImageCollection1.Add("LockViewPort", "LockViewPort", typeof(SvgIconBuilder.Properties.Resources));
            this.svgImageCollection1.Add("UnlockViewPort", "UnlockViewPort", typeof(SvgIconBuilder.Properties.Resources));
            // 
            // SvgIconBuilderFrame
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.panelControl3);
            this.Name = "SvgIconBuilderFrame";
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl)).EndInit();
            this.splitContainerControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.iconGallery.Gallery)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.iconGallery)).EndInit();
            this.iconGallery.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.actionIconGallery.Gallery)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.actionIconGallery)).EndInit();
            this.actionIconGallery.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.colorsGallery)).EndInit();
            this.colorsGallery.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.iconLivePreview.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.svgIconSurface)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).EndInit();
            this.panelControl3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl4)).EndInit();
            this.panelControl4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl5)).EndInit();
            this.panelControl5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.separatorControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.svgImageCollection1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
