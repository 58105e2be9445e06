/*
 * Byte-backed 15-minute, 30-minute and one-hour steps numbered 0 to 2, with aliases.
 */
namespace MELDADEX.Central.Models.Item
{
    public enum ScheduleIncrement : byte
    {
        Minutes15, Minutes30, Hours1,
        Quarter = Minutes15,
        Half = Minutes30,
        Whole = Hours1,
    }
}
