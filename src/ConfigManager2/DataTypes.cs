/*
 * Lists the data types a configuration value can have. Each member has a fixed explicit number
 * from 1 to 22, so the default value 0 matches no member, and reordering the list keeps stored
 * numbers stable.
 */
namespace LORRIVEX.Utils.ConfigManager2
{
    public enum DataTypes
    {
        BYTE = 1,
        WORD = 2,
        UINTEGER = 3,
        BOOLEAN = 4,
        HEXTEXT = 5,
        TEXT = 6,
        NUMBER_STR = 7,
        DATE = 8,
        DAYS_SINCE = 9,
        SECS_SINCE = 10,
        VALUE_LIST = 11,
        IPADDRESS = 12,
        DECIMAL = 13,
        PASSWORD = 14,
        INTEGER = 15,
        TIME = 16,
        DATETIME = 17,
        FILEPATH = 18,
        DIRPATH = 19,
        COLOR = 20,
        REGEXPRESSION = 21,
        HEX_STR_PASSWORD = 22
    }
}
