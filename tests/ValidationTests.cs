/*
 * Exercises the configuration validation rules, XML name case conversion, the data types each
 * configuration format allows, and byte array comparison. Each test calls the library's static or
 * extension methods directly and asserts on their return values or thrown exceptions, with no
 * shared state between tests.
 */
using System;
using System.Linq;
using System.Xml;
using Xunit;

namespace LORRIVEX.Utils.ConfigManager2.Tests
{
    public class ValidationTests
    {
        /// <summary>
        /// Empty limits mean no bound, so "256" fails BYTE on type range alone. The UINTEGER case
        /// passes 10 with a maximum of "0", so a zero maximum is expected not to cap the value.
        /// Limits for TEXT and PASSWORD act on length: "abcd" fits 2..4 but "abcde" does not.
        /// DECIMAL is expected to read "0,75" with a comma separator. The TIME case with a date
        /// part passes between 14:00 and 15:00, so only the time of day is compared. An undefined
        /// enum value such as 0 is rejected.
        /// </summary>
        [Theory]
        [InlineData(DataTypes.BYTE, "5", "1", "16", true)]
        [InlineData(DataTypes.BYTE, "17", "1", "16", false)]
        [InlineData(DataTypes.BYTE, "256", "", "", false)]
        [InlineData(DataTypes.WORD, "9", "10", "600", false)]
        [InlineData(DataTypes.UINTEGER, "-1", "", "", false)]
        [InlineData(DataTypes.UINTEGER, "10", "5", "0", true)]
        [InlineData(DataTypes.INTEGER, "-5", "-10", "-1", true)]
        [InlineData(DataTypes.DAYS_SINCE, "7000", "1", "", true)]
        [InlineData(DataTypes.TEXT, "abcd", "2", "4", true)]
        [InlineData(DataTypes.PASSWORD, "abcde", "2", "4", false)]
        [InlineData(DataTypes.HEXTEXT, "ABCG", "", "", false)]
        [InlineData(DataTypes.HEXTEXT, "ABC", "3", "", true)]
        [InlineData(DataTypes.HEXTEXT, "ABCDEF", "", "2", false)]
        [InlineData(DataTypes.HEX_STR_PASSWORD, "xyz", "4", "", false)]
        [InlineData(DataTypes.HEX_STR_PASSWORD, "A1", "4", "8", false)]
        [InlineData(DataTypes.NUMBER_STR, "12a", "", "", false)]
        [InlineData(DataTypes.NUMBER_STR, "123", "4", "6", false)]
        [InlineData(DataTypes.DECIMAL, "0,75", "0", "1", true)]
        [InlineData(DataTypes.DECIMAL, "1,5", "0", "1", false)]
        [InlineData(DataTypes.DECIMAL, "abc", "", "", false)]
        [InlineData(DataTypes.BOOLEAN, "yes", "", "", false)]
        [InlineData(DataTypes.DATE, "2022-01-01", "2019-01-01", "2021-01-01", false)]
        [InlineData(DataTypes.TIME, "22:00:00", "08:00", "20:00", false)]
        [InlineData(DataTypes.TIME, "2000-01-01 14:30", "14:00", "15:00", true)]
        [InlineData(DataTypes.IPADDRESS, "300.1.1.1", "", "", false)]
        [InlineData(DataTypes.COLOR, "255,128,0", "", "", true)]
        [InlineData(DataTypes.COLOR, "1,2", "", "", false)]
        [InlineData(DataTypes.COLOR, "256,0,0", "", "", false)]
        [InlineData(DataTypes.REGEXPRESSION, "[a-", "", "", false)]
        [InlineData(DataTypes.VALUE_LIST, "anything", "", "", true)]
        [InlineData((DataTypes)0, "1", "", "", false)]
        public void ValueIsCheckedByDataTypeAndLimits(DataTypes type, string value, string min, string max, bool expected)
        {
            Assert.Equal(expected, ValidationController.IsValid(type, value, min, max));
        }

        /// <summary>
        /// An unparsable limit makes IsValid return false by default. With the extra true argument
        /// it throws ArgumentException instead.
        /// </summary>
        [Fact]
        public void BadLimitThrowsOnlyWhenAsked()
        {
            Assert.False(ValidationController.IsValid(DataTypes.BYTE, "5", "x", ""));
            Assert.Throws<ArgumentException>(() => ValidationController.IsValid(DataTypes.BYTE, "5", "x", "", true));
        }

