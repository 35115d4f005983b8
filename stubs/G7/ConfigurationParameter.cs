// Stand-in for the G7 device library's configuration parameter (not served by any registry), written from
// ConfigManager2's use: one parameter of a G7 device's JSON configuration.
namespace LORRIVEX.Comms.Devices.G7
{
    public class ConfigurationParameter
    {
        public byte[] Gid { get; set; }

        public uint Uid { get; set; }

        public string Value { get; set; }
    }
}
