namespace LORRIVEX.Utils.ConfigManager2
{
    public enum LanguageCodes
    {
        /// <summary>
        /// Declared order gives EN 0 through IT 4, matching the numbers in the trailing notes;
        /// reordering changes stored values.
        /// </summary>
        EN, //English = "0",
        DE, //German = "1",
        ES, //Spanish = "2",
        FR, //French = "3",
        IT, //Italian = "4"
    }
}
