/*
 * Checks the two editor factories, DataTypesUiFactory and ControlFactory, against each data type.
 * It covers which editor class they build for the grid and the forms, which limits, masks or
 * choices that editor carries, and how the editors react when a user types a value and leaves the
 * field. Limits turns the different editor and repository item classes into one comparable string,
 * and Leave puts an editor on a throwaway form to run its leave-time checks. Read-only requests,
 * unknown types and bounds the type cannot hold are covered as separate cases.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using Xunit;

namespace LORRIVEX.Utils.ConfigManager2.Tests
{
    public class FactoryTests
    {
        // The limits an editor or its repository item carries, as one string.
        private static string Limits(object editor)
        {
            // The specific editor and repository classes come before the general text edit case. A
            // BaseEdit not matched above is described by its Properties, so grid and form editors
            // compare alike. Anything else gives null.
            switch (editor)
            {
                case DecimalRangeEdit d: return Range(d.MinValue, d.MaxValue);
                case TimeRangeEdit t: return Range(t.MinValue, t.MaxValue);
                case RepositoryItemDecimalRange d: return Range(d.MinValue, d.MaxValue);
                case RepositoryItemTimeRange t: return Range(t.MinValue, t.MaxValue);
                case RepositoryItemSpinEdit s: return Range(s.MinValue, s.MaxValue);
                // Dates are written in sortable format so the result does not depend on the
                // culture.
                case RepositoryItemDateEdit d: return Range(d.MinValue.ToString("s"), d.MaxValue.ToString("s"));
                case RepositoryItemImageComboBox c: return string.Join("|", c.Items);
                case RepositoryItemTextEdit t: return t.Mask.EditMask;
                case BaseEdit e: return Limits(e.Properties);
                default: return null;
            }
        }

        private static string Range(object min, object max)
        {
            // Invariant culture keeps the decimal point a dot, so 0.5..1000.5 reads the same on
            // any machine.
            return string.Format(CultureInfo.InvariantCulture, "{0}..{1}", min, max);
        }

        // Sets the text as typed into the editor, then moves the focus to another control as the
        // user would; true when the editor let the focus go.
        private static bool Leave(BaseEdit edit, string text)
        {
            // The edit becomes a child of the form and is disposed with it, so it must not be used
            // after this call.
            using (var form = new Form())
            {
                var other = new TextBox();
                form.Controls.Add(edit);
                form.Controls.Add(other);
                form.Show();
                edit.Focus();
                edit.Text = text;
                // Moving the focus runs the editor's validation. An editor that rejects the text
                // keeps the focus, so other stays unfocused.
                other.Focus();
                return other.Focused;
            }
        }

        /// <summary>
        /// Empty bounds fall back to the type's range, as in WORD 0..65535. DAYS_SINCE counts from
        /// 2001-01-01, so 10..20 days gives 11 to 21 January 2001, and SECS_SINCE 3600 is one hour
        /// after that start. A maximum of 0 there, or an empty DATE maximum, gives the latest date
        /// shown. Text lengths become regex counts, doubled for hex types (bytes 2..4 become 4..8
        /// digits). A thousands separator in a bound is accepted.
        /// </summary>
        [Theory]
        [InlineData(DataTypes.BYTE, "1", "16", "SpinEdit", "1..16")]
        [InlineData(DataTypes.WORD, "", "", "SpinEdit", "0..65535")]
        [InlineData(DataTypes.UINTEGER, "0", "100", "SpinEdit", "0..100")]
        [InlineData(DataTypes.INTEGER, "-10", "-1", "SpinEdit", "-10..-1")]
        [InlineData(DataTypes.DECIMAL, "0.5", "1,000.5", "DecimalRangeEdit", "0.5..1000.5")]
        [InlineData(DataTypes.TIME, "08:00", "20:00", "TimeRangeEdit", "08:00:00..20:00:00")]
        [InlineData(DataTypes.DAYS_SINCE, "10", "20", "DateEdit", "2001-01-11T00:00:00..2001-01-21T00:00:00")]
        [InlineData(DataTypes.SECS_SINCE, "3600", "0", "DateEdit", "2001-01-01T01:00:00..2137-02-07T06:28:15")]
        [InlineData(DataTypes.DATE, "2020-01-01", "", "DateEdit", "2020-01-01T00:00:00..9999-12-31T23:59:59")]
        [InlineData(DataTypes.TEXT, "2", "10", "TextEdit", ".{2,10}")]
        [InlineData(DataTypes.PASSWORD, "", "8", "TextEdit", ".{0,8}")]
        [InlineData(DataTypes.HEXTEXT, "2", "4", "TextEdit", "([0-9a-fA-F]){4,8}")]
        [InlineData(DataTypes.HEX_STR_PASSWORD, "4", "16", "TextEdit", "([0-9a-fA-F]){8,32}")]
        [InlineData(DataTypes.NUMBER_STR, "", "", "TextEdit", "[0-9]*")]
        [InlineData(DataTypes.IPADDRESS, "", "", "TextEdit", DataTypesUiFactory.ByteMask + @"\." + DataTypesUiFactory.ByteMask + @"\." + DataTypesUiFactory.ByteMask + @"\." + DataTypesUiFactory.ByteMask)]
        [InlineData(DataTypes.BOOLEAN, "", "", "CheckEdit", null)]
        [InlineData(DataTypes.COLOR, "", "", "ColorPickEdit", null)]
        [InlineData(DataTypes.FILEPATH, "", "", "ButtonEdit", null)]
        public void EditorsOfADataTypeCarryTheItemsLimits(DataTypes type, string min, string max, string editor, string limits)
        {
            // ReadOnly is set so the test can check that it reaches the repository item.
            var info = new ConfigurationItemInfo { DataType = type, MinValue = min, MaxValue = max, ReadOnly = true };
            // The grid row's editor, as ConfigEditor.RefreshGrid makes it.
            var item = DataTypesUiFactory.GetRepositoryItem(info);
            Assert.True(item.ReadOnly);
            Assert.Equal(limits, Limits(item));
            using (var edit = DataTypesUiFactory.GetBaseEdit(info))
            {
                Assert.Equal(editor, edit.GetType().Name);
                // The form editor, as MinMaxValueListChooser makes it.
                Assert.Equal(limits, Limits(edit));
            }
        }

        [Fact]
        public void ItemWithAllowedValuesGetsAComboOfThem()
        {
            // The BYTE range 1..2 would not admit 433 or 868, yet the value list wins and the item
            // becomes a combo of exactly those entries.
            var info = new ConfigurationItemInfo { DataType = DataTypes.BYTE, MinValue = "1", MaxValue = "2" };
            info.Values.AddRange(new[] { "433", "868" });
            Assert.Equal("433|868", Limits(DataTypesUiFactory.GetRepositoryItem(info)));
        }

        [Theory]
        [InlineData(DataTypes.BOOLEAN, "CheckEdit", "RepositoryItemCheckEdit", null)]
        [InlineData(DataTypes.DATE, "DateEdit", "RepositoryItemDateEdit", "0001-01-01T00:00:00..9999-12-31T23:59:59")]
        [InlineData(DataTypes.DATETIME, "DateEdit", "RepositoryItemDateEdit", "0001-01-01T00:00:00..9999-12-31T23:59:59")]
        [InlineData(DataTypes.TIME, "TimeEdit", "RepositoryItemTimeEdit", "HH:mm:ss")]
        [InlineData(DataTypes.DECIMAL, "SpinEdit", "RepositoryItemSpinEdit", "-79228162514264337593543950335..79228162514264337593543950335")]
        [InlineData(DataTypes.INTEGER, "SpinEdit", "RepositoryItemSpinEdit", "-2147483648..2147483647")]
        [InlineData(DataTypes.UINTEGER, "SpinEdit", "RepositoryItemSpinEdit", "0..0")]
        public void ControlFactoryMakesReadOnlyEditorsOfEachKind(DataTypes type, string editor, string repository, string limits)
        {
            // ControlFactory takes only a type and a read-only flag, so its editors carry fixed
            // limits per type. These are the int range for INTEGER, the decimal range for DECIMAL,
            // all dates for DATE and DATETIME, and an HH:mm:ss mask for TIME.
            using (var control = ControlFactory.CreateControl(type, true))
            {
                Assert.Equal(editor, control.GetType().Name);
                Assert.True(control.Properties.ReadOnly);
            }
            var item = ControlFactory.CreateRepositoryControl(type, true);
            Assert.Equal(repository, item.GetType().Name);
            Assert.True(item.ReadOnly);
            Assert.Equal(limits, Limits(item));
        }

        [Fact]
        public void UnknownTypesAndBoundsOutsideTheTypeAreRefused()
        {
            // The failures differ by overload. An unknown type gives null from GetRepositoryItem
            // but ArgumentOutOfRangeException from GetBaseEdit. VALUE_LIST and a writable
            // IPADDRESS give null, and a BYTE maximum of 300 overflows the type.
            Assert.Null(DataTypesUiFactory.GetRepositoryItem((DataTypes)0));
            Assert.Null(DataTypesUiFactory.GetBaseEdit(DataTypes.VALUE_LIST));
            Assert.Null(ControlFactory.CreateRepositoryControl(DataTypes.IPADDRESS, false));
            Assert.Null(ControlFactory.CreateControl(DataTypes.IPADDRESS, false));
            Assert.Null(DataTypesUiFactory.GetRepositoryItem(new ConfigurationItemInfo { DataType = DataTypes.VALUE_LIST }));
            Assert.Throws<ArgumentOutOfRangeException>(() => DataTypesUiFactory.GetBaseEdit((DataTypes)0));
            Assert.Throws<OverflowException>(() => DataTypesUiFactory.GetRepositoryItem(DataTypes.BYTE, "1", "300"));
        }

        /// <summary>
        /// These are the exact error texts the range editors set. The test compares ErrorText with
        /// them, so changing a message breaks these cases.
        /// </summary>
        private const string Smaller = "The value is smaller than the Minimum Value";
        private const string Bigger = "The value is bigger than the Maximum Value";
        private const string Earlier = "The selected time is smaller than the Minimum Value";
        private const string Later = "The selected time is bigger than the Maximum Value";

        // Range 1..10 for decimals and 08:00..20:00 for times; "Repository..." editors are made by
        // the grid's repository item, the others are the form editors.
        [Theory]
        [InlineData("DecimalRangeEdit", "0", Smaller)]
        [InlineData("DecimalRangeEdit", "11", Bigger)]
        [InlineData("DecimalRangeEdit", "10", "")]
        [InlineData("RepositoryItemDecimalRange", "0", Smaller)]
        [InlineData("RepositoryItemDecimalRange", "11", Bigger)]
        [InlineData("RepositoryItemDecimalRange", "x", "The value is not a valid decimal")]
        [InlineData("RepositoryItemDecimalRange", "1", "")]
        [InlineData("TimeRangeEdit", "07:59", Earlier)]
        [InlineData("TimeRangeEdit", "20:01", Later)]
        [InlineData("TimeRangeEdit", "x", "The value is not a TimeSpan")]
        [InlineData("TimeRangeEdit", "20:00", "")]
        [InlineData("RepositoryItemTimeRange", "07:59", Earlier)]
        [InlineData("RepositoryItemTimeRange", "20:01", Later)]
        [InlineData("RepositoryItemTimeRange", "x", "The value is not a TimeSpan")]
        [InlineData("RepositoryItemTimeRange", "08:00", "")]
        public void RangeEditorsRefuseValuesOutsideTheirRange(string editor, string text, string error)
        {
            // Bounds are inclusive: 1 and 10 pass for decimals, 08:00 and 20:00 for times. One
            // unit past either end is refused with the matching message, and unparsable text gets
            // its own message. An accepted value leaves ErrorText empty.
            bool time = editor.Contains("Time");
            var type = time ? DataTypes.TIME : DataTypes.DECIMAL;
            string min = time ? "08:00" : "1", max = time ? "20:00" : "10";
            // Repository cases go through CreateEditor, so the grid's item is tested through a
            // real editor.
            var edit = editor.StartsWith("Repository")
                ? DataTypesUiFactory.GetRepositoryItem(type, min, max).CreateEditor()
                : DataTypesUiFactory.GetBaseEdit(type, min, max);
            Assert.Equal(error.Length == 0, Leave(edit, text));
            Assert.Equal(error, edit.ErrorText);
        }

        // The masks and not-empty checks the factory attaches to text editors, in the grid's
        // editor (grid true) or the form editor.
        [Theory]
        [InlineData(DataTypes.TEXT, "2", "4", true, "abcde", false)]
        [InlineData(DataTypes.TEXT, "2", "4", true, " ", false)]
        [InlineData(DataTypes.TEXT, "2", "4", false, "abc", true)]
        [InlineData(DataTypes.TEXT, "0", "", false, "", true)]
        [InlineData(DataTypes.TEXT, "0", "", true, "", true)]
        [InlineData(DataTypes.PASSWORD, "", "4", false, "abcde", false)]
        [InlineData(DataTypes.HEXTEXT, "1", "2", true, "ABCG", false)]
        [InlineData(DataTypes.HEXTEXT, "1", "2", false, "0a1F", true)]
        [InlineData(DataTypes.HEX_STR_PASSWORD, "4", "", true, "", false)]
        [InlineData(DataTypes.HEX_STR_PASSWORD, "1", "2", true, "XYZW", false)]
        [InlineData(DataTypes.HEX_STR_PASSWORD, "4", "", false, "A1B2C3D4", true)]
        [InlineData(DataTypes.NUMBER_STR, "4", "6", false, "12a4", false)]
        [InlineData(DataTypes.NUMBER_STR, "4", "4", true, "", true)]
        [InlineData(DataTypes.IPADDRESS, "", "", true, "300.1.1.1", false)]
        [InlineData(DataTypes.IPADDRESS, "", "", false, "192.168.0.1", true)]
        public void TextEditorsCheckTheirInput(DataTypes type, string min, string max, bool grid, string text, bool accepted)
        {
            // TEXT 2..4 refuses five characters and a single space, while an empty text passes
            // when the minimum is 0. HEXTEXT 1..2 takes four hex digits but not a G, and
            // HEX_STR_PASSWORD with minimum 4 refuses an empty text. NUMBER_STR refuses a letter
            // but lets an empty grid cell pass even with 4..4. IPADDRESS refuses 300 in a part.
            var edit = grid
                ? DataTypesUiFactory.GetRepositoryItem(type, min, max).CreateEditor()
                : DataTypesUiFactory.GetBaseEdit(type, min, max);
            Assert.Equal(accepted, Leave(edit, text));
        }
    }
}
