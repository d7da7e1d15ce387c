namespace SvgIconBuilder.Components
{
	partial class MessageBox
	{
		private System.ComponentModel.IContainer components = null;

		private void InitializeComponent()
		{
			DevExpress.XtraLayout.ColumnDefinition columnDefinition1 = new DevExpress.XtraLayout.ColumnDefinition();
			DevExpress.XtraLayout.ColumnDefinition columnDefinition2 = new DevExpress.XtraLayout.ColumnDefinition();
			DevExpress.XtraLayout.ColumnDefinition columnDefinition3 = new DevExpress.XtraLayout.ColumnDefinition();
			DevExpress.XtraLayout.RowDefinition rowDefinition1 = new DevExpress.XtraLayout.RowDefinition();
			this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
			this.cancelSimpleButton = new DevExpress.XtraEditors.SimpleButton();
			this.noSimpleButton = new DevExpress.XtraEditors.SimpleButton();
			this.contentLabelControl = new DevExpress.XtraEditors.LabelControl();
			this.yesSimpleButton = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
			this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
			this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
			this.labelLCI = new DevExpress.XtraLayout.LayoutControlItem();
			this.longButtonLCI = new DevExpress.XtraLayout.LayoutControlItem();
			this.cancelButtonLCI = new DevExpress.XtraLayout.LayoutControlItem();
			this.yesButtonLCI = new DevExpress.XtraLayout.LayoutControlItem();
			this.noButtonLCI = new DevExpress.XtraLayout.LayoutControlItem();
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
			this.layoutControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.labelLCI)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.longButtonLCI)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cancelButtonLCI)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.yesButtonLCI)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.noButtonLCI)).BeginInit();
			this.SuspendLayout();
			// 
			// layoutControl1
			// 
			this.layoutControl1.AutoSize = true;
			this.layoutControl1.Controls.Add(this.cancelSimpleButton);
			this.layoutControl1.Controls.Add(this.noSimpleButton);
			this.layoutControl1.Controls.Add(this.contentLabelControl);
			this.layoutControl1.Controls.Add(this.yesSimpleButton);
			this.layoutControl1.Controls.Add(this.simpleButton1);
			this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.layoutControl1.Location = new System.Drawing.Point(0, 20);
			this.layoutControl1.Name = "layoutControl1";
			this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(595, 198, 650, 400);
			this.layoutControl1.OptionsView.UseParentAutoScaleFactor = true;
			this.layoutControl1.Root = this.layoutControlGroup1;
			this.layoutControl1.Size = new System.Drawing.Size(484, 195);
			this.layoutControl1.TabIndex = 0;
			this.layoutControl1.Text = "layoutControl1";
			// 
			// cancelSimpleButton
			// 
			this.cancelSimpleButton.AllowFocus = false;
			this.cancelSimpleButton.Appearance.Font = new System.Drawing.Font("Segoe UI", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cancelSimpleButton.Appearance.Options.UseFont = true;
			this.cancelSimpleButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelSimpleButton.Location = new System.Drawing.Point(208, 143);
			this.cancelSimpleButton.Name = "cancelSimpleButton";
			this.cancelSimpleButton.Size = new System.Drawing.Size(82, 30);
			this.cancelSimpleButton.StyleController = this.layoutControl1;
			this.cancelSimpleButton.TabIndex = 6;
			this.cancelSimpleButton.Text = "CANCEL";
			// 
			// noSimpleButton
			// 
			this.noSimpleButton.AllowFocus = false;
			this.noSimpleButton.Appearance.Font = new System.Drawing.Font("Segoe UI", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.noSimpleButton.Appearance.Options.UseFont = true;
			this.noSimpleButton.DialogResult = System.Windows.Forms.DialogResult.No;
			this.noSimpleButton.Location = new System.Drawing.Point(380, 143);
			this.noSimpleButton.Name = "noSimpleButton";
			this.noSimpleButton.Size = new System.Drawing.Size(82, 30);
			this.noSimpleButton.StyleController = this.layoutControl1;
			this.noSimpleButton.TabIndex = 5;
			this.noSimpleButton.Text = "NO";
			// 
			// contentLabelControl
			// 
			this.contentLabelControl.Appearance.Font = new System.Drawing.Font("Segoe UI", 12F);
			this.contentLabelControl.Appearance.Options.UseFont = true;
			this.contentLabelControl.Appearance.Options.UseTextOptions = true;
			this.contentLabelControl.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.contentLabelControl.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.contentLabelControl.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.contentLabelControl.Location = new System.Drawing.Point(77, 60);
			this.contentLabelControl.MaximumSize = new System.Drawing.Size(0, 500);
			this.contentLabelControl.MinimumSize = new System.Drawing.Size(330, 0);
			this.contentLabelControl.Name = "contentLabelControl";
			this.contentLabelControl.Size = new System.Drawing.Size(330, 21);
			this.contentLabelControl.StyleController = this.layoutControl1;
			this.contentLabelControl.TabIndex = 4;
			this.contentLabelControl.Text = "Text";
			// 
			// yesSimpleButton
			// 
			this.yesSimpleButton.AllowFocus = false;
			this.yesSimpleButton.Appearance.Font = new System.Drawing.Font("Segoe UI", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.yesSimpleButton.Appearance.Options.UseFont = true;
			this.yesSimpleButton.DialogResult = System.Windows.Forms.DialogResult.Yes;
			this.yesSimpleButton.Location = new System.Drawing.Point(294, 143);
			this.yesSimpleButton.Name = "yesSimpleButton";
			this.yesSimpleButton.Size = new System.Drawing.Size(82, 30);
			this.yesSimpleButton.StyleController = this.layoutControl1;
			this.yesSimpleButton.TabIndex = 4;
			this.yesSimpleButton.Text = "YES";
			// 
			// simpleButton1
			// 
			this.simpleButton1.AllowFocus = false;
			this.simpleButton1.Appearance.Font = new System.Drawing.Font("Segoe UI", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.simpleButton1.Appearance.Options.UseFont = true;
			this.simpleButton1.DialogResult = System.Windows.Forms.DialogResult.Yes;
			this.simpleButton1.Location = new System.Drawing.Point(122, 143);
			this.simpleButton1.Name = "simpleButton1";
			this.simpleButton1.Size = new System.Drawing.Size(82, 30);
			this.simpleButton1.StyleController = this.layoutControl1;
			this.simpleButton1.TabIndex = 4;
			this.simpleButton1.Text = "YES";
			// 
			// layoutControlGroup1
			// 
			this.layoutControlGroup1.AppearanceItemCaption.Font = new System.Drawing.Font("Segoe UI", 6.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.layoutControlGroup1.AppearanceItemCaption.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(31)))), ((int)(((byte)(53)))));
			this.layoutControlGroup1.AppearanceItemCaption.Options.UseFont = true;
			this.layoutControlGroup1.AppearanceItemCaption.Options.UseForeColor = true;
			this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			this.layoutControlGroup1.GroupBordersVisible = false;
			this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
			this.emptySpaceItem2,
			this.layoutControlGroup2,
			this.longButtonLCI,
			this.cancelButtonLCI,
			this.yesButtonLCI,
			this.noButtonLCI});
			this.layoutControlGroup1.Name = "Root";
			this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(20, 20, 20, 20);
			this.layoutControlGroup1.Size = new System.Drawing.Size(484, 195);
			this.layoutControlGroup1.TextVisible = false;
			// 
			// emptySpaceItem2
			// 
			this.emptySpaceItem2.AllowHotTrack = false;
			this.emptySpaceItem2.Location = new System.Drawing.Point(0, 121);
			this.emptySpaceItem2.MinSize = new System.Drawing.Size(100, 34);
			this.emptySpaceItem2.Name = "emptySpaceItem2";
			this.emptySpaceItem2.Size = new System.Drawing.Size(100, 34);
			this.emptySpaceItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
			// 
			// layoutControlGroup2
			// 
			this.layoutControlGroup2.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
			this.layoutControlGroup2.GroupBordersVisible = false;
			this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
			this.labelLCI});
			this.layoutControlGroup2.LayoutMode = DevExpress.XtraLayout.Utils.LayoutMode.Table;
			this.layoutControlGroup2.Location = new System.Drawing.Point(0, 0);
			this.layoutControlGroup2.Name = "layoutControlGroup2";
			columnDefinition1.SizeType = System.Windows.Forms.SizeType.Percent;
			columnDefinition1.Width = 50D;
			columnDefinition2.SizeType = System.Windows.Forms.SizeType.AutoSize;
			columnDefinition2.Width = 430D;
			columnDefinition3.SizeType = System.Windows.Forms.SizeType.Percent;
			columnDefinition3.Width = 50D;
			this.layoutControlGroup2.OptionsTableLayoutGroup.ColumnDefinitions.AddRange(new DevExpress.XtraLayout.ColumnDefinition[] {
			columnDefinition1,
			columnDefinition2,
			columnDefinition3});
			rowDefinition1.Height = 121D;
			rowDefinition1.SizeType = System.Windows.Forms.SizeType.AutoSize;
			this.layoutControlGroup2.OptionsTableLayoutGroup.RowDefinitions.AddRange(new DevExpress.XtraLayout.RowDefinition[] {
			rowDefinition1});
			this.layoutControlGroup2.Size = new System.Drawing.Size(444, 121);
			// 
			// labelLCI
			// 
			this.labelLCI.Control = this.contentLabelControl;
			this.labelLCI.Location = new System.Drawing.Point(7, 0);
			this.labelLCI.Name = "labelLCI";
			this.labelLCI.OptionsTableLayoutItem.ColumnIndex = 1;
			this.labelLCI.Padding = new DevExpress.XtraLayout.Utils.Padding(50, 50, 40, 60);
			this.labelLCI.Size = new System.Drawing.Size(430, 121);
			this.labelLCI.TextSize = new System.Drawing.Size(0, 0);
			this.labelLCI.TextVisible = false;
			// 
			// longButtonLCI
			// 
			this.longButtonLCI.Control = this.simpleButton1;
			this.longButtonLCI.CustomizationFormText = "layoutControlItem2";
			this.longButtonLCI.Location = new System.Drawing.Point(100, 121);
			this.longButtonLCI.MaxSize = new System.Drawing.Size(120, 34);
			this.longButtonLCI.MinSize = new System.Drawing.Size(86, 34);
			this.longButtonLCI.Name = "longButtonLCI";
			this.longButtonLCI.Size = new System.Drawing.Size(86, 34);
			this.longButtonLCI.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.longButtonLCI.Text = "yesButtonLCI";
			this.longButtonLCI.TextSize = new System.Drawing.Size(0, 0);
			this.longButtonLCI.TextVisible = false;
			// 
			// cancelButtonLCI
			// 
			this.cancelButtonLCI.Control = this.cancelSimpleButton;
			this.cancelButtonLCI.Location = new System.Drawing.Point(186, 121);
			this.cancelButtonLCI.MaxSize = new System.Drawing.Size(86, 34);
			this.cancelButtonLCI.MinSize = new System.Drawing.Size(86, 34);
			this.cancelButtonLCI.Name = "cancelButtonLCI";
			this.cancelButtonLCI.Size = new System.Drawing.Size(86, 34);
			this.cancelButtonLCI.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.cancelButtonLCI.TextSize = new System.Drawing.Size(0, 0);
			this.cancelButtonLCI.TextVisible = false;
			// 
			// yesButtonLCI
			// 
			this.yesButtonLCI.BestFitWeight = 120;
			this.yesButtonLCI.Control = this.yesSimpleButton;
			this.yesButtonLCI.CustomizationFormText = "layoutControlItem2";
			this.yesButtonLCI.Location = new System.Drawing.Point(272, 121);
			this.yesButtonLCI.MaxSize = new System.Drawing.Size(86, 34);
			this.yesButtonLCI.MinSize = new System.Drawing.Size(86, 34);
			this.yesButtonLCI.Name = "yesButtonLCI";
			this.yesButtonLCI.Size = new System.Drawing.Size(86, 34);
			this.yesButtonLCI.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.yesButtonLCI.TextSize = new System.Drawing.Size(0, 0);
			this.yesButtonLCI.TextVisible = false;
			// 
			// noButtonLCI
			// 
			this.noButtonLCI.Control = this.noSimpleButton;
			this.noButtonLCI.Location = new System.Drawing.Point(358, 121);
			this.noButtonLCI.MaxSize = new System.Drawing.Size(86, 34);
			this.noButtonLCI.MinSize = new System.Drawing.Size(86, 34);
			this.noButtonLCI.Name = "noButtonLCI";
			this.noButtonLCI.Size = new System.Drawing.Size(86, 34);
			this.noButtonLCI.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.noButtonLCI.TextSize = new System.Drawing.Size(0, 0);
			this.noButtonLCI.TextVisible = false;
			// 
			// MessageBox
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.ClientSize = new System.Drawing.Size(497, 248);
			this.Controls.Add(this.layoutControl1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "MessageBox";
			this.Padding = new System.Windows.Forms.Padding(0, 20, 0, 0);
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "MessageBox";
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
			this.layoutControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.labelLCI)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.longButtonLCI)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cancelButtonLCI)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.yesButtonLCI)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.noButtonLCI)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private DevExpress.XtraLayout.LayoutControl layoutControl1;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
		private DevExpress.XtraEditors.LabelControl contentLabelControl;
		private DevExpress.XtraLayout.LayoutControlItem labelLCI;
		private DevExpress.XtraEditors.SimpleButton cancelSimpleButton;
		private DevExpress.XtraEditors.SimpleButton noSimpleButton;
		private DevExpress.XtraEditors.SimpleButton yesSimpleButton;
		private DevExpress.XtraLayout.LayoutControlItem yesButtonLCI;
		private DevExpress.XtraLayout.LayoutControlItem noButtonLCI;
		private DevExpress.XtraLayout.LayoutControlItem cancelButtonLCI;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
		private DevExpress.XtraEditors.SimpleButton simpleButton1;
		private DevExpress.XtraLayout.LayoutControlItem longButtonLCI;
	}
}
