/*
 * Turns a DataTypes value into a configured DevExpress editor. CreateControl builds a standalone
 * BaseEdit for forms. CreateRepositoryControl builds a RepositoryItem, the editor settings that
 * DevExpress containers such as grids use for in-place editing. Both switches apply the same mask
 * per kind, so a value looks alike in either place, and the repository version also adds numeric
 * ranges and cultures. Kinds without a case, IPADDRESS among them, yield null, so callers must
 * check before use. Neither method keeps state, and the decimal repository item reads
 * DeviceCulture from ConfigManager2 when it is created.
 */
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
                        var checkEdit = new CheckEdit();
                        control = checkEdit;
                        // Disables the third, indeterminate state so the box holds only checked or
                        // unchecked, matching a plain boolean.
                        checkEdit.Properties.AllowGrayed = false;
                    }
                    break;
                case DataTypes.DATE:
                    {
                        var dateEdit = new DateEdit();
                        control = dateEdit;
                        // Shows day, month and four-digit year separated by dots as a fixed
                        // pattern, whatever the machine's date order.
                        dateEdit.Properties.EditMask = "dd.MM.yyyy";
                        dateEdit.Properties.HighlightHolidays = true;
                        dateEdit.Properties.ShowToday = true;
                        dateEdit.Properties.Mask.MaskType = MaskType.DateTime;
                        dateEdit.Properties.ShowWeekNumbers = true;
                    }
                    break;
                case DataTypes.DATETIME:
                    {
                        var dateEdit = new DateEdit();
                        control = dateEdit;
                        // "g" is the standard short date plus short time pattern, so its layout
                        // follows the culture in effect rather than a fixed order.
                        dateEdit.Properties.Mask.EditMask = "g";
                        dateEdit.Properties.Mask.UseMaskAsDisplayFormat = true;
                        dateEdit.Properties.Mask.MaskType = MaskType.DateTime;
                        dateEdit.Properties.HighlightHolidays = true;
                        dateEdit.Properties.ShowToday = true;
                        dateEdit.Properties.ShowWeekNumbers = true;
                    }
                    break;
                case DataTypes.DECIMAL:
                    {
                        var spinEdit = new SpinEdit();
                        control = spinEdit;
                        spinEdit.Properties.TextEditStyle = TextEditStyles.Standard;
                        spinEdit.Properties.IsFloatValue = true;
                        spinEdit.Properties.Mask.UseMaskAsDisplayFormat = true;
                        // Allows up to nine integer digits and exactly two decimals; with the mask
                        // also used for display, 12.5 is shown as 12.50.
                        spinEdit.Properties.EditMask = "########0.00";
                        
                    }
                    break;
                case DataTypes.INTEGER:
                    {
                        var spinEdit = new SpinEdit();
                        control = spinEdit;
                        // Up to eleven digits with no fraction, and IsFloatValue false keeps the
                        // value an integer.
                        spinEdit.Properties.EditMask = "##########0";
                        spinEdit.Properties.TextEditStyle = TextEditStyles.Standard;
                        spinEdit.Properties.IsFloatValue = false;
                    }
                    break;
                // No editor is built for IP addresses; the null result skips the read-only step
                // below.
                case DataTypes.IPADDRESS:
                    break;
                case DataTypes.TIME:
                    {
                        var timeEdit = new TimeEdit();
                        control = timeEdit;
                        // Hours in 24-hour form with minutes and seconds, e.g. 14:05:09.
                        timeEdit.Properties.EditMask = "HH:mm:ss";
                    }
                    break;
                case DataTypes.UINTEGER:
                    {
                        var spinEdit = new SpinEdit();
                        control = spinEdit;
                        spinEdit.Properties.EditMask = "##########0";
                        spinEdit.Properties.TextEditStyle = TextEditStyles.Standard;
                        spinEdit.Properties.IsFloatValue = false;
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
        /// Builds the grid-style counterpart of CreateControl with the same masks per kind, but
        /// sets ReadOnly inside each branch and adds ranges and cultures; IPADDRESS and unhandled
        /// kinds return null.
        /// </summary>
        public static RepositoryItem CreateRepositoryControl(DataTypes controlType, bool readOnly)
        {
            RepositoryItem control = null;
            switch (controlType)
            {
                case DataTypes.BOOLEAN:
                    {
                        var checkEdit = new RepositoryItemCheckEdit();
                        control = checkEdit;
                        checkEdit.AllowGrayed = false;
                        control.ReadOnly = readOnly;
                    }
                    break;
                case DataTypes.DATE:
                    {
                        var dateEdit = new RepositoryItemDateEdit();
                        control = dateEdit;
                        dateEdit.EditMask = "dd.MM.yyyy";
                        dateEdit.HighlightHolidays = true;
                        dateEdit.ShowToday = true;
                        dateEdit.ShowWeekNumbers = true;
                        control.ReadOnly = readOnly;
                    }
                    break;
                case DataTypes.DATETIME:
                    {
                        var dateEdit = new RepositoryItemDateEdit();
                        control = dateEdit;
                        dateEdit.Mask.EditMask = "g";
                        dateEdit.Mask.UseMaskAsDisplayFormat = true;
                        dateEdit.HighlightHolidays = true;
                        dateEdit.ShowToday = true;
                        dateEdit.ShowWeekNumbers = true;
                        control.ReadOnly = readOnly;
                        // The input mask follows the current UI thread culture, so typing under
                        // "g" uses that culture's date and time order.
                        dateEdit.Mask.Culture = Thread.CurrentThread.CurrentUICulture;
                        // EditFormat is configured apart from the mask: pattern "G" (short date
                        // with long time) formatted by the en-US date-time rules, independent of
                        // the UI culture used by the mask.
                        var editFormat = control.EditFormat;
                        editFormat.FormatType = FormatType.None;
                        editFormat.FormatString = "G";
                        editFormat.Format = CultureInfo.CreateSpecificCulture("en-US").DateTimeFormat;
                    }
                    break;
                case DataTypes.TIME:
                    {
                        var timeEdit = new RepositoryItemTimeEdit();
                        control = timeEdit;
                        // Same 24-hour hours, minutes and seconds pattern as the standalone
                        // TimeEdit.
                        timeEdit.EditMask = "HH:mm:ss";
                        control.ReadOnly = readOnly;
                    }
                    break;
                case DataTypes.DECIMAL:
                    {
                        var spinEdit = new RepositoryItemSpinEdit();
                        control = spinEdit;
                        spinEdit.TextEditStyle = TextEditStyles.Standard;
                        spinEdit.IsFloatValue = true;
                        spinEdit.Mask.UseMaskAsDisplayFormat = true;
                        spinEdit.EditMask = "########0.00";
                        control.ReadOnly = readOnly;
                        // Sets the spin limits to the full decimal range, so any decimal value
                        // fits.
                        spinEdit.MaxValue = decimal.MaxValue;
                        spinEdit.MinValue = decimal.MinValue;
                        // Separators in the mask follow DeviceCulture rather than the UI culture,
                        // so the decimal point matches that culture's convention.
                        spinEdit.Mask.Culture = ConfigManager2.DeviceCulture;
                    }
                    break;
                case DataTypes.INTEGER:
                    {
                        var spinEdit = new RepositoryItemSpinEdit();
                        control = spinEdit;
                        spinEdit.EditMask = "##########0";
                        spinEdit.TextEditStyle = TextEditStyles.Standard;
                        spinEdit.IsFloatValue = false;
                        control.ReadOnly = readOnly;
                        // Limits the spin range to Int32, e.g. values above 2147483647 cannot be
                        // entered.
                        spinEdit.MaxValue = int.MaxValue;
                        spinEdit.MinValue = int.MinValue;
                    }
                    break;
                case DataTypes.UINTEGER:
                    {
                        var spinEdit = new RepositoryItemSpinEdit();
                        control = spinEdit;
                        spinEdit.EditMask = "##########0";
                        spinEdit.TextEditStyle = TextEditStyles.Standard;
                        spinEdit.IsFloatValue = false;
                        // No MinValue or MaxValue is set for this kind, unlike INTEGER, so the
                        // range is whatever the spin item allows by itself.
                        control.ReadOnly = readOnly;
                    }
                    break;
                // IP addresses get no repository item, as in CreateControl; the caller receives
                // null.
                case DataTypes.IPADDRESS:
                    break;
                default:
                    break;
            }
            return control;
        }
    }
}
