/*
 * Distinguishes two kinds of configuration item, FIELD and GROUP, for classifying entries.
 */
namespace LORRIVEX.Utils.ConfigManager2
{
    public enum ConfigurationItemTypes
    {
        FIELD,
        GROUP
    }
}
