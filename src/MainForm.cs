/*
 * Main window that hosts three navigation pages (builder, preview, settings) and a row of custom
 * header buttons that switch between them or close the form. It selects its own service context
 * before building controls and registering services, and disposes that context after the base
 * form. Page changes keep the header in step: the preview page receives the builder's preview icon
 * just before it is shown, and the header button at the new page index is checked. The preview
 * button's Enabled follows the preview page. Closing is cancelled when the icon service's
 * Reset(true) returns false.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.Linq;
using System.Security.Policy;
using DevExpress.Utils;
using DevExpress.Utils.CommonDialogs;
using DevExpress.Utils.Controls;
using SvgIconBuilder.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Navigation;
using SvgIconBuilder.Components;
using SvgIconBuilder.Properties;
using SvgIconBuilder.Frames;

namespace SvgIconBuilder {
    public class MainForm : BaseForm {
        private ApplicationServiceContext serviceContext;
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraBars.DefaultBarAndDockingController defaultBarAndDockingController1;
        private DevExpress.XtraBars.Navigation.NavigationFrame navigationFrame1;
        private DevExpress.XtraBars.Navigation.NavigationPage navigationPage1;
        private DevExpress.XtraBars.Navigation.NavigationPage navigationPage2;
        private SvgIconBuilder.Frames.SvgIconPreviewFrame svgIconPreviewFrame1;
        private DevExpress.XtraBars.Navigation.NavigationPage navigationPage3;
        private SvgIconBuilder.Frames.SettingsFrame settingsFrame1;

        protected SvgIconBuilderFrame svgIconBuilderFrame1;

        public MainForm() {
            this.serviceContext = new ApplicationServiceContext();
            this.serviceContext.Select();
            InitializeComponent();
            this.InitializeStyle();
            this.InitializeAppModel();
            Services.RegisterService<TransitionService, MainForm>(this);
            Services.RegisterService<DragDropService, MainForm>(this);
            Services.RegisterService<DialogService, MainForm>(this);
        }

        protected override void Dispose(bool disposing) {
            if(disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
            this.serviceContext.Dispose();
        }


        protected void InitializeStyle() {
            BarManager manager = new BarManager();
            manager.Form = this;
        }

        void InitializeAppModel() {
            ApplicationModelHelper.BindTriggers(this, this.svgIconBuilderFrame1.SvgIconSurface, this.svgIconBuilderFrame1.SvgIconSurface.Triggers);
        }


        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
            // Called after base.OnLoad, so Load event handlers have already run when the drag-drop
            // clients are ensured.
            Services.GetService<DragDropService>().EnsureClients();
        }

        void OnPreviewFrameEnabledChanged(object sender, EventArgs ea) {
            // The button is found by its Tag rather than by position. If no header button carries
            // "previewButton", nothing changes.
            var btn = CustomHeaderButtons.FirstOrDefault(x => object.Equals(x.Tag, "previewButton"));
            if(btn == null)
                return;
            btn.Enabled = this.navigationPage2.Enabled;
        }

        void OnSelectedTabPageChanging(object sender, SelectedPageChangingEventArgs e) {
            // Only a switch to the preview page copies the icon, so the preview shows the
            // builder's state at the moment of switching.
            if(e.Page != this.navigationPage2)
                return;
            this.svgIconPreviewFrame1.Icon = this.svgIconBuilderFrame1.PreviewIcon;
        }

        void OnSelectedTabPageChanged(object sender, SelectedPageChangedEventArgs e) {
            // Header buttons are matched to pages by position: selecting navigationPage3 gives
            // index 2 and checks the third header button. An index past the end of the button list
            // is ignored.
            int idx = this.navigationFrame1.SelectedPageIndex;
            if(idx >= this.CustomHeaderButtons.Count)
                return;
            this.CustomHeaderButtons[idx].Checked = true;
        }

        void OnPageTransitionCreated(object sender, TransitionCreatedEventArgs ea) {
            ea.Transition.EasingMode = DevExpress.Data.Utils.EasingMode.EaseOut;
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e) {
            OnProcessClosing(e);
            base.OnClosing(e);
        }
        /// <summary>
        /// When Reset(true) returns false, Cancel is set and the form stays open. Derived forms can
        /// override this step.
        /// </summary>
        protected virtual void OnProcessClosing(CancelEventArgs e) {
            e.Cancel = !svgIconBuilderFrame1.SvgIconSurface.IconService.Reset(true);
        }

        void OnCustomHeaderButtonClick(object sender, CustomHeaderButtonClickEventArgs ea) {
            // Tags other than these four are ignored.
            switch(ea.Button.Tag as string) {
                case "builderButton":
                    this.navigationFrame1.SelectedPage = this.navigationPage1;
                    return;
                case "previewButton":
                    this.navigationFrame1.SelectedPage = this.navigationPage2;
                    return;
                case "settingsButton":
                    this.navigationFrame1.SelectedPage = this.navigationPage3;
                    return;
                case "closeButton":
                    this.Close();
                    return;
            }
        }

        void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            DevExpress.Utils.AppearanceObject appearanceObject1 = new DevExpress.Utils.AppearanceObject();
            DevExpress.Utils.AppearanceObject appearanceObject2 = new DevExpress.Utils.AppearanceObject();
            DevExpress.Utils.AppearanceObject appearanceObject3 = new DevExpress.Utils.AppearanceObject();
            DevExpress.Utils.AppearanceObject appearanceObject4 = new DevExpress.Utils.AppearanceObject();
            this.defaultBarAndDockingController1 = new DevExpress.XtraBars.DefaultBarAndDockingController(this.components);
            this.navigationFrame1 = new DevExpress.XtraBars.Navigation.NavigationFrame();
            this.navigationPage1 = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.svgIconBuilderFrame1 = new SvgIconBuilder.Frames.SvgIconBuilderFrame();
            this.navigationPage2 = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.svgIconPreviewFrame1 = new SvgIconBuilder.Frames.SvgIconPreviewFrame();
            this.navigationPage3 = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.settingsFrame1 = new SvgIconBuilder.Frames.SettingsFrame();
            ((System.ComponentModel.ISupportInitialize)(this.defaultBarAndDockingController1.Controller)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.navigationFrame1)).BeginInit();
            this.navigationFrame1.SuspendLayout();
            this.navigationPage1.SuspendLayout();
            this.navigationPage2.SuspendLayout();
            this.navigationPage3.SuspendLayout();
            this.SuspendLayout();
            // 
            // defaultBarAndDockingController1
            // 
            this.defaultBarAndDockingController1.Controller.PropertiesDocking.ViewStyle = DevExpress.XtraBars.Docking2010.Views.DockingViewStyle.Light;
            // 
            // navigationFrame1
            // 
            this.navigationFrame1.Controls.Add(this.navigationPage1);
            this.navigationFrame1.Controls.Add(this.navigationPage2);
            this.navigationFrame1.Controls.Add(this.navigationPage3);
            resources.ApplyResources(this.navigationFrame1, "navigationFrame1");
            this.navigationFrame1.Name = "navigationFrame1";
            this.navigationFrame1.Pages.AddRange(new DevExpress.XtraBars.Navigation.NavigationPageBase[] {
            this.navigationPage1,
            this.navigationPage2,
            this.navigationPage3});
            this.navigationFrame1.SelectedPage = this.navigationPage1;
            this.navigationFrame1.TransitionAnimationProperties.FrameInterval = 5000;
            this.navigationFrame1.TransitionType = DevExpress.Utils.Animation.Transitions.Fade;
            this.navigationFrame1.SelectedPageChanging += new DevExpress.XtraBars.Navigation.SelectedPageChangingEventHandler(this.OnSelectedTabPageChanging);
            this.navigationFrame1.SelectedPageChanged += new DevExpress.XtraBars.Navigation.SelectedPageChangedEventHandler(this.OnSelectedTabPageChanged);
            this.navigationFrame1.TransitionCreated += new DevExpress.XtraBars.Navigation.TransitionCreatedEventHandler(this.OnPageTransitionCreated);
            // 
            // navigationPage1
            // 
            resources.ApplyResources(this.navigationPage1, "navigationPage1");
            this.navigationPage1.Controls.Add(this.svgIconBuilderFrame1);
            this.navigationPage1.Name = "navigationPage1";
            // 
            // svgIconBuilderFrame1
            // 
            resources.ApplyResources(this.svgIconBuilderFrame1, "svgIconBuilderFrame1");
            this.svgIconBuilderFrame1.Name = "svgIconBuilderFrame1";
            // 
            // navigationPage2
            // 
            resources.ApplyResources(this.navigationPage2, "navigationPage2");
            this.navigationPage2.Controls.Add(this.svgIconPreviewFrame1);
            this.navigationPage2.Name = "navigationPage2";
            this.navigationPage2.Tag = "PreviewCommand|IconNameChangeTrigger";
            this.navigationPage2.EnabledChanged += new System.EventHandler(this.OnPreviewFrameEnabledChanged);
            // 
            // svgIconPreviewFrame1
            // 
            resources.ApplyResources(this.svgIconPreviewFrame1, "svgIconPreviewFrame1");
            this.svgIconPreviewFrame1.Icon = null;
            this.svgIconPreviewFrame1.Name = "svgIconPreviewFrame1";
            // 
            // navigationPage3
            // 
            resources.ApplyResources(this.navigationPage3, "navigationPage3");
            this.navigationPage3.Controls.Add(this.settingsFrame1);
            this.navigationPage3.Name = "navigationPage3";
            // 
            // settingsFrame1
            // 
            resources.ApplyResources(this.settingsFrame1, "settingsFrame1");
            this.settingsFrame1.Name = "settingsFrame1";
            // 
            // MainForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CaptionImage = global::SvgIconBuilder.Properties.Resources.mainFormTitle;
            this.CloseBox = false;
            this.Controls.Add(this.navigationFrame1);
            this.CustomHeaderButtons.Add(new SvgIconBuilder.Components.FormCaptionCustomButton(resources.GetString("$this.CustomHeaderButtons"), appearanceObject1, ((System.Windows.Forms.Padding)(resources.GetObject("$this.CustomHeaderButtons1"))), ((DevExpress.XtraBars.Docking2010.ButtonStyle)(resources.GetObject("$this.CustomHeaderButtons2"))), ((bool)(resources.GetObject("$this.CustomHeaderButtons3"))), ((int)(resources.GetObject("$this.CustomHeaderButtons4"))), ((bool)(resources.GetObject("$this.CustomHeaderButtons5"))), ((object)(resources.GetString("$this.CustomHeaderButtons6")))));
            this.CustomHeaderButtons.Add(new SvgIconBuilder.Components.FormCaptionCustomButton(resources.GetString("$this.CustomHeaderButtons7"), appearanceObject2, ((System.Windows.Forms.Padding)(resources.GetObject("$this.CustomHeaderButtons8"))), ((DevExpress.XtraBars.Docking2010.ButtonStyle)(resources.GetObject("$this.CustomHeaderButtons9"))), ((bool)(resources.GetObject("$this.CustomHeaderButtons10"))), ((int)(resources.GetObject("$this.CustomHeaderButtons11"))), ((bool)(resources.GetObject("$this.CustomHeaderButtons12"))), ((object)(resources.GetString("$this.CustomHeaderButtons13")))));
            this.CustomHeaderButtons.Add(new SvgIconBuilder.Components.FormCaptionCustomButton(resources.GetString("$this.CustomHeaderButtons14"), appearanceObject3, ((System.Windows.Forms.Padding)(resources.GetObject("$this.CustomHeaderButtons15"))), ((DevExpress.XtraBars.Docking2010.ButtonStyle)(resources.GetObject("$this.CustomHeaderButtons16"))), ((bool)(resources.GetObject("$this.CustomHeaderButtons17"))), ((int)(resources.GetObject("$this.CustomHeaderButtons18"))), ((bool)(resources.GetObject("$this.CustomHeaderButtons19"))), ((object)(resources.GetString("$this.CustomHeaderButtons20")))));
            this.CustomHeaderButtons.Add(new SvgIconBuilder.Components.FormCaptionCustomButton(resources.GetString("$this.CustomHeaderButtons21"), appearanceObject4, ((System.Windows.Forms.Padding)(resources.GetObject("$this.CustomHeaderButtons22"))), ((DevExpress.XtraBars.Docking2010.ButtonStyle)(resources.GetObject("$this.CustomHeaderButtons23"))), ((bool)(resources.GetObject("$this.CustomHeaderButtons24"))), ((int)(resources.GetObject("$this.CustomHeaderButtons25"))), ((bool)(resources.GetObject("$this.CustomHeaderButtons26"))), ((object)(resources.GetString("$this.CustomHeaderButtons27")))));
            this.HtmlText = "<b>SVG ICON CONSTRUCTOR</b>";
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MainForm";
            this.Tag = "ValidateCommandsForSelectedItemsTrigger|ValidateCommandsForItemsTrigger|BindCommandsTrigger";
            this.CustomHeaderButtonClick += new SvgIconBuilder.Components.CustomHeaderButtonClickEventHandler(this.OnCustomHeaderButtonClick);
            ((System.ComponentModel.ISupportInitialize)(this.defaultBarAndDockingController1.Controller)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.navigationFrame1)).EndInit();
            this.navigationFrame1.ResumeLayout(false);
            this.navigationPage1.ResumeLayout(false);
            this.navigationPage2.ResumeLayout(false);
            this.navigationPage3.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
