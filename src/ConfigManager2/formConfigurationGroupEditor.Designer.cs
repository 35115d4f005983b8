using System.ComponentModel;
using System.Windows.Forms;

namespace LORRIVEX.Utils.ConfigManager2
{
    partial class formConfigurationGroupEditor
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lyc_Form = new DevExpress.XtraLayout.LayoutControl();
            this.descriptionEdit = new DevExpress.XtraEditors.MemoEdit();
            this.gidEdit = new DevExpress.XtraEditors.TextEdit();
            this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
            this.okButton = new DevExpress.XtraEditors.SimpleButton();
            this.nameEdit = new DevExpress.XtraEditors.TextEdit();
            this.headerLabel = new DevExpress.XtraEditors.LabelControl();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.headerLayoutControlItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.mainLayoutControlGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            this.nameLayoutControlItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.gidLayoutControlItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.descriptionLayoutControlItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.footerLayoutControlGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            this.okLayoutControlItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.cancelLayoutControlItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.uiErrorProvider = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider();
            ((System.ComponentModel.ISupportInitialize)(this.lyc_Form)).BeginInit();
            this.lyc_Form.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.descriptionEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gidEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nameEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.headerLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainLayoutControlGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nameLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gidLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.descriptionLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.footerLayoutControlGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.okLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cancelLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // lyc_Form
            // 
            this.lyc_Form.AllowCustomization = false;
            this.lyc_Form.Controls.Add(this.descriptionEdit);
            this.lyc_Form.Controls.Add(this.gidEdit);
            this.lyc_Form.Controls.Add(this.cancelButton);
            this.lyc_Form.Controls.Add(this.okButton);
            this.lyc_Form.Controls.Add(this.nameEdit);
            this.lyc_Form.Controls.Add(this.headerLabel);
            this.lyc_Form.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lyc_Form.Location = new System.Drawing.Point(0, 0);
            this.lyc_Form.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.lyc_Form.Name = "lyc_Form";
            this.lyc_Form.Root = this.layoutControlGroup1;
            this.lyc_Form.Size = new System.Drawing.Size(394, 129);
            this.lyc_Form.TabIndex = 10;
            this.lyc_Form.Text = "layoutControl1";
            // 
            // descriptionEdit
            // 
            this.descriptionEdit.Location = new System.Drawing.Point(65, 54);
            this.descriptionEdit.Name = "descriptionEdit";
            this.descriptionEdit.Properties.AcceptsReturn = false;
            this.descriptionEdit.Properties.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.descriptionEdit.Size = new System.Drawing.Size(324, 44);
            this.descriptionEdit.StyleController = this.lyc_Form;
            this.descriptionEdit.TabIndex = 23;
            // 
            // gidEdit
            // 
            this.gidEdit.Location = new System.Drawing.Point(326, 30);
            this.gidEdit.Name = "gidEdit";
            this.gidEdit.Properties.Mask.EditMask = @"(([01]?[0-9]?[0-9])|(2[0-4][0-9])|(25[0-5]))(,(([01]?[0-9]?[0-9])|(2[0-4][0-9])|(25[0-5])))*";
            this.gidEdit.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.gidEdit.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.gidEdit.Size = new System.Drawing.Size(63, 20);
            this.gidEdit.StyleController = this.lyc_Form;
            this.gidEdit.TabIndex = 22;
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(313, 105);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(79, 22);
            this.cancelButton.StyleController = this.lyc_Form;
            this.cancelButton.TabIndex = 25;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(233, 105);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(76, 22);
            this.okButton.StyleController = this.lyc_Form;
            this.okButton.TabIndex = 24;
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // nameEdit
            // 
            this.nameEdit.Location = new System.Drawing.Point(65, 30);
            this.nameEdit.Name = "nameEdit";
            this.nameEdit.Size = new System.Drawing.Size(197, 20);
            this.nameEdit.StyleController = this.lyc_Form;
            this.nameEdit.TabIndex = 21;
            // 
            // headerLabel
            // 
            this.headerLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 13F, System.Drawing.FontStyle.Bold);
            this.headerLabel.Location = new System.Drawing.Point(2, 2);
            this.headerLabel.Name = "headerLabel";
            this.headerLabel.Size = new System.Drawing.Size(225, 21);
            this.headerLabel.StyleController = this.lyc_Form;
            this.headerLabel.TabIndex = 20;
            this.headerLabel.Text = "Edit Configuration Group";
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.CustomizationFormText = "layoutControlGroup1";
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroup2});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Size = new System.Drawing.Size(394, 129);
            this.layoutControlGroup1.Text = "Root";
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlGroup2
            // 
            this.layoutControlGroup2.CustomizationFormText = "layoutControlGroup2";
            this.layoutControlGroup2.GroupBordersVisible = false;
            this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.headerLayoutControlItem,
            this.mainLayoutControlGroup,
            this.footerLayoutControlGroup});
            this.layoutControlGroup2.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup2.Name = "layoutControlGroup2";
            this.layoutControlGroup2.Size = new System.Drawing.Size(394, 129);
            this.layoutControlGroup2.Text = "layoutControlGroup2";
            this.layoutControlGroup2.TextVisible = false;
            // 
            // headerLayoutControlItem
            // 
            this.headerLayoutControlItem.Control = this.headerLabel;
            this.headerLayoutControlItem.CustomizationFormText = "headerLayoutControlItem";
            this.headerLayoutControlItem.Location = new System.Drawing.Point(0, 0);
            this.headerLayoutControlItem.Name = "headerLayoutControlItem";
            this.headerLayoutControlItem.Size = new System.Drawing.Size(394, 25);
            this.headerLayoutControlItem.Text = "headerLayoutControlItem";
            this.headerLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.headerLayoutControlItem.TextToControlDistance = 0;
            this.headerLayoutControlItem.TextVisible = false;
            // 
            // mainLayoutControlGroup
            // 
            this.mainLayoutControlGroup.CustomizationFormText = "mainLayoutControlGroup";
            this.mainLayoutControlGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.nameLayoutControlItem,
            this.gidLayoutControlItem,
            this.descriptionLayoutControlItem});
            this.mainLayoutControlGroup.Location = new System.Drawing.Point(0, 25);
            this.mainLayoutControlGroup.Name = "mainLayoutControlGroup";
            this.mainLayoutControlGroup.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.mainLayoutControlGroup.Size = new System.Drawing.Size(394, 78);
            this.mainLayoutControlGroup.Text = "mainLayoutControlGroup";
            this.mainLayoutControlGroup.TextVisible = false;
            // 
            // nameLayoutControlItem
            // 
            this.nameLayoutControlItem.Control = this.nameEdit;
            this.nameLayoutControlItem.CustomizationFormText = "Name:";
            this.nameLayoutControlItem.Location = new System.Drawing.Point(0, 0);
            this.nameLayoutControlItem.Name = "nameLayoutControlItem";
            this.nameLayoutControlItem.Size = new System.Drawing.Size(261, 24);
            this.nameLayoutControlItem.Text = "Name:";
            this.nameLayoutControlItem.TextSize = new System.Drawing.Size(57, 13);
            // 
            // gidLayoutControlItem
            // 
            this.gidLayoutControlItem.Control = this.gidEdit;
            this.gidLayoutControlItem.CustomizationFormText = "GID";
            this.gidLayoutControlItem.Location = new System.Drawing.Point(261, 0);
            this.gidLayoutControlItem.Name = "gidLayoutControlItem";
            this.gidLayoutControlItem.Size = new System.Drawing.Size(127, 24);
            this.gidLayoutControlItem.Text = "GID";
            this.gidLayoutControlItem.TextSize = new System.Drawing.Size(57, 13);
            this.gidLayoutControlItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // descriptionLayoutControlItem
            // 
            this.descriptionLayoutControlItem.Control = this.descriptionEdit;
            this.descriptionLayoutControlItem.CustomizationFormText = "Description:";
            this.descriptionLayoutControlItem.Location = new System.Drawing.Point(0, 24);
            this.descriptionLayoutControlItem.Name = "descriptionLayoutControlItem";
            this.descriptionLayoutControlItem.Size = new System.Drawing.Size(388, 48);
            this.descriptionLayoutControlItem.Text = "Description:";
            this.descriptionLayoutControlItem.TextSize = new System.Drawing.Size(57, 13);
            // 
            // footerLayoutControlGroup
            // 
            this.footerLayoutControlGroup.CustomizationFormText = "footerLayoutControlGroup";
            this.footerLayoutControlGroup.GroupBordersVisible = false;
            this.footerLayoutControlGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.okLayoutControlItem,
            this.cancelLayoutControlItem,
            this.emptySpaceItem1});
            this.footerLayoutControlGroup.Location = new System.Drawing.Point(0, 103);
            this.footerLayoutControlGroup.Name = "footerLayoutControlGroup";
            this.footerLayoutControlGroup.Padding = new DevExpress.XtraLayout.Utils.Padding(9, 9, 0, 0);
            this.footerLayoutControlGroup.Size = new System.Drawing.Size(394, 26);
            this.footerLayoutControlGroup.Text = "footerLayoutControlGroup";
            this.footerLayoutControlGroup.TextVisible = false;
            // 
            // okLayoutControlItem
            // 
            this.okLayoutControlItem.Control = this.okButton;
            this.okLayoutControlItem.CustomizationFormText = "okLayoutControlItem";
            this.okLayoutControlItem.Location = new System.Drawing.Point(231, 0);
            this.okLayoutControlItem.Name = "okLayoutControlItem";
            this.okLayoutControlItem.Size = new System.Drawing.Size(80, 26);
            this.okLayoutControlItem.Text = "okLayoutControlItem";
            this.okLayoutControlItem.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.okLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.okLayoutControlItem.TextToControlDistance = 0;
            this.okLayoutControlItem.TextVisible = false;
            // 
            // cancelLayoutControlItem
            // 
            this.cancelLayoutControlItem.Control = this.cancelButton;
            this.cancelLayoutControlItem.CustomizationFormText = "cancelLayoutControlItem";
            this.cancelLayoutControlItem.Location = new System.Drawing.Point(311, 0);
            this.cancelLayoutControlItem.Name = "cancelLayoutControlItem";
            this.cancelLayoutControlItem.Size = new System.Drawing.Size(83, 26);
            this.cancelLayoutControlItem.Text = "cancelLayoutControlItem";
            this.cancelLayoutControlItem.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.cancelLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.cancelLayoutControlItem.TextToControlDistance = 0;
            this.cancelLayoutControlItem.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.CustomizationFormText = "emptySpaceItem1";
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 0);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(231, 26);
            this.emptySpaceItem1.Text = "emptySpaceItem1";
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // uiErrorProvider
            // 
            this.uiErrorProvider.ContainerControl = this;
            // 
            // formConfigurationGroupEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(394, 129);
            this.Controls.Add(this.lyc_Form);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "formConfigurationGroupEditor";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Group information";
            this.Load += new System.EventHandler(this.form_Load);
            ((System.ComponentModel.ISupportInitialize)(this.lyc_Form)).EndInit();
            this.lyc_Form.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.descriptionEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gidEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nameEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.headerLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainLayoutControlGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nameLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gidLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.descriptionLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.footerLayoutControlGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.okLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cancelLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiErrorProvider)).EndInit();
            this.ResumeLayout(false);

        }

        private DevExpress.XtraLayout.LayoutControl lyc_Form;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraEditors.LabelControl headerLabel;
        private DevExpress.XtraLayout.LayoutControlItem headerLayoutControlItem;
        private DevExpress.XtraEditors.TextEdit nameEdit;
        private DevExpress.XtraLayout.LayoutControlItem nameLayoutControlItem;
        private DevExpress.XtraLayout.LayoutControlGroup mainLayoutControlGroup;
        private DevExpress.XtraEditors.TextEdit gidEdit;
        private DevExpress.XtraLayout.LayoutControlItem gidLayoutControlItem;
        private DevExpress.XtraEditors.MemoEdit descriptionEdit;
        private DevExpress.XtraLayout.LayoutControlItem descriptionLayoutControlItem;
        private DevExpress.XtraEditors.SimpleButton cancelButton;
        private DevExpress.XtraEditors.SimpleButton okButton;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.LayoutControlItem okLayoutControlItem;
        private DevExpress.XtraLayout.LayoutControlItem cancelLayoutControlItem;
        private DevExpress.XtraLayout.LayoutControlGroup footerLayoutControlGroup;
        private DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider uiErrorProvider;
    }
}
