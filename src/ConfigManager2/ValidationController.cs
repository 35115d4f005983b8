/*
 * Checks configuration values, given as strings, against a declared data type and an optional
 * minimum and maximum, and copies XML trees with element and attribute names recased. IsValid
 * picks a per-type validator, and most of these parse the value and its bounds, then compare them
 * through the shared inclusive InRange, IsOverMinimum and IsUnderMaximum helpers. For text-like
 * types the bounds limit length or hex-pair count rather than a numeric value. Most validators
 * return false for a value that doesn't parse but throw ArgumentException for a bound that
 * doesn't; IsValid logs any exception and either rethrows it or returns false. The XML helpers
 * build a fresh XmlDocument per call and recurse through element children only.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Xml;
using LORRIVEX.Logging;

namespace LORRIVEX.Utils.ConfigManager2
{
    /// <summary>
    /// A class that validates value with the different data types
    /// </summary>
    public static class ValidationController
    {
        /// <summary>
        /// regular expression for hex
        /// </summary>
        public const string HexRegularExpression = @"^[0-9a-fA-F]*$";

        /// <summary>
        /// Validates if the NodeValue is a valid based on the provided type. the min and max values if defined are also checked
        /// </summary>
        /// <param name="datatype">type of value. If this is wrong. False is returned</param>
        /// <param name="value"></param>
        /// <param name="minValue"></param>
        /// <param name="maxValue"></param>
        /// <param name="exception">determine if a exception is thrown when there is a parsing error</param>
        /// <returns>if value is valid with minimum and maximum value</returns>
        public static bool IsValid(DataTypes datatype, string value, string minValue = "", string maxValue = ""
            , bool exception = false)
        {
            // A bound of "0" is turned into an empty bound, so each validator applies its own
            // empty-bound rule instead; min "0" with max "10" on UINTEGER leaves only the upper
            // limit 10, and a limit of zero is never enforced through this method.
            bool isValid = false;
            if (minValue == "0")
                minValue = string.Empty;
            if (maxValue == "0")
                maxValue = string.Empty;

            // Validators report bad bounds, and some report bad values, by throwing; every such
            // exception, including the one from the default case for an unknown type, lands in the
            // catch below.
            try
            {
                switch (datatype)
                {
                    case DataTypes.UINTEGER:
                        isValid = ValidateUInteger(value, minValue, maxValue);
                        break;
                    case DataTypes.BOOLEAN:
                        isValid = ValidateBoolean(value);
                        break;
                    case DataTypes.HEXTEXT:
                        isValid = ValidateHexText(value, minValue, maxValue);
                        break;
                    case DataTypes.TEXT:
                        isValid = ValidateText(value, minValue, maxValue);
                        break;
                    case DataTypes.DATE:
                        isValid = ValidateDateTime(value, minValue, maxValue);
                        break;
                    case DataTypes.IPADDRESS:
                        isValid = ValidateIpAddress(value);
                        break;
                    case DataTypes.DECIMAL:
                        isValid = ValidateDecimal(value, minValue, maxValue);
                        break;
                    // Unlike HEXTEXT, this type applies its bounds only when both a minimum and a
                    // maximum are given.
                    case DataTypes.HEX_STR_PASSWORD:
                        isValid = ValidateHexStringPassword(value, minValue, maxValue);
                        break;
                    // Passwords are checked like TEXT, by character count only.
                    case DataTypes.PASSWORD:
                        isValid = ValidateText(value, minValue, maxValue);
                        break;
                    case DataTypes.BYTE:
                        isValid = ValidateByte(value, minValue, maxValue);
                        break;
                    case DataTypes.WORD:
                        isValid = ValidateWord(value, minValue, maxValue);
                        break;
                    case DataTypes.NUMBER_STR:
                        isValid = ValidateNumberStr(value, minValue, maxValue);
                        break;
                    case DataTypes.DAYS_SINCE:
                        isValid = ValidateDaysSince(value, minValue, maxValue);
                        break;
                    case DataTypes.SECS_SINCE:
                        isValid = ValidateSecsSince(value, minValue, maxValue);
                        break;
                    // Always passes here; the ConfigurationItemInfo overload checks list
                    // membership itself and only calls this method when that list is empty.
                    case DataTypes.VALUE_LIST:
                        isValid = true;
                        break;
                    case DataTypes.INTEGER:
                        isValid = ValidateInteger(value, minValue, maxValue);
                        break;
                    case DataTypes.TIME:
                        isValid = ValidateTime(value, minValue, maxValue);
                        break;
                    case DataTypes.DATETIME:
                        isValid = ValidateDateTime(value, minValue, maxValue);
                        break;
                    case DataTypes.FILEPATH:
                        isValid = true; //a file path validation is not needed.
                        break;
                    case DataTypes.DIRPATH:
                        isValid = true; //a dir path for validation is not needed.
                        break;
                    case DataTypes.COLOR:
                        isValid = ValidateColor(value);
                        break;
                    case DataTypes.REGEXPRESSION:
                        isValid = ValidateRegex(value);
                        break;
                    // An undefined enum value throws, but the catch below turns it into false
                    // unless exception is true.
                    default:
                        throw new ArgumentOutOfRangeException("datatype");
                }
            }
            catch (Exception ex)
            {
                ApplicationLogger.LogDebug("Error during validation", ex);

                if (exception)
                {
                    // A bare throw rethrows the original exception with its stack trace, so
                    // callers see the validator's own ArgumentException or parse error.
                    throw;
                }
                isValid = false;
            }

            return isValid;
        }

        /// <summary>
        /// When the item has a non-empty list of allowed values, the value only has to equal one of
        /// them and the data type, minimum and maximum are ignored; otherwise the typed check runs
        /// with exception left false, so any parse error only yields false.
        /// </summary>
        public static bool IsValid(ConfigurationItemInfo itemInfo)
        {
            bool isValid = false;
            if (itemInfo.Values.Count > 0)
            {
                isValid = itemInfo.Values.Contains(itemInfo.Value);
            }
            else
            {
                isValid = IsValid(itemInfo.DataType, itemInfo.Value, itemInfo.MinValue, itemInfo.MaxValue);
            }
            return isValid;
        }

        /// <summary>
        /// validate a string value.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="minValue"></param>
        /// <param name="maxValue"></param>
        /// <returns></returns>
        public static bool ValidateText(string value, string minValue = "", string maxValue = "")
        {
            // Only the character count is checked: the length becomes an invariant-culture string
            // and goes through ValidateInteger, so "abcd" with min "2" and max "5" gives 4, inside
            // 2..5, and passes; an empty bound leaves that side open.
            return ValidateInteger(value.Length.ToString(CultureInfo.InvariantCulture), minValue,
                maxValue);
        }

        /// <summary>
        /// validate a hex string using the minValue and maxValue half byte counting
        /// </summary>
        /// <param name="value"></param>
        /// <param name="minValue"></param>
        /// <param name="maxValue"></param>
        /// <returns></returns>
        public static bool ValidateHexStringPassword(string value, string minValue = "", string maxValue = "")
        {
            bool isValid = true;
            // Bounds apply only when both are given; with either one missing every hex value
            // passes. Non-hex text never passes.
            if (string.IsNullOrEmpty(minValue) || string.IsNullOrEmpty(maxValue))
            {
                isValid = true;
            }
            else
            {
                if (!string.IsNullOrEmpty(minValue))
                {
                    try
                    {
                        // A bound that int.Parse rejects is rethrown as ArgumentException wrapping
                        // the parse error.
                        var minInt = int.Parse(minValue);

                        // The half-length test counts hex pairs, but when it fails the full
                        // character count is tried instead, so the net rule is value.Length >=
                        // minInt; for "ABC" with min 2, 3/2 = 1 fails, then 3 >= 2 passes.
                        isValid &= IsOverMinimum(value.Length / 2, minInt);
                        if (!isValid)
                            isValid = IsOverMinimum(value.Length, minInt);
                    }
                    catch (Exception exception)
                    {
                        throw new ArgumentException("Couldn't parse minimum to an integer", exception);
                    }
                }

                if (!string.IsNullOrEmpty(maxValue))
                {
                    try
                    {
                        var maxInt = int.Parse(maxValue);
                        // The maximum uses only the half-length with integer division, so an odd
                        // length rounds down: "ABCDE" with max 2 gives 5/2 = 2 and passes, while
                        // six characters give 3 and fail; &= keeps an earlier failure of the
                        // minimum.
                        isValid &= IsUnderMaximum(value.Length / 2, maxInt);
                    }
                    catch (Exception exception)
                    {
                        throw new ArgumentException("Couldn't parse maximum to an integer", exception);
                    }
                }
            }
            // The hex pattern is applied last on every path, so non-hex text fails even when the
            // bounds pass or are skipped.
            isValid &= Regex.IsMatch(value, HexRegularExpression, RegexOptions.Singleline);
            return isValid;
        }

        /// <summary>
        /// An unparsable value gives false, but an unparsable bound throws; empty bounds fall back
        /// to the full byte range 0..255, not to the value itself as in ValidateInteger.
        /// </summary>
        public static bool ValidateByte(string value, string minValue, string maxValue)
        {
            bool isValid = false;
            byte valByte;
            if (byte.TryParse(value, out valByte))
            {
                byte minValueByte;
                if (string.IsNullOrEmpty(minValue))
                {
                    minValueByte = 0;
                }
                else
                {
                    if (!byte.TryParse(minValue, out minValueByte))
                        throw new ArgumentException("Couldn't parse minValue: " + minValue);
                }
                byte maxValueByte;
                if (string.IsNullOrEmpty(maxValue))
                {
                    maxValueByte = byte.MaxValue;
                }
                else
                {
                    if (!byte.TryParse(maxValue, out maxValueByte))
                        throw new ArgumentException("Couldn't parse maxValue: " + maxValue);
                }
                // Both limits are inclusive: "200" with min "10" and max "250" passes, while "256"
                // already fails byte.TryParse and returns false.
                isValid = InRange<byte>(valByte, minValueByte, maxValueByte);
            }
            return isValid;
        }

        /// <summary>
        /// Same scheme as ValidateByte over the ushort range, with empty bounds meaning 0 and
        /// 65535.
        /// </summary>
        public static bool ValidateWord(string value, string minValue, string maxValue)
        {
            bool isValid = false;
            ushort valUshort;
            if (ushort.TryParse(value, out valUshort))
            {
                ushort minValueWord;
                if (string.IsNullOrEmpty(minValue))
                {
                    minValueWord = 0;
                }
                else
                {
                    if (!ushort.TryParse(minValue, out minValueWord))
                        throw new ArgumentException("Couldn't parse minValue: " + minValue);
                }
                ushort maxValueWord;
                if (string.IsNullOrEmpty(maxValue))
                {
                    maxValueWord = ushort.MaxValue;
                }
                else
                {
                    if (!ushort.TryParse(maxValue, out maxValueWord))
                        throw new ArgumentException("Couldn't parse maxValue: " + maxValue);
                }
                isValid = InRange<ushort>(valUshort, minValueWord, maxValueWord);
            }
            return isValid;
        }

        /// <summary>
        /// Checked exactly like an unsigned integer; no date arithmetic happens here.
        /// </summary>
        public static bool ValidateDaysSince(string value, string minValue, string maxValue)
        {
            return ValidateUInteger(value, minValue, maxValue);
        }

        /// <summary>
        /// Checked exactly like an unsigned integer; no time arithmetic happens here.
        /// </summary>
        public static bool ValidateSecsSince(string value, string minValue, string maxValue)
        {
            return ValidateUInteger(value, minValue, maxValue);
        }

        public static bool ValidateNumberStr(string value, string minValue, string maxValue)
        {
            // The value must consist of digits only; the bounds below limit how many digits there
            // are, not the numeric value.
            bool isValid = Regex.IsMatch(value, @"^\d*$", RegexOptions.Singleline);
            // Length bounds apply when either bound is null, or when the bounds differ and the
            // value is non-empty; equal non-null bounds skip the length check, so min "5" with max
            // "5" does not force five digits, nor do two empty strings. The first test
            // short-circuits, so Equals is only reached when both bounds are non-null.
            if (!(minValue != null && maxValue != null) || (!minValue.Equals(maxValue) && !string.IsNullOrEmpty(value)))
            {
                int minValueInt;
                if (string.IsNullOrEmpty(minValue))
                {
                    // An empty bound opens that side by using the extreme int value.
                    minValueInt = int.MinValue;
                }
                else
                {
                    if (!int.TryParse(minValue, out minValueInt))
                        throw new ArgumentException("minValue is not an integer: " + minValue);
                }

                int maxValueInt;
                if (string.IsNullOrEmpty(maxValue))
                {
                    maxValueInt = int.MaxValue;
                }
                else
                {
                    if (!int.TryParse(maxValue, out maxValueInt))
                        throw new ArgumentException("maxValue is not an integer: " + maxValue);
                }

                // For "12345" with min "3" and max "8", 3 <= 5 <= 8 holds, so the result of the
                // digit check stands.
                isValid &= InRange(value.Length, minValueInt, maxValueInt);
            }

            return isValid;
        }

        public static bool ValidateTime(string value, string minValue, string maxValue)
        {
            bool isValid = false;
            TimeSpan timeSpan;
            // Value and both bounds are normalized through GetTimeSpanString first; when neither
            // of its parses works it returns null, TryParse fails and the result is false.
            var timeSpanString = GetTimeSpanString(value);
            if (TimeSpan.TryParse(timeSpanString, out timeSpan))
            {
                TimeSpan timeSpanMin;
                if (string.IsNullOrEmpty(minValue))
                {
                    // An empty bound is set to the value itself, so that side always passes; the
                    // maximum below works the same way.
                    timeSpanMin = timeSpan;
                }
                else
                {
                    var timeSpanStringMin = GetTimeSpanString(minValue);
                    if (!TimeSpan.TryParse(timeSpanStringMin, out timeSpanMin))
                        throw new ArgumentException(string.Format("The minValue: {0} is not a valid TimeSpan", minValue));
                }

                TimeSpan timeSpanMax;
                if (string.IsNullOrEmpty(maxValue))
                {
                    timeSpanMax = timeSpan;
                }
                else
                {
                    var timeSpanStringMax = GetTimeSpanString(maxValue);
                    if (!TimeSpan.TryParse(timeSpanStringMax, out timeSpanMax))
                        throw new ArgumentException(string.Format("The maxValue: {0} is not a valid TimeSpan", maxValue));
                }

                // "14:30" with min "08:00" and max "17:00" becomes 14:30:00, inside the range, and
                // passes; "18:00" fails the upper limit.
                isValid = InRange(timeSpan, timeSpanMin, timeSpanMax);
            }
            return isValid;
        }

        /// <summary>
        /// Only checks that the pattern compiles; any exception from the constructor, including the
        /// one for a null pattern, gives false, and the built Regex is discarded.
        /// </summary>
        public static bool ValidateRegex(string value)
        {
            bool isValid = true;
            try
            {
                new Regex(value);
            }
            catch
            {
                isValid = false;
            }

            return isValid;
        }

        public static bool ValidateIpAddress(string value)
        {
            IPAddress ipAddress;
            // Whatever IPAddress.TryParse accepts passes, IPv4 or IPv6, with no range or bounds
            // check.
            return IPAddress.TryParse(value, out ipAddress);
        }

        public static bool ValidateColor(string value)
        {
            bool isValid = false;
            // The comma form is read as red, green, blue; any part count other than three, such as
            // "10,20", returns false without throwing.
            if (value.Contains(","))
            {
                var rgbParts = value.Split(new[] { ',' });
                if (rgbParts.Length == 3)
                {
                    try
                    {
                        // Color.FromArgb throws for a component outside 0..255, so "300,0,0" ends
                        // in the ArgumentException below just like a non-integer part; IsValid
                        // turns that into false unless asked to rethrow.
                        Color.FromArgb(int.Parse(rgbParts[0]), int.Parse(rgbParts[1]), int.Parse(rgbParts[2]));
                        isValid = true;
                    }
                    catch (Exception exception)
                    {
                        throw new ArgumentException("One of the values between the comma is not an integer: " + value,
                            exception);
                    }
                }
            }
            else
            {
                try
                {
                    // The single-integer form is read as a packed ARGB value, so every int passes
                    // and only text int.Parse rejects throws.
                    Color.FromArgb(int.Parse(value));
                    isValid = true;
                }
                catch (Exception exception)
                {
                    throw new ArgumentException("The value is not an integer value: " + value, exception);
                }
            }
            return isValid;
        }

        /// <summary>
        /// validate a boolean from a string value
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool ValidateBoolean(string value)
        {
            // bool.TryParse takes "true" or "false" in any letter case; "1" or "yes" fail.
            return bool.TryParse(value, out _);
        }

        /// <summary>
        /// validate a DateTime from a string value
        /// </summary>
        /// <param name="value"></param>
        /// <param name="minValue"></param>
        /// <param name="maxValue"></param>
        /// <returns></returns>
        public static bool ValidateDateTime(string value, string minValue, string maxValue)
        {
            bool isValid = false;
            DateTime valueDateTime;
            // Parsed with the current culture, so accepted formats follow the machine's settings;
            // a value that doesn't parse gives false, while a bound that doesn't parse throws.
            if (DateTime.TryParse(value, out valueDateTime))
            {
                DateTime minDateTime;
                if (string.IsNullOrEmpty(minValue))
                {
                    // An empty bound becomes the value itself, leaving that side unchecked;
                    // IsValid sends both DATE and DATETIME here, so the time of day always takes
                    // part in the comparison.
                    minDateTime = valueDateTime;
                }
                else
                {
                    if (!DateTime.TryParse(minValue, out minDateTime))
                        throw new ArgumentException(string.Format("The minValue: {0} is not a DateTime", minValue));
                }
                DateTime maxDateTime;
                if (string.IsNullOrEmpty(maxValue))
                {
                    maxDateTime = valueDateTime;
                }
                else
                {
                    if (!DateTime.TryParse(maxValue, out maxDateTime))
                        throw new ArgumentException(string.Format("The maxValue: {0} is not a DateTime", maxValue));
                }
                isValid = InRange<DateTime>(valueDateTime, minDateTime, maxDateTime);
            }
            return isValid;
        }

        /// <summary>
        /// validate a decimal from a string value
        /// </summary>
        /// <param name="value"></param>
        /// <param name="minValue"></param>
        /// <param name="maxValue"></param>
        /// <returns></returns>
        public static bool ValidateDecimal(string value, string minValue, string maxValue)
        {
            bool isValid = false;
            // Value and both bounds are parsed with the culture from ConfigManager2.DeviceCulture,
            // so the decimal separator follows that setting.
            var culture = ConfigManager2.DeviceCulture;
            // Unlike the other numeric validators, an unparsable value throws here instead of
            // returning false; through IsValid it still ends as false unless exception is true.
            var valueDecimal = decimal.Parse(value, culture);
            decimal minDecimal;
            if (string.IsNullOrEmpty(minValue))
            {
                // An empty bound equals the value itself, so that side always passes; the same
                // holds for the maximum.
                minDecimal = valueDecimal;
            }
            else
            {
                if (!decimal.TryParse(minValue, NumberStyles.Number, culture, out minDecimal))
                    throw new ArgumentException(string.Format("The minValue: {0} is not a decimal", minValue));
            }
            decimal maxDecimal;
            if (string.IsNullOrEmpty(maxValue))
            {
                maxDecimal = valueDecimal;
            }
            else
            {
                if (!decimal.TryParse(maxValue, NumberStyles.Number, culture, out maxDecimal))
                    throw new ArgumentException(string.Format("The maxValue: {0} is not a decimal", maxValue));
            }
            isValid = InRange<decimal>(valueDecimal, minDecimal, maxDecimal);
            return isValid;
        }

        /// <summary>
        /// Validate an integer from a string value
        /// </summary>
        /// <param name="value"></param>
        /// <param name="minValue"></param>
        /// <param name="maxValue"></param>
        /// <returns></returns>
        public static bool ValidateInteger(string value, string minValue, string maxValue)
        {
            bool isValid = false;

            int valueInteger;
            // Text int.TryParse rejects, including numbers beyond the int range, gives false; an
            // empty bound becomes the value itself, so with both bounds empty every integer
            // passes.
            if (int.TryParse(value, out valueInteger))
            {
                int minInteger;
                if (string.IsNullOrEmpty(minValue))
                {
                    minInteger = valueInteger;
                }
                else
                {
                    if (!int.TryParse(minValue, out minInteger))
                        throw new ArgumentException(string.Format("The minValue: {0} is not a integer", minValue));
                }
                int maxInteger;
                if (string.IsNullOrEmpty(maxValue))
                {
                    maxInteger = valueInteger;
                }
                else
                {
                    if (!int.TryParse(maxValue, out maxInteger))
                        throw new ArgumentException(string.Format("The maxValue: {0} is not a integer", maxValue));
                }
                // "7" with min "1" and max "5" fails the upper limit; "3" passes.
                isValid = InRange<int>(valueInteger, minInteger, maxInteger);
            }
            return isValid;
        }

        /// <summary>
        /// Validate an unsigned integer from a string value
        /// </summary>
        /// <param name="value"></param>
        /// <param name="minValue"></param>
        /// <param name="maxValue"></param>
        /// <returns></returns>
        public static bool ValidateUInteger(string value, string minValue, string maxValue)
        {
            bool isValid = false;

            uint valueUInteger;
            // Negative text fails uint.TryParse and returns false; the bounds follow the same
            // empty-means-open rule as ValidateInteger.
            if (uint.TryParse(value, out valueUInteger))
            {
                uint minUInteger;
                if (string.IsNullOrEmpty(minValue))
                {
                    minUInteger = valueUInteger;
                }
                else
                {
                    if (!uint.TryParse(minValue, out minUInteger))
                        throw new ArgumentException(string.Format("The minValue: {0} is not a Uinteger", minValue));
                }
                uint maxUInteger;
                if (string.IsNullOrEmpty(maxValue))
                {
                    maxUInteger = valueUInteger;
                }
                else
                {
                    if (!uint.TryParse(maxValue, out maxUInteger))
                        throw new ArgumentException(string.Format("The maxValue: {0} is not a uinteger", maxValue));
                }
                isValid = InRange<uint>(valueUInteger, minUInteger, maxUInteger);
            }
            return isValid;
        }

        /// <summary>
        /// Hext text validation using string. min and max semantic.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="minValue"></param>
        /// <param name="maxValue"></param>
        /// <returns></returns>
        public static bool ValidateHexText(string value, string minValue, string maxValue)
        {
            bool isValid = true;

            // The hex check runs first and the bound checks below only run while isValid is still
            // true; unlike ValidateHexStringPassword, each bound is applied on its own.
            isValid &= Regex.IsMatch(value, HexRegularExpression, RegexOptions.Singleline);

            if (!string.IsNullOrEmpty(minValue) & isValid)
            {
                try
                {
                    var minInt = int.Parse(minValue);

                    // The full-length fallback makes the net minimum rule value.Length >= minInt:
                    // "ABCDEF" with min 4 gives 3 < 4, then 6 >= 4 passes.
                    isValid &= IsOverMinimum(value.Length / 2, minInt);
                    if (!isValid)
                        isValid = IsOverMinimum(value.Length, minInt);
                }
                catch (Exception exception)
                {
                    throw new ArgumentException("Couldn't parse minimum to an integer", exception);
                }
            }

            if (!string.IsNullOrEmpty(maxValue) & isValid)
            {
                try
                {
                    var maxInt = int.Parse(maxValue);
                    // The maximum counts hex pairs: "ABCDEF" with max 2 gives 3 > 2 and fails.
                    isValid &= IsUnderMaximum(value.Length / 2, maxInt);
                }
                catch (Exception exception)
                {
                    throw new ArgumentException("Couldn't parse maximum to an integer", exception);
                }
            }

            return isValid;
        }

        /// <summary>
        /// Validate a datetime from a string value
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool IsValidDateTime(string value)
        {
            bool isValid = false;
            DateTime actualValue;
            // Same parse as ValidateDateTime without bounds; a failure is logged at debug level
            // and returned as false, never thrown.
            if (DateTime.TryParse(value, out actualValue))
            {
                isValid = true;
            }
            else
            {
                ApplicationLogger.LogDebug(string.Format("The value: '{0}' isn't a DateTime", value));
            }
            return isValid;
        }

        /// <summary>
        /// checks if a value is in range using the CompareTo method. If minValue or maxValue is null they are not checked.
        /// </summary>
        /// <typeparam name="T">a value that implements the IComparable interface</typeparam>
        /// <param name="value">the value to check agains the minValue and maxValue</param>
        /// <param name="minValue">the minimum value or min boundary the value can be</param>
        /// <param name="maxValue">the maximum value or max boundary the value can be</param>
        /// <returns></returns>
        private static bool InRange<T>(T value, T minValue, T maxValue) where T : IComparable
        {
            // Both bounds are inclusive. Every caller in this class passes a value type, so the
            // null tests always hold and the first branch runs; if the minimum exceeds the
            // maximum, no value passes.
            bool inRange = false;

            if (value != null)
            {
                if (minValue != null && maxValue != null)
                {
                    inRange = IsOverMinimum(value, minValue) && IsUnderMaximum(value, maxValue);
                }
                else if (minValue != null && maxValue == null)
                {
                    inRange = IsOverMinimum(value, minValue);
                }
                else if (minValue == null && maxValue != null)
                {
                    inRange = IsUnderMaximum(value, maxValue);
                }
            }

            return inRange;
        }

        private static bool IsOverMinimum<T>(T value, T minValue) where T : IComparable
        {
            // A value equal to the minimum counts as over it; IsUnderMaximum treats an equal
            // maximum the same way.
            return value.CompareTo(minValue) >= 0;
        }

        private static bool IsUnderMaximum<T>(T value, T maxValue) where T : IComparable
        {
            return value.CompareTo(maxValue) <= 0;
        }

        private static string GetTimeSpanString(string value)
        {
            string result = null;
            DateTime valueDateTime;
            TimeSpan timeSpan;
            // A value that already parses as a TimeSpan is rewritten in the "c" format, so "14:30"
            // becomes "14:30:00".
            if (TimeSpan.TryParse(value, out timeSpan))
            {
                result = string.Format("{0:c}", timeSpan);
            }
            else if (DateTime.TryParse(value, out valueDateTime))
            {
                // Otherwise a date-time string keeps only its hour, minute and second, dropping
                // the date and any fraction of a second; if both parses fail, the result stays
                // null.
                timeSpan = new TimeSpan(valueDateTime.Hour, valueDateTime.Minute, valueDateTime.Second);
                result = string.Format("{0:c}", timeSpan);
            }
            return result;
        }
    }

    /// <summary>
    /// Extension methods that copy an XmlNode tree into a new XmlDocument with element and
    /// attribute names recased; the source node is never changed.
    /// </summary>
    public static class XmlExtension
    {
        public static XmlNode GetLower(this XmlNode node)
        {
            // Each call builds its own XmlDocument; the returned element belongs to it but is
            // never appended to it, so the caller gets a detached copy.
            return GetLowerOrUpperCaseElement(node, new XmlDocument(), LowerUpperChooser.Lower, LowerUpperChooser.Lower);
        }

        public static XmlNode GetUpper(this XmlNode node)
        {
            return GetLowerOrUpperCaseElement(node, new XmlDocument(), LowerUpperChooser.Upper, LowerUpperChooser.Upper);
        }

        /// <summary>
        /// Element names and attribute names can be cased independently here; None keeps a name as
        /// it is.
        /// </summary>
        public static XmlNode ConvertToStandardFormat(this XmlNode node, LowerUpperChooser element
            , LowerUpperChooser attribute)
        {
            return GetLowerOrUpperCaseElement(node, new XmlDocument(), element, attribute);
        }

        /// <summary>
        /// Copies recursively but keeps only element children; comments and processing instructions
        /// are dropped, and each element's own text is carried over.
        /// </summary>
        private static XmlElement GetLowerOrUpperCaseElement(XmlNode node, XmlDocument doc
            , LowerUpperChooser element, LowerUpperChooser attribute)
        {
            // node.Name is the qualified name, so any prefix is recased along with the local name.
            var el = doc.CreateElement(LowerOrUpperCase(node.Name, element));

            // Setting the node's own text, without that of its child elements, on the new element
            // before children are appended; the child elements added afterwards are placed after
            // this text, so mixed content holds text then elements.
            var text = string.Concat(node.ChildNodes.OfType<XmlCharacterData>().Where(x => !(x is XmlComment)).Select(x => x.Value));
            // For <a>x<b/>y</a> the copy is <a>xy<b/></a>; CDATA sections and any whitespace nodes
            // the source kept are character data, so they join this text as plain text.
            if (!string.IsNullOrEmpty(text))
            {
                el.InnerText = text;
            }

            // Attributes is null for nodes that are not elements, hence the check.
            if (node.Attributes != null)
            {
                foreach (XmlAttribute att in node.Attributes)
                {
                    // If two names become equal after recasing, such as Id and ID both lowering to
                    // id, Append replaces the earlier attribute, so the last one's value survives.
                    var attrib = el.Attributes.Append(doc.CreateAttribute(LowerOrUpperCase(att.Name, attribute)));
                    attrib.Value = att.Value;
                }
            }

            if (node.HasChildNodes)
            {
                foreach (XmlNode child in node.ChildNodes)
                {
                    if (child is XmlElement)
                    {
                        // Recursion runs depth-first in document order, so child elements keep
                        // their order, and every copy is created in the same doc.
                        el.AppendChild(GetLowerOrUpperCaseElement(child, doc, element, attribute));
                    }
                }
            }

            return el;
        }

        private static string LowerOrUpperCase(string value, LowerUpperChooser chooser)
        {
            var result = string.Empty;
            switch (chooser)
            {
                case LowerUpperChooser.Lower:
                    // ToLower and ToUpper use the current culture, so the casing of some letters
                    // can differ between machines with different culture settings.
                    result = value.ToLower();
                    break;
                case LowerUpperChooser.Upper:
                    result = value.ToUpper();
                    break;
                case LowerUpperChooser.None:
                    result = value;
                    break;
                default:
                    // An undefined enum value throws rather than keeping the name unchanged.
                    throw new ArgumentOutOfRangeException("chooser");
            }
            return result;
        }
    }
}
