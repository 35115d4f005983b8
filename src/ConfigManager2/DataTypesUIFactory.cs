/*
 * Builds DevExpress editors for configuration values by their DataTypes kind, either as repository
 * items for in-place editing or as standalone BaseEdit controls. GetRepositoryItem builds a combo
 * box when the item lists fixed values. Otherwise it dispatches on the data type to a
 * Generate…Item method. GetBaseEdit dispatches on the same types, builds the repository item first
 * and copies its range and mask settings into a new control. Min and max arrive as strings:
 * numeric types parse them as bounds, text types turn them into a regex length quantifier, hex
 * types double them into digit counts, and date types turn them into a date range. Text-based
 * editors with a minimum length get a handler that refuses blank input, and path editors get
 * button handlers that open file or folder dialogs.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;

namespace LORRIVEX.Utils.ConfigManager2
{
    public static class DataTypesUiFactory
    {
        /// <summary>
        /// Regex for one decimal octet from 0 to 255. The first branch takes one to three digits
        /// starting with 0 or 1 (0–199, leading zeros allowed, e.g. 007), the second 200–249 and
        /// the third 250–255. GenerateIpAddressEditItem joins it four times.
        /// </summary>
        public const string ByteMask = @"(([01]?[0-9]?[0-9])|(2[0-4][0-9])|(25[0-5]))";
        /// <summary>
        /// Escaped dot, so the IP mask matches a literal period rather than any character.
        /// </summary>
        private const string _dot = @"\.";

        /// <summary>
        /// A non-empty Values list wins over DataType. For example, a TEXT item with values "A" and
        /// "B" becomes a combo with those two entries in list order. Without values it defers to
        /// the type-based overload with the item's bounds.
        /// </summary>
        public static RepositoryItem GetRepositoryItem(ConfigurationItemInfo itemInfo)
        {
            RepositoryItem item = null;

            if (itemInfo.Values.Count > 0)
            {
                var comboItem = new RepositoryItemImageComboBox();

                foreach (string value in itemInfo.Values)
                {
                    // Each value becomes its own entry in list order; duplicates are added as
                    // given.
                    comboItem.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(value));
                }

                item = comboItem;
                // ReadOnly is copied in both branches, so the flag holds whichever editor kind is
                // chosen.
                item.ReadOnly = itemInfo.ReadOnly;
            }
            else
            {
                item = GetRepositoryItem(itemInfo.DataType, itemInfo.MinValue, itemInfo.MaxValue);
                // VALUE_LIST without values and unknown types have no item; the caller gets null.
                if (item != null)
                {
                    item.ReadOnly = itemInfo.ReadOnly;
                }
            }

            return item;
        }
        
        /// <summary>
        /// Maps a data type to a repository item with no ReadOnly handling; that is applied by the
        /// ConfigurationItemInfo overload.
        /// </summary>
        public static RepositoryItem GetRepositoryItem(DataTypes type, string minValue = "", string maxValue = "")
        {
            RepositoryItem item = null;

            // A bound of "0" means no bound. Blanking it lets each generator fall back to its own
            // default: UINTEGER with max "0" gets UInt32.MaxValue, and TEXT with min "0" and max
            // "8" gets the quantifier {0,8} with no not-empty check.
            if (minValue == "0")
            {
                minValue = string.Empty;
            }

            if (maxValue == "0")
            {
                maxValue = string.Empty;
            }
            
            switch (type)
            {
                case DataTypes.UINTEGER:
                    item = GenerateUIntSpinItem(minValue, maxValue);
                    break;
                case DataTypes.BOOLEAN:
                    item = GenerateCheckEditItem();
                    break;
                case DataTypes.HEXTEXT:
                    item = GenerateHexItemTextEdit(minValue, maxValue);
                    break;
                case DataTypes.TEXT:
                    item = GenerateTextEditItem(minValue, maxValue);
                    break;
                case DataTypes.DATE:
                    item = GenerateDateItem(minValue, maxValue);
                    break;
                case DataTypes.IPADDRESS:
                    item = GenerateIpAddressEditItem();
                    break;
                case DataTypes.DECIMAL:
                    item = GenerateDecimalRangeItem(minValue, maxValue);
                    break;
                case DataTypes.HEX_STR_PASSWORD:
                    item = GenerateHexStringPasswordItem(minValue, maxValue);
                    break;
                case DataTypes.PASSWORD:
                    item = GeneratePasswordItem(minValue, maxValue);
                    break;
                case DataTypes.BYTE:
                    item = GenerateByteItem(minValue, maxValue);
                    break;
                case DataTypes.WORD:
                    item = GenerateWordItem(minValue, maxValue);
                    break;
                case DataTypes.NUMBER_STR:
                    item = GenerateStringNumber(minValue, maxValue);
                    break;
                case DataTypes.DAYS_SINCE:
                    item = GenerateDaySinceItem(minValue, maxValue);
                    break;
                case DataTypes.SECS_SINCE:
                    item = GenerateSecondsSinceItem(minValue, maxValue);
                    break;
                // VALUE_LIST needs the Values list, which only the ConfigurationItemInfo overload
                // reads, so here it yields null.
                case DataTypes.VALUE_LIST:
                    break;
                case DataTypes.INTEGER:
                    item = GenerateIntegerItem(minValue, maxValue);
                    break;
                case DataTypes.TIME:
                    item = GenerateTimeRangeItem(minValue, maxValue);
                    break;
                case DataTypes.DATETIME:
                    item = GenerateDateTimeItem(minValue, maxValue);
                    break;
                case DataTypes.FILEPATH:
                    item = GenerateFileDialogItem();
                    break;
                case DataTypes.DIRPATH:
                    item = GenerateDirectoryDialogItem();
                    break;
                // Color and regular-expression items take no bounds at all.
                case DataTypes.COLOR:
                    item = new RepositoryItemColorPickEdit();
                    break;
                case DataTypes.REGEXPRESSION:
                    item = new RepositoryItemTextEdit();
                    break;
            }

            return item;
        }
        
        /// <summary>
        /// Unlike GetRepositoryItem, the Values list and the ReadOnly flag are not used here, so a
        /// value-list item with no type-based editor gives null.
        /// </summary>
        public static BaseEdit GetBaseEdit(ConfigurationItemInfo info)
        {
            return GetBaseEdit(info.DataType, info.MinValue, info.MaxValue);
        }
        
        /// <summary>
        /// Builds the control by first creating the matching repository item and then copying its
        /// settings across. Types with no case throw ArgumentOutOfRangeException, while VALUE_LIST
        /// returns null.
        /// </summary>
        public static BaseEdit GetBaseEdit(DataTypes type, string minValue = "", string maxValue = "")
        {
            BaseEdit item = null;

            // A positive min turns on the not-empty check for the text-based editors below. An
            // empty, null or "0" min leaves it off, as in GenerateTextEditItem.
            var withEmptyValidation = !string.IsNullOrEmpty(minValue) && minValue != "0";

            // The blanking must follow the flag computation above, which reads the original min.
            if (minValue == "0")
            {
                minValue = string.Empty;
            }

            if (maxValue == "0")
            {
                maxValue = string.Empty;
            }

            switch (type)
            {
                case DataTypes.UINTEGER:
                    item = GenerateSpinEdit(GenerateUIntSpinItem(minValue, maxValue));
                    break;
                case DataTypes.BOOLEAN:
                    item = GenerateCheckEdit();
                    break;
                case DataTypes.HEXTEXT:
                    item = GenerateTextEdit(GenerateHexItemTextEdit(minValue, maxValue), withEmptyValidation);
                    break;
                case DataTypes.TEXT:
                    item = GenerateTextEdit(GenerateTextEditItem(minValue, maxValue), withEmptyValidation);
                    break;
                case DataTypes.DATE:
                    item = GenerateDateEdit(GenerateDateItem(minValue, maxValue));
                    break;
                case DataTypes.IPADDRESS:
                    // The IP editor never gets the not-empty check, whatever min was passed.
                    item = GenerateTextEdit(GenerateIpAddressEditItem(), false);
                    break;
                case DataTypes.DECIMAL:
                    item = GenerateDecimalRangeEdit(GenerateDecimalRangeItem(minValue, maxValue));
                    break;
                case DataTypes.HEX_STR_PASSWORD:
                    item = GenerateTextEdit(GenerateHexStringPasswordItem(minValue, maxValue), withEmptyValidation);
                    break;
                case DataTypes.PASSWORD:
                    item = GeneratePasswordEdit(GeneratePasswordItem(minValue, maxValue), withEmptyValidation);
                    break;
                case DataTypes.BYTE:
                    item = GenerateSpinEdit(GenerateByteItem(minValue, maxValue));
                    break;
                case DataTypes.WORD:
                    item = GenerateSpinEdit(GenerateWordItem(minValue, maxValue));
                    break;
                case DataTypes.NUMBER_STR:
                    item = GenerateTextEdit(GenerateStringNumber(minValue, maxValue), withEmptyValidation);
                    break;
                case DataTypes.DAYS_SINCE:
                    item = GenerateDateEdit(GenerateDaySinceItem(minValue, maxValue));
                    break;
                case DataTypes.SECS_SINCE:
                    item = GenerateDateTimeEdit(GenerateSecondsSinceItem(minValue, maxValue));
                    break;
                case DataTypes.VALUE_LIST:
                    break;
                case DataTypes.INTEGER:
                    item = GenerateSpinEdit(GenerateIntegerItem(minValue, maxValue));
                    break;
                case DataTypes.TIME:
                    item = GenerateTimeRangeEdit(GenerateTimeRangeItem(minValue, maxValue));
                    break;
                case DataTypes.DATETIME:
                    item = GenerateDateTimeEdit(GenerateDateTimeItem(minValue, maxValue));
                    break;
                case DataTypes.FILEPATH:
                    // ButtonEdit derives from TextEdit, so the cast in OpenSelectFileDialog
                    // succeeds and the chosen path lands in Text.
                    var fileEdit = new ButtonEdit();
                    fileEdit.ButtonClick += OpenSelectFileDialog;
                    item = fileEdit;
                    break;
                case DataTypes.DIRPATH:
                    var directoryEdit = new ButtonEdit();
                    directoryEdit.ButtonClick += OpenSelectDirectoryDialog;
                    item = directoryEdit;
                    break;
                case DataTypes.COLOR:
                    item = new ColorPickEdit();
                    break;
                case DataTypes.REGEXPRESSION:
                    item = new TextEdit();
                    break;
                default: throw new ArgumentOutOfRangeException(@"type");
            }

            // Every non-boolean control starts with an empty string value, and the check edit
            // keeps the value it was created with.
            if (item != null && type != DataTypes.BOOLEAN)
            {
                item.EditValue = string.Empty;
            }

            return item;
        }

        /// <summary>
        /// With the grayed state off, the check box toggles only between checked and unchecked.
        /// </summary>
        public static RepositoryItemCheckEdit GenerateCheckEditItem()
        {
            RepositoryItemCheckEdit checkEdit = new RepositoryItemCheckEdit();
            checkEdit.AllowGrayed = false;
            return checkEdit;
        }

        public static CheckEdit GenerateCheckEdit()
        {
            CheckEdit checkEdit = new CheckEdit();
            checkEdit.Properties.AllowGrayed = false;
            // An empty caption leaves only the box itself visible.
            checkEdit.Text = string.Empty;
            return checkEdit;
        }

        /// <summary>
        /// Seconds counted from 2001-01-01 00:00:00 become a date-time range. With no bounds, the
        /// range runs from that origin to the origin plus uint.MaxValue seconds, about 136 years
        /// later. Example: min "3600" and max "86400" give 01.01.2001 01:00:00 to 02.01.2001
        /// 00:00:00.
        /// </summary>
        public static RepositoryItemDateEdit GenerateSecondsSinceItem(string minValue, string maxValue)
        {
            var item = new RepositoryItemDateEdit();

            uint uintMinValue = 0;
            uint uintMaxValue = 0;
            var from = new DateTime(2001, 1, 1);
            var to = new DateTime(2001, 1, 1).AddSeconds(uint.MaxValue);

            if (!string.IsNullOrEmpty(minValue))
            {
                // Text that is unparseable or negative fails TryParse and keeps the default bound
                // instead of throwing.
                if (uint.TryParse(minValue, out uintMinValue))
                {
                    from = from.AddSeconds(uintMinValue);
                }
            }

            if (!string.IsNullOrEmpty(maxValue))
            {
                if (uint.TryParse(maxValue, out uintMaxValue))
                {
                    // Rebuilt from the origin rather than added to the default maximum, which
                    // already holds uint.MaxValue seconds.
                    to = new DateTime(2001, 1, 1);
                    to = to.AddSeconds(uintMaxValue);
                }
            }

            // The bounds go through ToString and are parsed back by DateTime.TryParse in
            // SetDateEditRange; both use the current culture.
            SetDateEditRange(item, from.ToString(), to.ToString());

            // The mask shows seconds as well as the date, matching the second precision of the
            // stored count.
            item.Mask.MaskType = MaskType.DateTime;
            item.Mask.EditMask = @"dd.MM.yyyy HH:mm:ss";
            item.Mask.UseMaskAsDisplayFormat = true;

            return item;
        }

        /// <summary>
        /// Reuses the date control builder, then overwrites its culture short-date mask with the
        /// full date-time mask. This works only because these lines run after GenerateDateEdit has
        /// set its own mask.
        /// </summary>
        public static DateEdit GenerateSecondsSinceEdit(string minValue, string maxValue)
        {
            var item = GenerateDateEdit(GenerateSecondsSinceItem(minValue, maxValue));

            item.Properties.Mask.MaskType = MaskType.DateTime;
            item.Properties.Mask.EditMask = @"dd.MM.yyyy HH:mm:ss";
            item.Properties.Mask.UseMaskAsDisplayFormat = true;

            return item;
        }
        
        /// <summary>
        /// Days counted from 2001-01-01 become a date range, and without a max the upper bound is
        /// DateTime.MaxValue. Example: max "365" gives 01.01.2002, since 2001 has 365 days. No mask
        /// is set here; GenerateDateEdit adds one when the control is built.
        /// </summary>
        public static RepositoryItemDateEdit GenerateDaySinceItem(string minValue, string maxValue)
        {
            var item = new RepositoryItemDateEdit();

            uint uintMinValue = 0;
            uint uintMaxValue = 0;
            var from = new DateTime(2001, 1, 1);
            var to = DateTime.MaxValue;

            if (!string.IsNullOrEmpty(minValue))
            {
                if (uint.TryParse(minValue, out uintMinValue))
                {
                    from = from.AddDays(uintMinValue);
                }
            }

            if (!string.IsNullOrEmpty(maxValue))
            {
                if (uint.TryParse(maxValue, out uintMaxValue))
                {
                    to = new DateTime(2001, 1, 1);
                    to = to.AddDays(uintMaxValue);
                }
            }

            SetDateEditRange(item, from.ToString(), to.ToString());

            return item;
        }

        /// <summary>
        /// Digits only, with the length taken from GenerateLengthRegex. Min "4" and max "6" give
        /// [0-9]{4,6}, and no bounds give [0-9]*.
        /// </summary>
        public static RepositoryItemTextEdit GenerateStringNumber(string minValue, string maxValue)
        {
            var item = new RepositoryItemTextEdit();
            item.Mask.MaskType = MaskType.RegEx;
            item.Mask.EditMask = @"[0-9]" + GenerateLengthRegex(minValue, maxValue);

            // The check needs a min that differs from max: min "4" with max "6" attaches it, while
            // min "4" with max "4" does not.
            if (!string.IsNullOrEmpty(minValue) && !minValue.Equals(maxValue))
            {
                item.Validating += ValidateInputNotNull;
            }

            return item;
        }

        /// <summary>
        /// The handler runs with the clicked editor as sender and writes the chosen folder into its
        /// text.
        /// </summary>
        public static RepositoryItemButtonEdit GenerateDirectoryDialogItem()
        {
            var item = new RepositoryItemButtonEdit();
            item.ButtonClick += OpenSelectDirectoryDialog;
            return item;
        }

        public static RepositoryItemButtonEdit GenerateFileDialogItem()
        {
            var item = new RepositoryItemButtonEdit();
            item.ButtonClick += OpenSelectFileDialog;
            return item;
        }

        /// <summary>
        /// Takes the date-time bounds as raw strings. Strings that do not parse as DateTime fall
        /// back to DateTime.MinValue and DateTime.MaxValue in SetDateEditRange.
        /// </summary>
        public static RepositoryItemDateEdit GenerateDateTimeItem(string minValue, string maxValue)
        {
            var item = new RepositoryItemDateEdit();
            item.Mask.MaskType = MaskType.DateTime;
            item.Mask.EditMask = @"dd.MM.yyyy HH:mm:ss";

            item.Mask.UseMaskAsDisplayFormat = true;

            SetDateEditRange(item, minValue, maxValue);
            return item;
        }

        /// <summary>
        /// Copies the date range and the mask settings of the repository item.
        /// </summary>
        public static DateEdit GenerateDateTimeEdit(RepositoryItemDateEdit repositoryItemDateEdit)
        {
            // Unlike GenerateDateEdit, the mask comes from the repository item, so seconds-based
            // items keep their full date-time mask.
            DateEdit item = new DateEdit();
            item.Properties.MinValue = repositoryItemDateEdit.MinValue;
            item.Properties.MaxValue = repositoryItemDateEdit.MaxValue;
            item.Properties.Mask.MaskType = repositoryItemDateEdit.Mask.MaskType;
            item.Properties.Mask.EditMask = repositoryItemDateEdit.Mask.EditMask;
            item.Properties.Mask.UseMaskAsDisplayFormat = repositoryItemDateEdit.Mask.UseMaskAsDisplayFormat;
            return item;
        }

        /// <summary>
        /// Bounds that do not parse as TimeSpan leave the item's own MinValue and MaxValue in
        /// place. For example, "01:30:00" parses as one hour thirty minutes.
        /// </summary>
        public static RepositoryItemTimeRange GenerateTimeRangeItem(string minValue, string maxValue)
        {
            var item = new RepositoryItemTimeRange();

            SetTimeRange(item, minValue, maxValue);

            return item;
        }
        
        /// <summary>
        /// Only the two bounds are carried over from the repository item.
        /// </summary>
        public static TimeRangeEdit GenerateTimeRangeEdit(RepositoryItemTimeRange repositoryItemTimeRange)
        {
            var item = new TimeRangeEdit();

            item.MinValue = repositoryItemTimeRange.MinValue;
            item.MaxValue = repositoryItemTimeRange.MaxValue;

            return item;
        }

        /// <summary>
        /// Empty bounds default to the full int range. Non-empty text goes through int.Parse, so
        /// "abc" throws FormatException and out-of-range text throws OverflowException, unlike the
        /// TryParse used by the date generators.
        /// </summary>
        public static RepositoryItemSpinEdit GenerateIntegerItem(string minValue, string maxValue)
        {
            int intMinValue;
            int intMaxValue;

            intMinValue = int.MinValue;
            intMaxValue = int.MaxValue;

            if (!String.IsNullOrEmpty(minValue))
            {
                intMinValue = int.Parse(minValue);
            }

            if (!String.IsNullOrEmpty(maxValue))
            {
                intMaxValue = int.Parse(maxValue);
            }

            var item = GenerateSpinItem(intMinValue, intMaxValue);
            // Whole numbers only; the int bounds widen implicitly to decimal for the spin item.
            item.IsFloatValue = false;
            return item;
        }

        /// <summary>
        /// Same pattern with ushort: the defaults run from 0 to 65535, and text such as "70000"
        /// throws OverflowException.
        /// </summary>
        public static RepositoryItemSpinEdit GenerateWordItem(string minValue, string maxValue)
        {
            ushort uShortMinValue, uShortMaxValue;

            uShortMinValue = 0;
            uShortMaxValue = UInt16.MaxValue;

            if (!String.IsNullOrEmpty(minValue))
            {
                uShortMinValue = UInt16.Parse(minValue);
            }

            if (!String.IsNullOrEmpty(maxValue))
            {
                uShortMaxValue = UInt16.Parse(maxValue);
            }

            var item = GenerateSpinItem(uShortMinValue, uShortMaxValue);
            item.IsFloatValue = false;
            return item;
        }

        /// <summary>
        /// The defaults run from 0 to 255, and "300" throws OverflowException from byte.Parse.
        /// </summary>
        public static RepositoryItemSpinEdit GenerateByteItem(string minValue, string maxValue)
        {
            byte byteMinValue, byteMaxValue;

            byteMinValue = 0;
            byteMaxValue = byte.MaxValue;

            if (!String.IsNullOrEmpty(minValue))
            {
                byteMinValue = byte.Parse(minValue);
            }

            if (!String.IsNullOrEmpty(maxValue))
            {
                byteMaxValue = byte.Parse(maxValue);
            }

            var item = GenerateSpinItem(byteMinValue, byteMaxValue);
            item.IsFloatValue = false;
            return item;
        }

        /// <summary>
        /// Uses the same length mask and not-empty check as TEXT, but shows the system password
        /// character instead of the typed text.
        /// </summary>
        public static RepositoryItemTextEdit GeneratePasswordItem(string minValue, string maxValue)
        {
            var item = GenerateTextEditItem(minValue, maxValue);
            item.UseSystemPasswordChar = true;
            item.Mask.UseMaskAsDisplayFormat = true;
            return item;
        }

        /// <summary>
        /// GenerateTextEdit copies only the mask, so the password character is set again on the new
        /// control.
        /// </summary>
        public static TextEdit GeneratePasswordEdit(RepositoryItemTextEdit repositoryItemTextEdit, bool withValidation)
        {
            var item = GenerateTextEdit(repositoryItemTextEdit, withValidation);
            item.Properties.UseSystemPasswordChar = true;
            return item;
        }

        /// <summary>
        /// Bounds are parsed in SetDecimalRange, and ones that fail to parse leave the item's own
        /// values.
        /// </summary>
        public static RepositoryItemDecimalRange GenerateDecimalRangeItem(string minValue, string maxValue)
        {
            var item = new RepositoryItemDecimalRange();

            SetDecimalRange(item, minValue, maxValue);

            return item;
        }

        /// <summary>
        /// Only the two bounds are carried over from the repository item.
        /// </summary>
        public static DecimalRangeEdit GenerateDecimalRangeEdit(RepositoryItemDecimalRange repositoryItemDecimalRange)
        {
            var item = new DecimalRangeEdit();

            item.MinValue = repositoryItemDecimalRange.MinValue;
            item.MaxValue = repositoryItemDecimalRange.MaxValue;

            return item;
        }

        public static RepositoryItemTextEdit GenerateIpAddressEditItem()
        {
            RepositoryItemTextEdit item = new RepositoryItemTextEdit();

            StringBuilder mask = new StringBuilder();
            mask.Append(ByteMask)
                .Append(_dot)
                .Append(ByteMask)
                .Append(_dot)
                .Append(ByteMask)
                .Append(_dot)
                .Append(ByteMask);

            item.Mask.MaskType = MaskType.RegEx;
            item.Mask.EditMask = mask.ToString();
            return item;
        }

        /// <summary>
        /// Date bounds pass through as text, and the mask is added only when GenerateDateEdit
        /// builds the control.
        /// </summary>
        public static RepositoryItemDateEdit GenerateDateItem(string minValue, string maxValue)
        {
            var item = new RepositoryItemDateEdit();

            SetDateEditRange(item, minValue, maxValue);

            return item;
        }

        /// <summary>
        /// The edit mask is the current culture's short date pattern, so input and display follow
        /// the user's locale and carry no time part.
        /// </summary>
        public static DateEdit GenerateDateEdit(RepositoryItemDateEdit repositoryItemDateEdit)
        {
            var item = new DateEdit();
            item.Properties.MinValue = repositoryItemDateEdit.MinValue;
            item.Properties.MaxValue = repositoryItemDateEdit.MaxValue;
            item.Properties.Mask.MaskType = MaskType.DateTime;
            item.Properties.Mask.EditMask = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
            item.Properties.Mask.UseMaskAsDisplayFormat = true;

            return item;
        }

        /// <summary>
        /// Accepts any characters within a length range: min "2" and max "10" give .{2,10}, and no
        /// bounds give .*. A min other than empty or "0" also attaches the not-empty check.
        /// </summary>
        public static RepositoryItemTextEdit GenerateTextEditItem(string minValue, string maxValue)
        {
            var item = new RepositoryItemTextEdit();

            item.Mask.MaskType = MaskType.RegEx;
            item.Mask.EditMask = "." + GenerateLengthRegex(minValue, maxValue);
            item.Mask.UseMaskAsDisplayFormat = true;

            if (!string.IsNullOrEmpty(minValue) && minValue != "0")
            {
                item.Validating += ValidateInputNotNull;
            }

            return item;
        }

        /// <summary>
        /// Copies only the three mask settings. Handlers on the repository item stay behind, so the
        /// not-empty check is attached from the flag instead.
        /// </summary>
        public static TextEdit GenerateTextEdit(RepositoryItemTextEdit repositoryItemTextEdit, bool withEmptyValidation)
        {
            var item = new TextEdit();
            item.Properties.Mask.MaskType = repositoryItemTextEdit.Mask.MaskType;
            item.Properties.Mask.EditMask = repositoryItemTextEdit.Mask.EditMask;
            item.Properties.Mask.UseMaskAsDisplayFormat = repositoryItemTextEdit.Mask.UseMaskAsDisplayFormat;
            if (withEmptyValidation)
            {
                item.Properties.Validating += ValidateInputNotNull;
            }

            return item;
        }
        
        /// <summary>
        /// Min and max count bytes, each shown as two hex digits, so they are doubled before the
        /// length quantifier is built. Min "4" and max "16" give {8,32}. Text that is not an int,
        /// including an empty string, is left as it is.
        /// </summary>
        public static RepositoryItemTextEdit GenerateHexStringPasswordItem(string minValue, string maxValue)
        {
            var item = new RepositoryItemTextEdit();

            int minVal = 0;
            int maxVal = 0;

            if (int.TryParse(minValue, out minVal))
            {
                minValue = (minVal*2).ToString();
            }

            if (int.TryParse(maxValue, out maxVal))
            {
                maxValue = (maxVal*2).ToString();
            }

            // Hex digits in either case, within the length range, as in GenerateHexItemTextEdit.
            item.Mask.MaskType = MaskType.RegEx;
            item.Mask.EditMask = "([0-9a-fA-F])" + GenerateLengthRegex(minValue, maxValue);
            item.UseSystemPasswordChar = true;
            item.Mask.UseMaskAsDisplayFormat = true;

            // Doubling turns a min of "0" into "0" again, so only a nonzero byte count turns the
            // check on.
            if (!string.IsNullOrEmpty(minValue) && minValue != "0")
            {
                item.Validating += ValidateInputNotNull;
            }

            return item;
        }

        /// <summary>
        /// Uses the same byte-to-digit doubling as the password variant but shows the text in
        /// clear. Min "2" with an empty max gives ([0-9a-fA-F]){4,}.
        /// </summary>
        public static RepositoryItemTextEdit GenerateHexItemTextEdit(string minValue, string maxValue)
        {
            var item = new RepositoryItemTextEdit();


            StringBuilder mask = new StringBuilder("([0-9a-fA-F])");

            int minVal = 0;
            int maxVal = 0;

            if (int.TryParse(minValue, out minVal))
            {
                minValue = (minVal*2).ToString();
            }

            if (int.TryParse(maxValue, out maxVal))
            {
                maxValue = (maxVal*2).ToString();
            }

            mask.Append(GenerateLengthRegex(minValue, maxValue));

            item.Mask.MaskType = MaskType.RegEx;
            item.Mask.EditMask = mask.ToString();
            item.Mask.UseMaskAsDisplayFormat = true;

            if (!string.IsNullOrEmpty(minValue) && minValue != "0")
            {
                item.Validating += ValidateInputNotNull;
            }

            return item;
        }

        /// <summary>
        /// The defaults cover the whole uint range. uint.Parse throws on text that is not a whole
        /// number from 0 to 4294967295.
        /// </summary>
        public static RepositoryItemSpinEdit GenerateUIntSpinItem(string minValue, string maxValue)
        {
            uint uintMinValue;
            uint uintMaxValue;

            uintMinValue = 0;
            uintMaxValue = UInt32.MaxValue;

            if (!String.IsNullOrEmpty(minValue))
            {
                uintMinValue = uint.Parse(minValue);
            }

            if (!String.IsNullOrEmpty(maxValue))
            {
                uintMaxValue = uint.Parse(maxValue);
            }

            var item = GenerateSpinItem(uintMinValue, uintMaxValue);
            item.IsFloatValue = false;
            return item;
        }

        /// <summary>
        /// Shared by all integer generators; the bounds arrive widened to decimal, the spin
        /// editor's bound type.
        /// </summary>
        public static RepositoryItemSpinEdit GenerateSpinItem(decimal minValue, decimal maxValue)
        {
            var item = new RepositoryItemSpinEdit()
            {
                MinValue = minValue,
                MaxValue = maxValue
            };

            return item;
        }

        /// <summary>
        /// A null item gives a spin edit with its default properties instead of throwing.
        /// </summary>
        public static SpinEdit GenerateSpinEdit(RepositoryItemSpinEdit repositoryItemSpinEdit)
        {
            var item = new SpinEdit();
            if (repositoryItemSpinEdit != null)
            {
                item.Properties.MinValue = repositoryItemSpinEdit.MinValue;
                item.Properties.MaxValue = repositoryItemSpinEdit.MaxValue;
                item.Properties.IsFloatValue = repositoryItemSpinEdit.IsFloatValue;
            }

            return item;
        }

        /// <summary>
        /// Builds the regex quantifier that follows a single-character pattern. Both bounds empty
        /// give "*". Otherwise an empty min becomes 0 and an empty max leaves the upper bound open:
        /// ("", "8") gives {0,8}, ("3", "") gives {3,} and ("3", "8") gives {3,8}.
        /// </summary>
        static string GenerateLengthRegex(string minValue, string maxValue)
        {
            StringBuilder sb = new StringBuilder();

            if (string.IsNullOrEmpty(minValue) && string.IsNullOrEmpty(maxValue))
            {
                sb.Append(@"*");
            }
            else
            {
                if (string.IsNullOrEmpty(minValue))
                {
                    minValue = "0";
                }

                if (string.IsNullOrEmpty(maxValue))
                {
                    // A null max becomes empty, so nothing follows the comma and the upper bound
                    // is open.
                    maxValue = "";
                }

                // The doubled braces in the format string produce literal braces around the two
                // numbers.
                sb.Append(string.Format(@"{{{0},{1}}}", minValue, maxValue));
            }

            return sb.ToString();
        }

        private static void SetDecimalRange(RepositoryItemDecimalRange item, string minValue, string maxValue)
        {
            decimal decimalMinValue;
            decimal decimalMaxValue;

            // A fixed en-GB culture means "." is the decimal separator and "," groups thousands,
            // whatever the user's locale, so "1,234.5" parses as 1234.5.
            System.Globalization.CultureInfo cultInfo = System.Globalization.CultureInfo.CreateSpecificCulture("en-GB");

            if (decimal.TryParse(minValue, System.Globalization.NumberStyles.Number, cultInfo, out decimalMinValue))
            {
                item.MinValue = decimalMinValue;
            }

            if (decimal.TryParse(maxValue, System.Globalization.NumberStyles.Number, cultInfo, out decimalMaxValue))
            {
                item.MaxValue = decimalMaxValue;
            }
        }

        /// <summary>
        /// Parsed with the current culture. A bound that fails to parse, including an empty one, is
        /// simply not set.
        /// </summary>
        private static void SetTimeRange(RepositoryItemTimeRange item, string minValue, string maxValue)
        {
            TimeSpan timeSpanMinValue;
            if (TimeSpan.TryParse(minValue, out timeSpanMinValue))
            {
                item.MinValue = timeSpanMinValue;
            }

            TimeSpan timeSpanMaxValue;
            if (TimeSpan.TryParse(maxValue, out timeSpanMaxValue))
            {
                item.MaxValue = timeSpanMaxValue;
            }
        }

        /// <summary>
        /// Unlike the time and decimal setters, a failed parse here sets the widest bound, so an
        /// empty min and max give DateTime.MinValue to DateTime.MaxValue.
        /// </summary>
        private static void SetDateEditRange(RepositoryItemDateEdit item, string minValue, string maxValue)
        {
            DateTime dateTimeMinValue;
            if (DateTime.TryParse(minValue, out dateTimeMinValue))
            {
                item.MinValue = dateTimeMinValue;
            }
            else
            {
                item.MinValue = DateTime.MinValue;
            }

            DateTime dateTimeMaxValue;
            if (DateTime.TryParse(maxValue, out dateTimeMaxValue))
            {
                item.MaxValue = dateTimeMaxValue;
            }
            else
            {
                item.MaxValue = DateTime.MaxValue;
            }
        }

        /// <summary>
        /// Cancelling Validating keeps focus in the editor until something other than whitespace is
        /// typed. For example, "   " trims to empty and is refused, while senders that are not a
        /// TextEdit pass unchecked.
        /// </summary>
        private static void ValidateInputNotNull(object sender, System.ComponentModel.CancelEventArgs e)
        {
            var textEdit = sender as TextEdit;
            if (textEdit != null)
            {
                if (string.IsNullOrEmpty(textEdit.Text.Trim()))
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Only one file can be picked. The chosen full path replaces the editor text, and Cancel
        /// leaves the text unchanged.
        /// </summary>
        private static void OpenSelectFileDialog(object sender, EventArgs args)
        {
            var textEdit = sender as TextEdit;
            if (textEdit != null)
            {
                OpenFileDialog fileDialog = new OpenFileDialog();
                fileDialog.Multiselect = false;

                // Starts the dialog in the folder of the path already entered, if there is one and
                // it holds no character that a path may not hold.
                if (!string.IsNullOrEmpty(textEdit.Text) && textEdit.Text.IndexOfAny(System.IO.Path.GetInvalidPathChars()) < 0)
                {
                    fileDialog.InitialDirectory = System.IO.Path.GetDirectoryName(textEdit.Text);
                }

                if (fileDialog.ShowDialog() == DialogResult.OK)
                {
                    textEdit.Text = fileDialog.FileName;
                }
                fileDialog.Dispose();
            }
        }

        /// <summary>
        /// No starting folder is set, unlike the file dialog, and Cancel keeps the current text.
        /// </summary>
        private static void OpenSelectDirectoryDialog(object sender, EventArgs args)
        {
            var textEdit = sender as TextEdit;
            if (textEdit != null)
            {
                FolderBrowserDialog folderDialog = new FolderBrowserDialog();

                if (folderDialog.ShowDialog() == DialogResult.OK)
                {
                    textEdit.Text = folderDialog.SelectedPath;
                }
                folderDialog.Dispose();
            }
        }
    }
}
