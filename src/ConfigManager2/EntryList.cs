/*
 * Wraps one value-list string; the parameterless constructor leaves that string null.
 */
namespace LORRIVEX.Utils.ConfigManager2
{
    public class EntryList
    {
        public string ValueListEntry { get; set; }

        public EntryList() { }
        public EntryList(string valueListEntry)
        {
            this.ValueListEntry = valueListEntry;
        }
    }
}
