/*
 * Three sales-blocking modes: none, a fixed period, or according to a schedule.
 */
namespace MELDADEX.Central.Communication.Central.Worksheet
{
    public enum BlockSalesType
    {
        NoBlock = 0,
        BlockForASpecificPeriod = 1,
        BlockAccordingToTheSchedule = 2
    }
}
