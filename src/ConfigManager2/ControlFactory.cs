namespace LORRIVEX.Utils.ConfigManager2
{
    using System.Globalization;
    using System.Threading;

    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Mask;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.Utils;
    public static class ControlFactory
    {
        /// <summary>
        /// Builds a standalone form editor for a value kind and applies the read-only flag to it
        /// last. IPADDRESS and any kind without a case return null, as in CreateRepositoryControl.
        /// </summary>
        public static BaseEdit CreateControl(DataTypes controlType, bool readOnly)
        {
            BaseEdit control = null;
            switch (controlType)
            {
                case DataTypes.BOOLEAN:
                    {
                        control = new CheckEdit();
                        ((control as CheckEdit)).Properties.AllowGrayed = false;
                    }
                    break;
                case DataTypes.DATE:
                    {
                        control = new DateEdit();
                        ((control as DateEdit)).Properties.EditMask = "dd.MM.yyyy";
                        ((control as DateEdit)).Properties.HighlightHolidays = true;
                        ((control as DateEdit)).Properties.ShowToday = true;
                        ((control as DateEdit)).Properties.Mask.MaskType = MaskType.DateTime;
                        ((control as DateEdit)).Properties.ShowWeekNumbers = true;
                    }
                    break;
                case DataTypes.DATETIME:
                    {
                        control = new DateEdit();
                        ((control as DateEdit)).Properties.Mask.EditMask = "g";
                        ((control as DateEdit)).Properties.Mask.UseMaskAsDisplayFormat = true;
                        ((control as DateEdit)).Properties.Mask.MaskType = MaskType.DateTime;
                        ((control as DateEdit)).Properties.HighlightHolidays = true;
                        ((control as DateEdit)).Properties.ShowToday = true;
                        ((control as DateEdit)).Properties.ShowWeekNumbers = true;
                    }
                    break;
                case DataTypes.DECIMAL:
                    {
                        control = new SpinEdit();
                        ((control as SpinEdit)).Properties.TextEditStyle = TextEditStyles.Standard;
                        ((control as SpinEdit)).Properties.IsFloatValue = true;
                        ((control as SpinEdit)).Properties.Mask.UseMaskAsDisplayFormat = true;
                        ((control as SpinEdit)).Properties.EditMask = "########0.00";
                        
                    }
                    break;
                case DataTypes.INTEGER:
                    {
                        control = new SpinEdit();
                        ((control as SpinEdit)).Properties.EditMask = "##########0";
                        ((control as SpinEdit)).Properties.TextEditStyle = TextEditStyles.Standard;
                        ((control as SpinEdit)).Properties.IsFloatValue = false;
                    }
                    break;
                case DataTypes.IPADDRESS:
                    break;
                case DataTypes.TIME:
                    {
                        control = new TimeEdit();
                        ((control as TimeEdit)).Properties.EditMask = "HH:mm:ss";
                    }
                    break;
                case DataTypes.UINTEGER:
                    {
                        control = new SpinEdit();
                        ((control as SpinEdit)).Properties.EditMask = "##########0";
                        ((control as SpinEdit)).Properties.TextEditStyle = TextEditStyles.Standard;
                        ((control as SpinEdit)).Properties.IsFloatValue = false;
                    }
                    break;
                default:
                    break;
            }
            // Read-only is set once here, after the switch, so every branch that made a control
            // shares the same handling.
            if (control != null)
                control.Properties.ReadOnly = readOnly;
            return control;
        }
        /// <summary>
        /// Builds a grid cell editor for a value kind. IPADDRESS and any kind without a case return
        /// null, so callers must handle null.
        /// </summary>
        public static RepositoryItem CreateRepositoryControl(DataTypes controlType, bool readOnly)
        {
            RepositoryItem control = null;
            switch (controlType)
            {
                case DataTypes.BOOLEAN:
                    {
                        control = new RepositoryItemCheckEdit();
                        ((control as RepositoryItemCheckEdit)).AllowGrayed = false;
                        // Each branch sets ReadOnly itself because nothing after the switch
                        // touches the item.
                        control.ReadOnly = readOnly;
                    }
                    break;
                case DataTypes.DATE:
                    {
                        control = new RepositoryItemDateEdit();
                        ((control as RepositoryItemDateEdit)).EditMask = "dd.MM.yyyy";
                        ((control as RepositoryItemDateEdit)).HighlightHolidays = true;
                        ((control as RepositoryItemDateEdit)).ShowToday = true;
                        ((control as RepositoryItemDateEdit)).ShowWeekNumbers = true;
                        control.ReadOnly = readOnly;
                    }
                    break;
                case DataTypes.DATETIME:
                    {
                        // Date and time together use the short "g" pattern, and the mask doubles
                        // as the display format.
                        control = new RepositoryItemDateEdit();
                        ((control as RepositoryItemDateEdit)).Mask.EditMask = "g";
                        ((control as RepositoryItemDateEdit)).Mask.UseMaskAsDisplayFormat = true;
                        ((control as RepositoryItemDateEdit)).HighlightHolidays = true;
                        ((control as RepositoryItemDateEdit)).ShowToday = true;
                        ((control as RepositoryItemDateEdit)).ShowWeekNumbers = true;
                        control.ReadOnly = readOnly;
                        ((control as RepositoryItemDateEdit)).Mask.Culture = Thread.CurrentThread.CurrentUICulture;
                        // The edit format, unlike the typing mask, is fixed to the en-US "G"
                        // pattern. For example, 3 March 2021 14:05:00 is written as 3/3/2021
                        // 2:05:00 PM whatever the UI language.
                        var editFormat = control.EditFormat;
                        editFormat.FormatType = FormatType.None;
                        editFormat.FormatString = "G";
                        editFormat.Format = CultureInfo.CreateSpecificCulture("en-US").DateTimeFormat;
                    }
                    break;
                case DataTypes.TIME:
                    {
                        control = new RepositoryItemTimeEdit();
                        ((control as RepositoryItemTimeEdit)).EditMask = "HH:mm:ss";
                        control.ReadOnly = readOnly;
                    }
                    break;
                case DataTypes.DECIMAL:
                    {
                        // The mask allows up to nine integer digits and always shows two decimals,
                        // so 5 displays as 5.00.
                        control = new RepositoryItemSpinEdit();
                        ((control as RepositoryItemSpinEdit)).TextEditStyle = TextEditStyles.Standard;
                        ((control as RepositoryItemSpinEdit)).IsFloatValue = true;
                        ((control as RepositoryItemSpinEdit)).Mask.UseMaskAsDisplayFormat = true;
                        ((control as RepositoryItemSpinEdit)).EditMask = "########0.00";
                        control.ReadOnly = readOnly;
                        ((control as RepositoryItemSpinEdit)).MaxValue = decimal.MaxValue;
                        ((control as RepositoryItemSpinEdit)).MinValue = decimal.MinValue;
                        ((control as RepositoryItemSpinEdit)).Mask.Culture = ConfigManager2.DeviceCulture;
                    }
                    break;
                case DataTypes.INTEGER:
                    {
                        // With IsFloatValue false the spinner holds whole numbers only. The mask
                        // allows up to eleven digits.
                        control = new RepositoryItemSpinEdit();
                        ((control as RepositoryItemSpinEdit)).EditMask = "##########0";
                        ((control as RepositoryItemSpinEdit)).TextEditStyle = TextEditStyles.Standard;
                        ((control as RepositoryItemSpinEdit)).IsFloatValue = false;
                        control.ReadOnly = readOnly;
                        ((control as RepositoryItemSpinEdit)).MaxValue = int.MaxValue;
                        ((control as RepositoryItemSpinEdit)).MinValue = int.MinValue;
                    }
                    break;
                case DataTypes.UINTEGER:
                    {
                        // This matches the INTEGER setup but leaves MinValue and MaxValue at their
                        // defaults, so negative numbers are not ruled out here.
                        control = new RepositoryItemSpinEdit();
                        ((control as RepositoryItemSpinEdit)).EditMask = "##########0";
                        ((control as RepositoryItemSpinEdit)).TextEditStyle = TextEditStyles.Standard;
                        ((control as RepositoryItemSpinEdit)).IsFloatValue = false;
                        control.ReadOnly = readOnly;
                    }
                    break;
                case DataTypes.IPADDRESS:
                    break;
                default:
                    break;
            }
            return control;
        }
    }
}