        /// <summary>
        /// Although both values are valid bytes, "5" fails because a non-empty ValuesList restricts
        /// the item to its listed entries.
        /// </summary>
        [Theory]
        [InlineData("868", true)]
        [InlineData("5", false)]
        public void ItemWithValueListAcceptsOnlyListedValues(string value, bool expected)
        {
            var item = new ConfigurationItemInfo { DataType = DataTypes.BYTE, Value = value };
            item.ValuesList.AddRange(new[] { "433", "868" });
            Assert.Equal(expected, ValidationController.IsValid(item));
        }

        /// <summary>
        /// GetLower and GetUpper change only element and attribute names, leaving attribute values
        /// and text as they were. Passing None for elements and Upper for attributes changes
        /// attribute names alone.
        /// </summary>
        [Fact]
        public void XmlNamesChangeCaseButValuesStay()
        {
            var document = new XmlDocument();
            document.LoadXml("<Root Attr='Value'><Child Key='Keep'>Text</Child></Root>");
            XmlNode source = document.DocumentElement;
            Assert.Equal("<root attr=\"Value\"><child key=\"Keep\">Text</child></root>", source.GetLower().OuterXml);
            Assert.Equal("<ROOT ATTR=\"Value\"><CHILD KEY=\"Keep\">Text</CHILD></ROOT>", source.GetUpper().OuterXml);
            Assert.Equal("<Root ATTR=\"Value\"><Child KEY=\"Keep\">Text</Child></Root>", source.ConvertToStandardFormat(LowerUpperChooser.None, LowerUpperChooser.Upper).OuterXml);
            // The source still prints in its original case, so each conversion returns a new node
            // rather than changing the one it is given.
            Assert.Equal("<Root Attr=\"Value\"><Child Key=\"Keep\">Text</Child></Root>", source.OuterXml);
        }

        /// <summary>
        /// JSON allows exactly the listed types, in this order. Together, XML and JSON cover every
        /// DataTypes member, and they share 8 of them. Any undefined ConfigurationType such as 2
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        [Fact]
        public void DataTypesDependOnFormat()
        {
            DataTypes[] json = ConfigurationType.JSON.GetDataTypes();
            DataTypes[] xml = ConfigurationType.XML.GetDataTypes();
            Assert.Equal(new[] { DataTypes.UINTEGER, DataTypes.BOOLEAN, DataTypes.HEXTEXT, DataTypes.TEXT, DataTypes.DATE, DataTypes.IPADDRESS, DataTypes.DECIMAL, DataTypes.PASSWORD,
                DataTypes.BYTE, DataTypes.WORD, DataTypes.NUMBER_STR, DataTypes.DAYS_SINCE, DataTypes.SECS_SINCE, DataTypes.VALUE_LIST, DataTypes.HEX_STR_PASSWORD }, json);
            Assert.Equal(Enum.GetValues(typeof(DataTypes)).Cast<DataTypes>().OrderBy(x => x), xml.Union(json).OrderBy(x => x));
            Assert.Equal(8, xml.Intersect(json).Count());
            Assert.Throws<ArgumentOutOfRangeException>(() => ((ConfigurationType)2).GetDataTypes());
        }

        /// <summary>
        /// Arrays are equal only when their lengths and contents match, so two empty arrays are
        /// equal. ByteArrayEquals returns false for two nulls.
        /// </summary>
        [Theory]
        [InlineData(new byte[] { 1, 2 }, new byte[] { 1, 2 }, true)]
        [InlineData(new byte[] { 1, 2 }, new byte[] { 1, 3 }, false)]
        [InlineData(new byte[] { 1, 2 }, new byte[] { 1, 2, 3 }, false)]
        [InlineData(new byte[0], new byte[0], true)]
        [InlineData(null, null, false)]
        public void ByteArraysCompareByContent(byte[] first, byte[] second, bool expected)
        {
            var comparer = new ByteArrayEqualityComparer();
            Assert.Equal(expected, first.ByteArrayEquals(second));
            // The comparer, unlike ByteArrayEquals, takes two nulls as equal.
            Assert.Equal(expected || first == second, comparer.Equals(first, second));
            // Equal arrays must get equal hash codes from the comparer, or hashed collections
            // using it would treat them as different keys.
            if (expected)
            {
                Assert.Equal(comparer.GetHashCode(first), comparer.GetHashCode(second));
            }
        }
    }
}
