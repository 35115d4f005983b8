namespace LORRIVEX.Utils.ConfigManager2
{
    /// <summary>
    /// Describes with what datatype the system manages the configuration file/item.
    /// E.g. xml or json.
    /// </summary>
    public enum ConfigurationType
    {
        /// <summary>
        /// Formats are numbered by declaration order, so XML is 0 and JSON 1.
        /// </summary>
        XML,
        JSON
    }
}
