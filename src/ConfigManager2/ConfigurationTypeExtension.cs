/*
 * Lists which DataTypes values a ConfigurationType supports: eight kinds common to both formats,
 * then seven kinds specific to JSON or to XML, so each known format yields fifteen, with the
 * common kinds first in the returned array.
 */
namespace LORRIVEX.Utils.ConfigManager2
{
    using System;
    using System.Collections.Generic;

    public static class ConfigurationTypeExtension
    {
        public static DataTypes[] GetDataTypes(this ConfigurationType type)
        {
            var retVal = new List<DataTypes>();
            retVal.AddRange(new[] {  DataTypes.UINTEGER, DataTypes.BOOLEAN, DataTypes.HEXTEXT, DataTypes.TEXT, DataTypes.DATE, DataTypes.IPADDRESS, DataTypes.DECIMAL, DataTypes.PASSWORD });
            switch (type)
            {
                case ConfigurationType.JSON:
                    retVal.AddRange(new[] { DataTypes.BYTE, DataTypes.WORD, DataTypes.NUMBER_STR, DataTypes.DAYS_SINCE, DataTypes.SECS_SINCE, DataTypes.VALUE_LIST, DataTypes.HEX_STR_PASSWORD });
                    break;
                case ConfigurationType.XML:
                    retVal.AddRange(new[] { DataTypes.INTEGER, DataTypes.TIME, DataTypes.DATETIME, DataTypes.FILEPATH, DataTypes.DIRPATH, DataTypes.COLOR, DataTypes.REGEXPRESSION});
                    break;
                default:
                    // Any other format, including an undefined enum value, throws here after the
                    // common list is built, so callers never receive only the common kinds.
                    throw new ArgumentOutOfRangeException("type");
            }
            return retVal.ToArray();
        }
    }
}
