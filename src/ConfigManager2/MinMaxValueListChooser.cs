/*
 * A user control for editing one setting under a chosen DataType, in one of two modes: a bounded
 * value on the first tab, or a pick from a list of allowed values on the second. Setting DataType
 * decides which tab is enabled and calls UpdateControls, which asks DataTypesUiFactory for fresh
 * min, max and value editors and has ReloadControls place them in the first tab's layout. The list
 * of allowed values lives in _values, which feeds the grid directly and the combo through
 * UpdateValuesListEdit. Value, IsValid and SetError all look at the selected tab, so callers
 * should pick the tab before reading or checking.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace LORRIVEX.Utils.ConfigManager2
{
    public partial class MinMaxValueListChooser : XtraUserControl
    {
        #region Properties

        /// <summary>
        /// Reference moment for DAYS_SINCE and SECS_SINCE, used both by the Value getter and by
        /// IsValid.
        /// </summary>
        private static readonly DateTime _defaultStartTime = new DateTime(2001, 1, 1);
        private DataTypes _dataType;
        /// <summary>
        /// The three editors are replaced on each UpdateControls call for any type except
        /// VALUE_LIST, which keeps the previous ones; the constructor's TEXT setup means they exist
        /// right after construction.
        /// </summary>
        private BaseEdit _minEdit = null;
        private BaseEdit _maxEdit = null;
        private BaseEdit _valueEdit = null;
        /// <summary>
        /// Holds what ReadOnly returns; the controls only change when the ReadOnly setter runs.
        /// </summary>
        private bool _readOnly = true;
        /// <summary>
        /// Also read by UpdateControls, so rebuilt min and max editors keep this read-only state,
        /// and by the remove handler.
        /// </summary>
        private bool _allowModifyStructure = true;
        /// <summary>
        /// Each entry wraps one string and is shown in the grid through its ValueListEntry field;
        /// AddValue blocks duplicates, but the Values setter copies entries as given.
        /// </summary>
        private readonly BindingList<EntryList> _values;

        /// <summary>
        /// The setter throws away the list and any edited values, so set DataType first and call
        /// UpdateControls afterwards with real value, min and max.
        /// </summary>
        public DataTypes DataType
        {
            get { return _dataType; }
            set
            {
                _dataType = value;
                _values.Clear();

                UpdateEnableStateTabs();
                UpdateControls("", "", "");
            }
        }

        /// <summary>
        /// Raw editor text, with none of the day or second conversion that Value applies.
        /// </summary>
        public string MinValue
        {
            get { return _minEdit.Text; }
        }

        public string MaxValue
        {
            get { return _maxEdit.Text; }
        }

        public string Value
        {
            get
            {
                var result = string.Empty;
                // Index 0 is the minimum/maximum page and 1 the values list page, the order in
                // which the tab pages are added.
                switch (tabControl.SelectedTabPageIndex)
                {
                    case 0:
                        if (_valueEdit != null)
                        {
                            var text = _valueEdit.Text;
                            DateTime date, time;
                            Color color;

                            switch (DataType)
                            {
                                case DataTypes.DAYS_SINCE:
                                    date = DateTime.Parse(text);
                                    // Stored as whole or fractional days since 2001-01-01. For
                                    // example, 2001-01-02 12:00 gives "1.5".
                                    result = (date - _defaultStartTime).TotalDays.ToString();
                                    break;
                                // Same as DAYS_SINCE but in seconds, so one day after the
                                // reference gives "86400".
                                case DataTypes.SECS_SINCE:
                                    time = DateTime.Parse(text);
                                    result = (time - _defaultStartTime).TotalSeconds.ToString();
                                    break;
                                // Written as "R,G,B", for example white gives "255,255,255", the
                                // comma form UpdateControls can read back.
                                case DataTypes.COLOR:
                                    color = (Color) _valueEdit.EditValue;
                                    result = string.Format("{0},{1},{2}", color.R, color.G, color.B);
                                    break;
                                // Gives "True" or "False", which bool.Parse in UpdateControls
                                // accepts.
                                case DataTypes.BOOLEAN:
                                    result = _valueEdit.EditValue.ToString();
                                    break;
                                default:
                                    result = text;
                                    break;
                            }
                        }
                        break;
                    case 1:
                        // On the list tab the stored value is whatever entry is selected in the
                        // combo, or empty when none is.
                        result = GetEditValue(valuesListEdit);
                        break;
                }

                return result;
            }
            // Writes the raw string to the value editor without the parsing UpdateControls does,
            // and selects it in the combo only when it is already a list entry.
            set
            {
                if (_valueEdit != null)
                {
                    _valueEdit.EditValue = value;
                }
                if (Values.Contains(value))
                {
                    valuesListEdit.Text = value;
                }
            }
        }

        /// <summary>
        /// The getter builds a new list each time, so changing it does not change the control; the
        /// setter replaces every entry, treats null as empty and then refills the combo.
        /// </summary>
        public System.Collections.Generic.IList<string> Values
        {
            get { return _values.Select(x => x.ValueListEntry).ToList(); }
            set
            {
                _values.Clear();
                if (value != null)
                {
                    foreach (var item in value)
                    {
                        _values.Add(new EntryList(item));
                    }
                }
                UpdateValuesListEdit();
            }
        }

        /// <summary>
        /// Setting true also enables both tab pages, overriding what UpdateEnableStateTabs chose;
        /// setting false leaves the pages as they are.
        /// </summary>
        public bool ReadOnly
        {
            get { return _readOnly; }
            set
            {
                _readOnly = value;
                SetReadOnlyControls(value);
                if (value)
                {
                    minMaxValueTab.PageEnabled = true;
                    valueListTab.PageEnabled = true;
                }
            }
        }

        /// <summary>
        /// Changes what Value returns, which branch IsValid checks and which editor SetError marks.
        /// </summary>
        public int SelectedTabIndex
        {
            get { return tabControl.SelectedTabPageIndex; }
            set { tabControl.SelectedTabPageIndex = value; }
        }

        public bool AllowModifyStructure
        {
            get { return _allowModifyStructure; }
            set
            {
                _allowModifyStructure = value;
                SetAllowModifyStructure(_allowModifyStructure);
            }
        }

        #endregion

        /// <summary>
        /// Each call to the remove button editor in the grid is wired here rather than in the
        /// designer.
        /// </summary>
        public MinMaxValueListChooser()
        {
            InitializeComponent();

            // Grid users may remove rows but not edit them in place; AllowNew and AllowRemove are
            // later tied to AllowModifyStructure.
            _values = new BindingList<EntryList>();
            _values.AllowEdit = false;
            _values.AllowNew = true;
            _values.AllowRemove = true;

            // Has to run after _values exists, because the DataType setter clears it; it also
            // builds the first set of editors.
            DataType = DataTypes.TEXT;

            gridControl.DataSource = _values;

            repositoryItemRemoveButton.ButtonClick += valueColumn_RemoveOnButtonClick;
        }

        /// <summary>
        /// Ignores null, empty and exact case-sensitive duplicates, so adding "A" twice leaves one
        /// entry; a new entry also appears in the combo at once.
        /// </summary>
        public void AddValue(string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                if (!_values.Any(x => x.ValueListEntry == value))
                {
                    _values.Add(new EntryList(value));
                    UpdateValuesListEdit();
                }
            }
        }

        /// <summary>
        /// Turns the value and bounds into strings, converts dates to day or second counts where
        /// needed and passes them to ValidationController.IsValid; on the list tab a value is valid
        /// only when it is one of the entries.
        /// </summary>
        public bool IsValid()
        {
            var result = false;
            var textValue = GetEditValue(_valueEdit);
            var textMin = GetEditValue(_minEdit);
            var textMax = GetEditValue(_maxEdit);

            // Clears an earlier error on the value editor before checking again.
            _valueEdit.ErrorText = string.Empty;

            switch (SelectedTabIndex)
            {
                case 0:
                    switch (DataType)
                    {
                        // Both the value and the bounds become day counts so they compare as
                        // numbers; an unreadable value becomes "0" and an unreadable bound is
                        // passed as an empty string.
                        case DataTypes.DAYS_SINCE:
                        {
                            if (ValidationController.IsValidDateTime(textValue))
                            {
                                var dateValue = DateTime.Parse(_valueEdit.Text);
                                textValue = (dateValue - _defaultStartTime).TotalDays.ToString();
                            }
                            else
                            {
                                textValue = "0";
                            }

                            if (ValidationController.IsValidDateTime(textMin))
                            {
                                var dateValue = DateTime.Parse(_minEdit.Text);
                                textMin = (dateValue - _defaultStartTime).TotalDays.ToString();
                            }
                            else
                            {
                                textMin = string.Empty;
                            }

                            if (ValidationController.IsValidDateTime(textMax))
                            {
                                var dateValue = DateTime.Parse(_maxEdit.Text);
                                textMax = (dateValue - _defaultStartTime).TotalDays.ToString();
                            }
                            else
                            {
                                textMax = string.Empty;
                            }
                            break;
                        }
                        case DataTypes.SECS_SINCE:
                        {
                            if (ValidationController.IsValidDateTime(textValue))
                            {
                                var dateValue = DateTime.Parse(_valueEdit.Text);
                                textValue = (dateValue - _defaultStartTime).TotalSeconds.ToString();
                            }
                            else
                            {
                                textValue = "0";
                            }

                            if (ValidationController.IsValidDateTime(textMin))
                            {
                                var dateValue = DateTime.Parse(_minEdit.Text);
                                textMin = (dateValue - _defaultStartTime).TotalSeconds.ToString();
                            }
                            else
                            {
                                textMin = string.Empty;
                            }

                            if (ValidationController.IsValidDateTime(textMax))
                            {
                                var dateValue = DateTime.Parse(_maxEdit.Text);
                                textMax = (dateValue - _defaultStartTime).TotalSeconds.ToString();
                            }
                            else
                            {
                                textMax = string.Empty;
                            }
                            break;
                        }
                        // Only the value is reformatted as "R,G,B", since GetEditValue gives
                        // Color's own ToString text; the bound editors are disabled for COLOR.
                        case DataTypes.COLOR:
                        {
                            var color = (Color) _valueEdit.EditValue;
                            textValue = string.Format("{0},{1},{2}", color.R, color.G, color.B);
                            break;
                        }
                    }

                    // Any exception from validation is shown as error text on the value editor,
                    // and the result stays false.
                    try
                    {
                        result = ValidationController.IsValid(DataType, textValue, textMin, textMax, true);
                        if (!result)
                        {
                            SetError("Value is not between the selected range.");
                        }
                    }
                    catch (System.Exception ex)
                    {
                        SetError(ex.Message);
                    }
                    break;
                case 1:
                    // A non-empty selection that is not in the list gives false without setting
                    // any error text.
                    if (!string.IsNullOrEmpty(valuesListEdit.Text))
                    {
                        result = Values.Contains(valuesListEdit.Text);
                    }
                    else
                    {
                        SetError("You have to select a value");
                        result = false;
                    }
                    break;
            }

            return result;
        }

        /// <summary>
        /// Text-like types get UINTEGER editors for their bounds, types with no range get disabled
        /// bound editors, and range types use their own type; any type not listed throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public void UpdateControls(string value, string min, string max)
        {
            var baseDataType = DataTypes.TEXT;
            var allowProcessDataTypes = true;

            switch (DataType)
            {
                case DataTypes.HEXTEXT:
                case DataTypes.TEXT:
                case DataTypes.PASSWORD:
                case DataTypes.HEX_STR_PASSWORD:
                    baseDataType = DataTypes.UINTEGER;
                    break;
                case DataTypes.BOOLEAN:
                case DataTypes.VALUE_LIST:
                case DataTypes.IPADDRESS:
                case DataTypes.FILEPATH:
                case DataTypes.DIRPATH:
                case DataTypes.COLOR:
                case DataTypes.REGEXPRESSION:
                    allowProcessDataTypes = false;
                    break;
                    // definir los datatypes con valor Minimo-Maximo
                case DataTypes.BYTE:
                case DataTypes.WORD:
                case DataTypes.UINTEGER:
                case DataTypes.NUMBER_STR:
                case DataTypes.DATE:
                case DataTypes.DAYS_SINCE:
                case DataTypes.SECS_SINCE:
                case DataTypes.DECIMAL:
                case DataTypes.INTEGER:
                case DataTypes.TIME:
                case DataTypes.DATETIME:
                    baseDataType = DataType;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // For VALUE_LIST no editors are built and ReloadControls is not called, so the first
            // tab keeps its earlier editors.
            if (DataType != DataTypes.VALUE_LIST)
            {
                _minEdit = DataTypesUiFactory.GetBaseEdit(baseDataType, "", "");
                _minEdit.Enabled = allowProcessDataTypes;
                // Bound editors follow AllowModifyStructure here, not ReadOnly.
                _minEdit.Properties.ReadOnly = !AllowModifyStructure;

                _maxEdit = DataTypesUiFactory.GetBaseEdit(baseDataType, "", "");
                _maxEdit.Enabled = allowProcessDataTypes;
                _maxEdit.Properties.ReadOnly = !AllowModifyStructure;

                // The value editor uses the full DataType, not the mapped base type used for the
                // bounds.
                _valueEdit = DataTypesUiFactory.GetBaseEdit(DataType, "", "");

                switch (DataType)
                {
                    case DataTypes.BOOLEAN:
                        // Empty gives false; anything else goes through bool.Parse, which accepts
                        // "true" or "False" in any case and throws on other text.
                        if (string.IsNullOrEmpty(value))
                        {
                            _valueEdit.EditValue = false;
                        }
                        else
                        {
                            _valueEdit.EditValue = bool.Parse(value);
                        }
                        break;
                    case DataTypes.COLOR:
                        // "255,0,0" becomes red; a single number is read as packed ARGB, so "-1"
                        // gives opaque white, and text that is not a number falls back to white.
                        if (value.Contains(","))
                        {
                            var c = value.Split(',');
                            _valueEdit.EditValue = Color.FromArgb(int.Parse(c[0]), int.Parse(c[1]), int.Parse(c[2]));
                        }
                        else
                        {
                            try
                            {
                                _valueEdit.EditValue = Color.FromArgb(int.Parse(value));
                            }
                            catch
                            {
                                _valueEdit.EditValue = Color.White;
                            }
                        }
                        break;
                    case DataTypes.DATE:
                    case DataTypes.DATETIME:
                        // Empty strings leave each editor at whatever value the factory gave it.
                        if (!string.IsNullOrEmpty(value))
                        {
                            _valueEdit.EditValue = DateTime.Parse(value);
                        }
                        if (!string.IsNullOrEmpty(min))
                        {
                            _minEdit.EditValue = DateTime.Parse(min);
                        }
                        if (!string.IsNullOrEmpty(max))
                        {
                            _maxEdit.EditValue = DateTime.Parse(max);
                        }
                        break;
                    default:
                        _valueEdit.EditValue = value;
                        _minEdit.EditValue = min;
                        _maxEdit.EditValue = max;

                        // Also preselects the value in the list combo when it is already an entry.
                        if (Values.Contains(value))
                        {
                            valuesListEdit.EditValue = value;
                        }
                        break;
                }

                // Puts the new editors into the first tab's layout.
                ReloadControls();
            }
        }

        /// <summary>
        /// Marks the value editor on the first tab or the list combo on the second; any other index
        /// does nothing.
        /// </summary>
        public void SetError(string errorText)
        {
            switch (SelectedTabIndex)
            {
                case 0:
                    _valueEdit.ErrorText = errorText;
                    break;
                case 1:
                    valuesListEdit.ErrorText = errorText;
                    break;
            }
        }

        /// <summary>
        /// Rebuilds the combo in list order and keeps the old selection only if it is still an
        /// entry; if "B" was selected and then removed, the combo ends up empty.
        /// </summary>
        private void UpdateValuesListEdit()
        {
            var lastValue = valuesListEdit.Text;
            valuesListEdit.Properties.Items.Clear();
            valuesListEdit.EditValue = null;

            foreach (var item in _values)
            {
                valuesListEdit.Properties.Items.Add(item.ValueListEntry);
            }

            if (_values.Any(x => x.ValueListEntry == lastValue))
            {
                valuesListEdit.Text = lastValue;
            }
        }

        private void ReloadControls()
        {
            // The first tab is selected while its layout is rebuilt, and the tab the user was on
            // is restored at the end.
            var index = tabControl.SelectedTabPageIndex;

            tabControl.SelectedTabPageIndex = 0;

            layoutControlMinMax.BeginUpdate();
            layoutControlMinMax.Clear();

            var layoutMinValue = layoutControlMinMax.AddItem(new DevExpress.XtraLayout.LayoutControlItem(new DevExpress.XtraLayout.LayoutControl(), _minEdit));
            layoutMinValue.Name = "Minimum Value:";

            var layoutMaxValue = layoutControlMinMax.AddItem(new DevExpress.XtraLayout.LayoutControlItem(new DevExpress.XtraLayout.LayoutControl(), _maxEdit));
            layoutMaxValue.Name = "Maximum Value:";

            // An empty spacer sits between the two bounds and the value editor.
            layoutControlMinMax.AddItem(new DevExpress.XtraLayout.EmptySpaceItem());

            layoutControlMinMax.AddItem("Value:", _valueEdit);

            layoutControlMinMax.EndUpdate();


            // Only TEXT, VALUE_LIST and HEXTEXT set the add-value mask; for HEXTEXT "1aF" is
            // accepted and "g" is not, and other types keep the mask last set.
            switch (DataType)
            {
                case DataTypes.TEXT:
                case DataTypes.VALUE_LIST:
                    addValueEdit.Properties.Mask.EditMask = ".*";
                    break;
                case DataTypes.HEXTEXT:
                    addValueEdit.Properties.Mask.EditMask = "[a-fA-F0-9]*";
                    break;
            }

            tabControl.SelectedTabPageIndex = index;
        }

        /// <summary>
        /// The list tab is enabled only for TEXT, HEXTEXT and VALUE_LIST, and the min/max tab is
        /// disabled only for VALUE_LIST; any other type throws.
        /// </summary>
        private void UpdateEnableStateTabs()
        {
            switch (_dataType)
            {
                case DataTypes.HEXTEXT:
                case DataTypes.TEXT:
                    minMaxValueTab.PageEnabled = true;
                    valueListTab.PageEnabled = true;
                    break;
                case DataTypes.BOOLEAN:
                case DataTypes.IPADDRESS:
                case DataTypes.FILEPATH:
                case DataTypes.DIRPATH:
                case DataTypes.COLOR:
                case DataTypes.REGEXPRESSION:
                    valueListTab.PageEnabled = false;
                    minMaxValueTab.PageEnabled = true;
                    break;
                case DataTypes.BYTE:
                case DataTypes.WORD:
                case DataTypes.UINTEGER:
                case DataTypes.NUMBER_STR:
                case DataTypes.DATE:
                case DataTypes.DAYS_SINCE:
                case DataTypes.SECS_SINCE:
                case DataTypes.DECIMAL:
                case DataTypes.PASSWORD:
                case DataTypes.HEX_STR_PASSWORD:
                case DataTypes.INTEGER:
                case DataTypes.TIME:
                case DataTypes.DATETIME:
                    valueListTab.PageEnabled = false;
                    minMaxValueTab.PageEnabled = true;
                    break;
                case DataTypes.VALUE_LIST:
                    minMaxValueTab.PageEnabled = false;
                    valueListTab.PageEnabled = true;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        #region Events

        /// <summary>
        /// Empty and duplicate text is ignored by AddValue, but the box is cleared either way.
        /// </summary>
        private void addValueEdit_AddValueOnButtonClick(object sender, ButtonPressedEventArgs e)
        {
            var edit = sender as ButtonEdit;
            if (edit != null)
            {
                AddValue(edit.Text);

                edit.Text = string.Empty;
            }
        }

        private void addValueEdit_AddValueOnKeyPress(object sender, KeyPressEventArgs e)
        {
            // '\r' is the character produced by the Enter key.
            if (e.KeyChar == '\r')
            {
                var edit = sender as ButtonEdit;
                if (edit != null)
                {
                    AddValue(edit.Text);

                    edit.Text = string.Empty;
                }
            }
        }

        /// <summary>
        /// The sender is the grid's in-cell editor, so the row is found by its text and the first
        /// matching entry is removed; nothing changes while AllowModifyStructure is false.
        /// </summary>
        private void valueColumn_RemoveOnButtonClick(object sender, ButtonPressedEventArgs e)
        {
            var edit = sender as ButtonEdit;
            if (edit != null)
            {
                var value = _values.FirstOrDefault(x => x.ValueListEntry == edit.Text);
                if (value != null)
                {
                    if (AllowModifyStructure)
                    {
                        _values.Remove(value);
                        UpdateValuesListEdit();
                    }
                }
            }
        }

        /// <summary>
        /// Affects the bounds, the grid, the add box and the list's add and remove flags, but not
        /// the value editor or the combo; since SetReadOnlyControls writes some of the same
        /// properties, the call made last decides.
        /// </summary>
        private void SetAllowModifyStructure(bool allowModifyStructure)
        {
            bool readOnly = !allowModifyStructure;

            if (_minEdit != null)
                _minEdit.Properties.ReadOnly = readOnly;

            if (_maxEdit != null)
                _maxEdit.Properties.ReadOnly = readOnly;

            ((GridView) gridControl.MainView).OptionsBehavior.ReadOnly = readOnly;

            _values.AllowRemove = allowModifyStructure;
            _values.AllowNew = allowModifyStructure;

            addValueEdit.Properties.ReadOnly = readOnly;
        }

        /// <summary>
        /// Null checks allow this to run before UpdateControls has built the editors.
        /// </summary>
        private void SetReadOnlyControls(bool value)
        {
            if (_minEdit != null)
                _minEdit.Properties.ReadOnly = value;

            if (_maxEdit != null)
                _maxEdit.Properties.ReadOnly = value;

            if (_valueEdit != null)
                _valueEdit.Properties.ReadOnly = value;

            ((GridView) gridControl.MainView).OptionsBehavior.ReadOnly = value;

            addValueEdit.Properties.ReadOnly = value;

            valuesListEdit.Properties.ReadOnly = value;
        }

        #endregion

        /// <summary>
        /// Returns an empty string when the editor or its EditValue is null, and otherwise
        /// EditValue.ToString(), so a Color becomes its ToString text rather than "R,G,B".
        /// </summary>
        private string GetEditValue(BaseEdit edit)
        {
            var result = string.Empty;
            if (edit != null)
            {
                if (edit.EditValue != null)
                {
                    result = edit.EditValue.ToString();
                }
            }
            return result;
        }
    }
}
