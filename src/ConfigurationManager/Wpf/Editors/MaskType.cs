/*
 * Lists three mask kinds: DateTime, Date and Time, with DateTime as the default.
 */
namespace LORRIVEX.Utils.ConfigurationManager.Wpf.Editors
{
    public enum MaskType
    {
        DateTime,
        Date,
        Time
    }
}
