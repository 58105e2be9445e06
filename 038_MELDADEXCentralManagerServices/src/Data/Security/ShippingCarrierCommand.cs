/*
 * Configures CommandsBase to handle ShippingCarrierModel against the ShippingCarrier table; the
 * class adds no behaviour beyond naming the table and its columns, so everything else is
 * inherited.
 */
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Data.ShippingCarriers;
using MELDADEX.Central.Models;

namespace MELDADEX.Central.Manager.Services.Data.Security
{
    public class ShippingCarrierCommand : CommandsBase<ShippingCarrierModel>, IShippingCarrierCommand
	{
        /// <summary>
        /// Seven columns, with LastUpdated listed alongside SyncGUID; the base class reads this
        /// list through the Columns override.
        /// </summary>
        private string[] columns = new[]
            {
                "Code",
                "Name",
                "URL",
                "TrackingURL",
                "ShippingURL",
                "SyncGUID",
                "LastUpdated"
            };


        public ShippingCarrierCommand(IDistributedDataOperationManager jobs, IPartialUpdateManager partialUpdateManager) : base(jobs, partialUpdateManager)
        {

        }

        protected override string TableName
        {
            get { return "ShippingCarrier"; }
        }

        protected override string[] Columns
        {
            get { return columns; }
        }
    }
}
