/*
 * Sales-blocking modes 0 to 2; ByDate, BySchedule and NoBlocking are aliases of the same three
 * numbers.
 */
namespace SelneRia.POS.Core.Shared.Enumerations
{
    public enum BlockSalesType
    {
        NoBlock,
        BlockForASpecificPeriod,
        BlockAccordingToTheSchedule,
        ByDate = BlockForASpecificPeriod,
        BySchedule = BlockAccordingToTheSchedule,
        NoBlocking = NoBlock
    }
}
