namespace LORRIVEX.Utils.ConfigManager2
{
    partial class MinMaxValueListChooser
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            this.tabControl = new DevExpress.XtraTab.XtraTabControl();
            this.minMaxValueTab = new DevExpress.XtraTab.XtraTabPage();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.layoutControlMinMax = new DevExpress.XtraLayout.LayoutControlGroup();
            this.valueListTab = new DevExpress.XtraTab.XtraTabPage();
            this.layoutControl2 = new DevExpress.XtraLayout.LayoutControl();
            this.valuesListEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.gridControl = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemRemoveButton = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.addValueEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.layoutControlGroupValuesList = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.valueListLayoutControl = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControl3 = new DevExpress.XtraLayout.LayoutControl();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.minMaxValueTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlMinMax)).BeginInit();
            this.valueListTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl2)).BeginInit();
            this.layoutControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.valuesListEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemRemoveButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.addValueEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupValuesList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.valueListLayoutControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl3)).BeginInit();
            this.layoutControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Location = new System.Drawing.Point(2, 2);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedTabPage = this.minMaxValueTab;
            this.tabControl.Size = new System.Drawing.Size(296, 372);
            this.tabControl.TabIndex = 0;
            this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.minMaxValueTab,
            this.valueListTab});
            // 
            // minMaxValueTab
            // 
            this.minMaxValueTab.Controls.Add(this.layoutControl1);
            this.minMaxValueTab.Name = "minMaxValueTab";
            this.minMaxValueTab.Size = new System.Drawing.Size(290, 344);
            this.minMaxValueTab.Text = "Minimum / Maximum Value";
            // 
            // layoutControl1
            // 
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(2635, 150, 250, 350);
            this.layoutControl1.Root = this.layoutControlMinMax;
            this.layoutControl1.Size = new System.Drawing.Size(290, 344);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // layoutControlMinMax
            // 
            this.layoutControlMinMax.AllowCustomizeChildren = false;
            this.layoutControlMinMax.CustomizationFormText = "layoutControlGroup1";
            this.layoutControlMinMax.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlMinMax.GroupBordersVisible = false;
            this.layoutControlMinMax.Location = new System.Drawing.Point(0, 0);
            this.layoutControlMinMax.Name = "layoutControlMinMax";
            this.layoutControlMinMax.Size = new System.Drawing.Size(290, 344);
            this.layoutControlMinMax.Text = "layoutControlMinMax";
            // 
            // valueListTab
            // 
            this.valueListTab.Controls.Add(this.layoutControl2);
            this.valueListTab.Name = "valueListTab";
            this.valueListTab.Size = new System.Drawing.Size(290, 344);
            this.valueListTab.Text = "Values List";
            // 
            // layoutControl2
            // 
            this.layoutControl2.Controls.Add(this.valuesListEdit);
            this.layoutControl2.Controls.Add(this.gridControl);
            this.layoutControl2.Controls.Add(this.addValueEdit);
            this.layoutControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl2.Location = new System.Drawing.Point(0, 0);
            this.layoutControl2.Name = "layoutControl2";
            this.layoutControl2.Root = this.layoutControlGroupValuesList;
            this.layoutControl2.Size = new System.Drawing.Size(290, 344);
            this.layoutControl2.TabIndex = 0;
            this.layoutControl2.Text = "layoutControl2";
            // 
            // valuesListEdit
            // 
            this.valuesListEdit.Location = new System.Drawing.Point(69, 312);
            this.valuesListEdit.Name = "valuesListEdit";
            this.valuesListEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.valuesListEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.valuesListEdit.Size = new System.Drawing.Size(209, 20);
            this.valuesListEdit.StyleController = this.layoutControl2;
            this.valuesListEdit.TabIndex = 7;
            // 
            // gridControl
            // 
            this.gridControl.Location = new System.Drawing.Point(12, 12);
            this.gridControl.MainView = this.gridView1;
            this.gridControl.Name = "gridControl";
            this.gridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemRemoveButton});
            this.gridControl.Size = new System.Drawing.Size(266, 270);
            this.gridControl.TabIndex = 6;
            this.gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn});
            this.gridView1.GridControl = this.gridControl;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsView.ShowColumnHeaders = false;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.OptionsView.ShowIndicator = false;
            // 
            // gridColumn
            // 
            this.gridColumn.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.gridColumn.Caption = "gridColumn";
            this.gridColumn.ColumnEdit = this.repositoryItemRemoveButton;
            this.gridColumn.FieldName = "ValueListEntry";
            this.gridColumn.Name = "gridColumn";
            this.gridColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumn.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumn.OptionsColumn.AllowMove = false;
            this.gridColumn.OptionsColumn.AllowShowHide = false;
            this.gridColumn.OptionsColumn.AllowSize = false;
            this.gridColumn.OptionsColumn.ShowCaption = false;
            this.gridColumn.OptionsFilter.AllowAutoFilter = false;
            this.gridColumn.OptionsFilter.AllowFilter = false;
            this.gridColumn.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            this.gridColumn.UnboundType = DevExpress.Data.UnboundColumnType.String;
            this.gridColumn.Visible = true;
            this.gridColumn.VisibleIndex = 0;
            // 
            // repositoryItemRemoveButton
            // 
            this.repositoryItemRemoveButton.AutoHeight = false;
            this.repositoryItemRemoveButton.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleLeft, global::LORRIVEX.Utils.ConfigurationManager.Properties.Resources.list_remove, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, "", null, null, true)});
            this.repositoryItemRemoveButton.Name = "repositoryItemRemoveButton";
            // 
            // addValueEdit
            // 
            this.addValueEdit.Location = new System.Drawing.Point(69, 286);
            this.addValueEdit.Name = "addValueEdit";
            this.addValueEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, global::LORRIVEX.Utils.ConfigurationManager.Properties.Resources.list_add, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject2, "", null, null, true)});
            this.addValueEdit.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.addValueEdit.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.addValueEdit.Size = new System.Drawing.Size(209, 22);
            this.addValueEdit.StyleController = this.layoutControl2;
            this.addValueEdit.TabIndex = 5;
            this.addValueEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.addValueEdit_AddValueOnButtonClick);
            this.addValueEdit.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.addValueEdit_AddValueOnKeyPress);
            // 
            // layoutControlGroupValuesList
            // 
            this.layoutControlGroupValuesList.CustomizationFormText = "layoutControlGroup2";
            this.layoutControlGroupValuesList.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroupValuesList.GroupBordersVisible = false;
            this.layoutControlGroupValuesList.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem4,
            this.layoutControlItem3,
            this.valueListLayoutControl});
            this.layoutControlGroupValuesList.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroupValuesList.Name = "layoutControlGroupValuesList";
            this.layoutControlGroupValuesList.Size = new System.Drawing.Size(290, 344);
            this.layoutControlGroupValuesList.Text = "layoutControlGroupValuesList";
            this.layoutControlGroupValuesList.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.addValueEdit;
            this.layoutControlItem4.CustomizationFormText = "New Value:";
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 274);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(270, 26);
            this.layoutControlItem4.Text = "New Value:";
            this.layoutControlItem4.TextSize = new System.Drawing.Size(54, 13);
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.gridControl;
            this.layoutControlItem3.CustomizationFormText = "layoutControlItem3";
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(270, 274);
            this.layoutControlItem3.Text = "layoutControlItem3";
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextToControlDistance = 0;
            this.layoutControlItem3.TextVisible = false;
            // 
            // valueListLayoutControl
            // 
            this.valueListLayoutControl.Control = this.valuesListEdit;
            this.valueListLayoutControl.CustomizationFormText = "Value:";
            this.valueListLayoutControl.Location = new System.Drawing.Point(0, 300);
            this.valueListLayoutControl.Name = "valueListLayoutControl";
            this.valueListLayoutControl.Size = new System.Drawing.Size(270, 24);
            this.valueListLayoutControl.Text = "Value:";
            this.valueListLayoutControl.TextSize = new System.Drawing.Size(54, 13);
            // 
            // layoutControl3
            // 
            this.layoutControl3.Controls.Add(this.tabControl);
            this.layoutControl3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl3.Location = new System.Drawing.Point(0, 0);
            this.layoutControl3.Name = "layoutControl3";
            this.layoutControl3.Root = this.layoutControlGroup1;
            this.layoutControl3.Size = new System.Drawing.Size(300, 376);
            this.layoutControl3.TabIndex = 1;
            this.layoutControl3.Text = "layoutControl3";
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.CustomizationFormText = "layoutControlGroup1";
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(300, 376);
            this.layoutControlGroup1.Text = "layoutControlGroup1";
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.tabControl;
            this.layoutControlItem1.CustomizationFormText = "layoutControlItem1";
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(300, 376);
            this.layoutControlItem1.Text = "layoutControlItem1";
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextToControlDistance = 0;
            this.layoutControlItem1.TextVisible = false;
            // 
            // MinMaxValueListChooser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl3);
            this.Name = "MinMaxValueListChooser";
            this.Size = new System.Drawing.Size(300, 376);
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.minMaxValueTab.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlMinMax)).EndInit();
            this.valueListTab.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl2)).EndInit();
            this.layoutControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.valuesListEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemRemoveButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.addValueEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupValuesList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.valueListLayoutControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl3)).EndInit();
            this.layoutControl3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraTab.XtraTabControl tabControl;
        private DevExpress.XtraTab.XtraTabPage valueListTab;
        private DevExpress.XtraLayout.LayoutControl layoutControl2;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupValuesList;
        private DevExpress.XtraTab.XtraTabPage minMaxValueTab;
        private DevExpress.XtraEditors.ButtonEdit addValueEdit;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraGrid.GridControl gridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemRemoveButton;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlMinMax;
        private DevExpress.XtraEditors.ComboBoxEdit valuesListEdit;
        private DevExpress.XtraLayout.LayoutControlItem valueListLayoutControl;
        private DevExpress.XtraLayout.LayoutControl layoutControl3;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
    }
}
