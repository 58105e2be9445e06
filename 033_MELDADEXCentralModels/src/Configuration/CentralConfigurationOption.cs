/*
 * Pairs a named boolean option with a short position value; no behaviour.
 */
namespace MELDADEX.Central.Models.Configuration
{
    public class CentralConfigurationOption
    {
        public short BytePosition { get; set; }
        public string OptionName { get; set; }
        public bool Value { get; set; }
    }
}
