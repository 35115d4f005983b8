/*
 * A dialog for editing one configuration item. form_Load copies the passed item, or a default TEXT
 * item, into a working copy. It then fills the data-type combo from the configuration type and
 * loads name, description, ids and values into the editors and the min/max/value-list chooser. OK
 * validates the name, the GID for JSON configurations and the chooser, then writes the editors
 * into ConfigurationItem and closes with DialogResult.OK; Cancel closes without writing. JSON
 * configurations force read-only and turn structure edits off, whatever the caller passes.
 */
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.ViewInfo;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace LORRIVEX.Utils.ConfigManager2
{
    public partial class formConfigurationItemEditor : XtraForm
    {
        private bool _readonly = false;
        private readonly ConfigurationType _configType;

        #region properties
        /// <summary>
        /// The item the dialog edits; it is written only by okButton_Click, and form_Load replaces
        /// a null with a default item.
        /// </summary>
        public ConfigurationItemInfo ConfigurationItem { get; set; } = null;

        /// <summary>
        /// For JSON configurations the stored value is always true, whatever was assigned, and
        /// every editor is updated through SetReadOnly.
        /// </summary>
        public bool ReadOnly
        {
            get
            {
                return _readonly;
            }
            set
            {
                if (_configType == ConfigurationType.JSON)
                {
                    _readonly = true;
                }
                else
                {
                    _readonly = value;
                }
                SetReadOnly(_readonly);
            }
        }

        /// <summary>
        /// For JSON configurations the stored value is always false. SetReadOnly and
        /// SetAllowModifyStructure write the same editor ReadOnly flags, so whichever setter runs
        /// last decides those editors' state.
        /// </summary>
        public bool AllowModifyStructure
        {
            get
            {
                return _allowModifyStructure;
            }
            set
            {
                if (_configType == ConfigurationType.JSON)
                {
                    _allowModifyStructure = false;
                }
                else
                {
                    _allowModifyStructure = value;
                }
                SetAllowModifyStructure(_allowModifyStructure);
            }
        }

        public DataTypes DataType
        {
            get
            {
                // Enum.Parse throws when the combo text is empty or not a DataTypes member name,
                // so this is only usable once form_Load has filled the combo and set its text.
                return (DataTypes)Enum.Parse(typeof(DataTypes), dataTypeEdit.Text);
            }
        }
        #endregion

        /// <summary>
        /// Working copy built in form_Load; it stays null until Load runs.
        /// </summary>
        private ConfigurationItemInfo _tempItemInfo = null;

        private bool _allowModifyStructure = true;

        public formConfigurationItemEditor(bool readOnly, ConfigurationType type)
        {
            InitializeComponent();
            Initialize();
            // _configType must be set before the ReadOnly setter runs, because the setter checks
            // it to decide whether to force read-only.
            _configType = type;
            ReadOnly = readOnly;
            // The ReadOnly setter already forced true here; AllowModifyStructure needs the
            // explicit false because its field starts as true.
            if (_configType == ConfigurationType.JSON)
            {
                AllowModifyStructure = false;
                ReadOnly = true;
            }
        }

        private void Initialize()
        {
            // The spin ranges 0..uint.MaxValue match the uint.Parse calls that write Uid and
            // HelpTextId on OK.
            idEdit.Properties.MinValue = 0;
            idEdit.Properties.MaxValue = uint.MaxValue;
            helpEdit.Properties.MinValue = 0;
            helpEdit.Properties.MaxValue = uint.MaxValue;
        }

        #region control<->item logic
        private void FillControlsWithValues()
        {
            nameEdit.Text = _tempItemInfo.DisplayName;
            descriptionEdit.Text = _tempItemInfo.Description;
            idEdit.Text = _tempItemInfo.Uid.ToString();
            helpEdit.Text = _tempItemInfo.HelpTextId.ToString();
            dataTypeEdit.Text = _tempItemInfo.DataType.ToString();
            minMaxValueListChooser.DataType = _tempItemInfo.DataType;
            // The chooser receives the data type first, then each list value, then the current,
            // min and max values.
            foreach (var val in _tempItemInfo.Values)
            {
                minMaxValueListChooser.AddValue(val);
            }
            minMaxValueListChooser.UpdateControls(_tempItemInfo.Value, _tempItemInfo.MinValue, _tempItemInfo.MaxValue);
        }

        private void FillDataTypeEdit()
        {
            var items = dataTypeEdit.Properties.Items;
            // Clearing first keeps a second fill from duplicating entries.
            items.Clear();
            items.AddRange(_configType.GetDataTypes());
        }
        #endregion

        private void SetAllowModifyStructure(bool allowModifyStructure)
        {
            var readOnly = !allowModifyStructure;
            nameEdit.Properties.ReadOnly = readOnly;
            descriptionEdit.Properties.ReadOnly = readOnly;
            idEdit.Properties.ReadOnly = readOnly;
            gidEdit.Properties.ReadOnly = readOnly;
            dataTypeEdit.Properties.ReadOnly = readOnly;
            helpEdit.Properties.ReadOnly = readOnly;
            minMaxValueListChooser.AllowModifyStructure = allowModifyStructure;
        }

        private void SetReadOnly(bool readOnly)
        {
            nameEdit.Properties.ReadOnly = readOnly;
            descriptionEdit.Properties.ReadOnly = readOnly;
            idEdit.Properties.ReadOnly = readOnly;
            helpEdit.Properties.ReadOnly = readOnly;
            dataTypeEdit.Properties.ReadOnly = readOnly;
            minMaxValueListChooser.ReadOnly = readOnly;
            gidEdit.Properties.ReadOnly = readOnly;
        }

        private void form_Load(object sender, EventArgs e)
        {
            if (ConfigurationItem == null)
            {
                //default item information if no info was passed
                ConfigurationItem = new ConfigurationItemInfo()
                {
                    DisplayName = "NewConfigItem",
                    Description = "NewConfigItem",
                    DataType = DataTypes.TEXT
                };
            }

            // Copies every field into a separate object, so the data-type handler and chooser
            // setup can work on it while ConfigurationItem waits for OK.
            _tempItemInfo = new ConfigurationItemInfo()
            {
                DataType = ConfigurationItem.DataType,
                ValuesList = ConfigurationItem.ValuesList,
                Value = ConfigurationItem.Value,
                Uid = ConfigurationItem.Uid,
                Type = ConfigurationItem.Type,
                ReadOnly = ConfigurationItem.ReadOnly,
                MinValue = ConfigurationItem.MinValue,
                MaxValue = ConfigurationItem.MaxValue,
                HelpTextId = ConfigurationItem.HelpTextId,
                Gid = ConfigurationItem.Gid,
                ElementName = ConfigurationItem.ElementName,
                DisplayName = ConfigurationItem.DisplayName,
                Description = ConfigurationItem.Description
            };

            if (_configType == ConfigurationType.JSON)
            {
                // The GID row is hidden in the designer and shown only for JSON. A Gid of {10, 20}
                // becomes the text "10,20".
                gidLayoutControlItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                if (ConfigurationItem.Gid != null)
                    gidEdit.Text = string.Join<byte>(",", ConfigurationItem.Gid);
            }
            // The combo is filled before FillControlsWithValues sets its text to the item's data
            // type.
            FillDataTypeEdit();
            FillControlsWithValues();
            // Items that have list values open on the list tab (1); otherwise the chooser stays on
            // the min/max tab (0) set in the designer.
            if (_tempItemInfo.Values.Count > 0)
            {
                minMaxValueListChooser.SelectedTabIndex = 1;
            }
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            uiErrorProvider.ClearErrors();
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Close();
        }

        private void dataTypeEdit_SelectedValueChanged(object sender, EventArgs e)
        {
            // Keeps the working copy and the chooser on the type chosen in the combo.
            _tempItemInfo.DataType = DataType;
            minMaxValueListChooser.DataType = _tempItemInfo.DataType;
        }

        private void descriptionEdit_TextChanged(object sender, EventArgs e)
        {
            var edit = sender as MemoEdit;
            if (edit != null)
            {
                // Measures the text's height at the memo's text-area width and converts it to
                // outer bounds with the border painter. If the result is taller than the control,
                // a vertical scrollbar is shown; otherwise it is removed.
                var vi = edit.GetViewInfo() as MemoEditViewInfo;
                using (var gInfo = new GraphicsCache(edit.CreateGraphics()))
                {
                    var info = (IHeightAdaptable)vi;
                    if (info != null)
                    {
                        var height = info.CalcHeight(gInfo, vi.MaskBoxRect.Width);
                        var args = new ObjectInfoArgs();
                        args.Bounds = new System.Drawing.Rectangle(0, 0, vi.ClientRect.Width, height);
                        var rectangle = vi.BorderPainter.CalcBoundsByClientRectangle(args);
                        edit.Properties.ScrollBars = rectangle.Height > edit.Height ? ScrollBars.Vertical : ScrollBars.None;
                    }
                }
            }
        }

        private void nameEdit_Validating(object sender, CancelEventArgs e)
        {
            var edit = sender as TextEdit;
            if (edit != null)
            {
                // An empty name cancels the focus change and shows the editor's own error text; a
                // name of only spaces passes.
                if (string.IsNullOrEmpty(edit.Text))
                {
                    e.Cancel = true;
                    edit.ErrorText = "The name can't be empty";
                }
            }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // Errors are collected in uiErrorProvider, and HasErrors later decides whether
            // anything is written.
            uiErrorProvider.ClearErrors();
            if (string.IsNullOrEmpty(nameEdit.Text))
            {
                uiErrorProvider.SetError(nameEdit, "The name can't be empty.");
            }
            if (_configType == ConfigurationType.JSON)
            {
                if (string.IsNullOrEmpty(gidEdit.Text))
                {
                    uiErrorProvider.SetError(gidEdit, "A GID is needed.");
                }
                else if (gidEdit.Text.Split(',').Any(part => !byte.TryParse(part, out _)))
                {
                    uiErrorProvider.SetError(gidEdit, "The GID must be numbers from 0 to 255, separated by commas.");
                }
            }
            // When the chooser reports invalid input, the dialog stays open and nothing is
            // written.
            if (minMaxValueListChooser.IsValid())
            {
                if (!uiErrorProvider.HasErrors)
                {
                    ConfigurationItem.DisplayName   = nameEdit        .Text;
                    // The name entered fills both DisplayName and ElementName.
                    ConfigurationItem.ElementName   = nameEdit        .Text;
                    ConfigurationItem.Description   = descriptionEdit .Text;
                    ConfigurationItem.Uid           = uint.Parse(idEdit.Text);
                    ConfigurationItem.HelpTextId    = uint.Parse(helpEdit.Text);
                    if (_configType == ConfigurationType.JSON)
                    {
                        var gidList = new System.Collections.Generic.List<byte>();
                        // Each part was checked above to be a number 0..255, so it fits byte.Parse.
                        foreach (var item in gidEdit.Text.Split(','))
                        {
                            gidList.Add(byte.Parse(item));
                        }
                        ConfigurationItem.Gid = gidList.ToArray();
                    }
                    ConfigurationItem.DataType = DataType;
                    // The list is emptied first. Tab 0 writes min/max and leaves the list empty;
                    // tab 1 refills the list and leaves min/max as they were. Any other tab index
                    // writes neither.
                    ConfigurationItem.Values.Clear();
                    switch (minMaxValueListChooser.SelectedTabIndex)
                    {
                        case 0:
                            ConfigurationItem.MaxValue = minMaxValueListChooser.MaxValue;
                            ConfigurationItem.MinValue = minMaxValueListChooser.MinValue;
                            break;
                        case 1:
                            foreach (string value in minMaxValueListChooser.Values)
                            {
                                ConfigurationItem.Values.Add(value);
                            }
                            break;
                    }

                    // The chooser's current value is written whichever tab is selected.
                    ConfigurationItem.Value = minMaxValueListChooser.Value;

                    // The error provider is cleared before closing with OK.
                    uiErrorProvider.ClearErrors();
                    DialogResult = System.Windows.Forms.DialogResult.OK;
                    Close();
                }
            }
        }
    }
}
