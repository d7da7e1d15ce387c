/*
 * Dialog form that shows an export frame for one icon kind and, when confirmed, saves the items of
 * every custom icons folder of that kind to the cache, then reports the errors. The constructor
 * creates and selects its own service context, builds the controls, and binds application-model
 * triggers to the frame's icon surface. It then registers the transition, drag-drop and dialog
 * services against this form. Dispose releases that context.
 */
using System;
using System.Drawing;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using System.Windows.Forms;
using System.Linq;
using System.Drawing.Drawing2D;
using DevExpress.Utils.Animation;
using DevExpress.XtraEditors;
using DevExpress.XtraBars;
using SvgIconBuilder.Components;
using SvgIconBuilder.Utils;
using SvgIconBuilder.Frames;
using SvgIconBuilder.Properties;
using MessageBox = SvgIconBuilder.Components.MessageBox;

namespace SvgIconBuilder {
    public class IconPackExportForm : BaseForm {
        private ApplicationServiceContext serviceContext;
        private System.ComponentModel.IContainer components;
        private SvgIconExportFrame svgIconExportFrame1;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.SimpleButton simpleButton1;
        private DevExpress.XtraEditors.SimpleButton addFolderButton;
        private DevExpress.XtraEditors.PanelControl panelControl2;

        /// <summary>
        /// InitializeAppModel reads svgIconExportFrame1, so it must run after InitializeComponent.
        /// IconScope is set last, so the argument replaces the Icon kind that the designer code
        /// assigns.
        /// </summary>
        public IconPackExportForm(SvgIconKind iconScope) {
            this.InitializeContext();
            this.InitializeComponent();
            this.InitializeStyle();
            this.InitializeAppModel();
            this.InitializeSerices();

            this.IconScope = iconScope;
        }

        /// <summary>
        /// Passes straight through to the frame's folder selection, which the designer code starts
        /// as an empty array.
        /// </summary>
        public CustomIconsFolder[] SelectedFolders {
            get { return svgIconExportFrame1.SelectedFolders; }
            set { svgIconExportFrame1.SelectedFolders = value; }
        }

        void InitializeContext() {
            this.serviceContext = new ApplicationServiceContext();
            this.serviceContext.Select();
        }

        void InitializeStyle() {
            var manager = new BarManager();
            manager.Form = this;
        }
        void InitializeAppModel() {
            ApplicationModelHelper.BindTriggers(this, svgIconExportFrame1.svgIconSurface, svgIconExportFrame1.svgIconSurface.Triggers);
        }
        void InitializeSerices() {
            Services.RegisterService<TransitionService, IconPackExportForm>(this);
            Services.RegisterService<DragDropService, IconPackExportForm>(this);
            Services.RegisterService<DialogService, IconPackExportForm>(this);
        }


        protected override void Dispose(bool disposing) {
            if(disposing && (components != null))
                components.Dispose();
            this.serviceContext.Dispose();
            base.Dispose(disposing);
        }

        public SvgIconKind IconScope {
            get { return svgIconExportFrame1.IconKind; }
            set { svgIconExportFrame1.IconKind = value; }
        }

        void OnCancelButtonClick(object sender, EventArgs e) {
            Close();
        }

        /// <summary>
        /// The waiting indicator is hidden before any message box opens. Errors are gathered only
        /// from each folder's SaveInCache operation, and the form closes whether or not any errors
        /// were shown.
        /// </summary>
        void OnColorizeButtonClick(object sender, EventArgs e) {
            Services.GetService<TransitionService>().ShowWaitingIndicator(this, DevExpress.Utils.Animation.WaitingAnimatorType.Default);
            var loader = Services.GetService<CustomIconsLoadingService>();
            var folderInfos = loader.GetCustomIconsFoldersLoadInfos(IconScope);

            foreach(var li in folderInfos)
                li.SaveItemsInCache();

            Services.GetService<TransitionService>().HideWaitingIndicator();

            var errors = folderInfos.SelectMany(li => li.Errors[CustomIconsFolderLoadInfo.Operation.SaveInCache]).ToArray();
            foreach(var error in errors)
                MessageBox.Show(error, this, true);

            Close();
        }

        /// <summary>
        /// simpleButton1 carries DialogResult.OK and runs OnColorizeButtonClick, while
        /// addFolderButton carries Cancel and only closes the form. The form's Tag holds trigger
        /// names separated by '|'.
        /// </summary>
        void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IconPackExportForm));
            this.svgIconExportFrame1 = new SvgIconExportFrame();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.addFolderButton = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.SuspendLayout();
            // 
            // svgIconExportFrame1
            // 
            resources.ApplyResources(this.svgIconExportFrame1, "svgIconExportFrame1");
            this.svgIconExportFrame1.IconKind = SvgIconBuilder.Frames.SvgIconKind.Icon;
            this.svgIconExportFrame1.Name = "svgIconExportFrame1";
            this.svgIconExportFrame1.SelectedFolders = new CustomIconsFolder[0];
            // 
            // panelControl1
            // 
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.simpleButton1);
            this.panelControl1.Controls.Add(this.panelControl2);
            this.panelControl1.Controls.Add(this.addFolderButton);
            resources.ApplyResources(this.panelControl1, "panelControl1");
            this.panelControl1.Name = "panelControl1";
            // 
            // simpleButton1
            // 
            this.simpleButton1.AllowFocus = false;
            this.simpleButton1.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("simpleButton1.Appearance.Font")));
            this.simpleButton1.Appearance.Options.UseFont = true;
            this.simpleButton1.Appearance.Options.UseTextOptions = true;
            this.simpleButton1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.simpleButton1.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.simpleButton1, "simpleButton1");
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Click += new System.EventHandler(this.OnColorizeButtonClick);
            // 
            // panelControl2
            // 
            this.panelControl2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            resources.ApplyResources(this.panelControl2, "panelControl2");
            this.panelControl2.Name = "panelControl2";
            // 
            // addFolderButton
            // 
            this.addFolderButton.AllowFocus = false;
            this.addFolderButton.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("addFolderButton.Appearance.Font")));
            this.addFolderButton.Appearance.Options.UseFont = true;
            this.addFolderButton.Appearance.Options.UseTextOptions = true;
            this.addFolderButton.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.addFolderButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.addFolderButton, "addFolderButton");
            this.addFolderButton.Name = "addFolderButton";
            this.addFolderButton.Click += new System.EventHandler(this.OnCancelButtonClick);
            // 
            // IconPackExportForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CloseBox = false;
            this.Controls.Add(this.svgIconExportFrame1);
            this.Controls.Add(this.panelControl1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "IconPackExportForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Tag = "ValidateCommandsForSelectedItemsTrigger|ValidateCommandsForItemsTrigger|BindCommandsTrigger";
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.ResumeLayout(false);

        }

    }
}
