using MELDADEX.RMSPOP.DB;

namespace MELDADEX.RMSPOP.Forms
{
    /// <summary>
    /// GlobalRMS.DbRms.DO: the legacy database object's commands, one per table.
    /// </summary>
    public class RmsDataObjects
    {
        public CommandShippingAddress CommandShippingAddress { get; } = new CommandShippingAddress();
    }
}
