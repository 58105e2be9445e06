/*
 * Replaces the full set of shipping-service rows for one carrier and then passes the carrier, its
 * new services and the target stores to the distributed data operation manager. The base
 * CommandsBase receives the ShippingService table name and column list and supplies the
 * SqlInsertModel used for each insert. The delete, the inserts and the hand-off all run on the
 * connection and transaction carried by the caller's context.
 */
using System;
using System.Threading.Tasks;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Data.ShippingCarriers;
using MELDADEX.Central.Models;
using Dapper;
using System.Collections.Generic;
using System.Linq;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.Communication.Core.Models;

namespace MELDADEX.Central.Manager.Services.Data.Security
{
    public class ShippingServiceCommand : CommandsBase<ShippingServiceModel>, IShippingServiceCommand
    {
        #region Constructor

        public ShippingServiceCommand(IDistributedDataOperationManager jobs, IPartialUpdateManager partialUpdateManager)
            : base(jobs, partialUpdateManager)
        {
        }

        #endregion

        #region Fields

        /// <summary>
        /// Column list exposed to the base class: carrier and name, two flags, fifteen Value/Charge
        /// pairs, then SyncGuid and LastUpdated.
        /// </summary>
        private string[] columns = new[]{ "CarrierID", "Name", "ChargeByWeight", "Interpolate", "Value1", "Charge1", "Value2", "Charge2", "Value3", "Charge3", "Value4", "Charge4", "Value5", "Charge5", "Value6", "Charge6",
            "Value7", "Charge7", "Value8", "Charge8", "Value9", "Charge9", "Value10", "Charge10", "Value11", "Charge11", "Value12", "Charge12", "Value13", "Charge13", "Value14", "Charge14", "Value15",
            "Charge15", "SyncGuid", "LastUpdated"};
        #endregion

        #region Members

        protected override string TableName
            => "ShippingService";

        protected override string[] Columns
            => this.columns;

        #endregion

        #region IShippingServiceCommand Members

        /// <summary>
        /// Deletes every row whose CarrierID matches carrier.ID, then inserts the supplied services
        /// one by one. If services is null or empty, the carrier is left with no rows.
        /// </summary>
        public async Task UpdateShippingServiceAsync(IMeldadexTransactionContext context,
            IEnumerable<ShippingServiceModel> services, ShippingCarrierModel carrier, IEnumerable<int> stores)
        {
            var guids = await
                context.Connection.QueryAsync<Guid>("SELECT [SyncGuid] FROM [ShippingService] WHERE [CarrierID] = @CarrierID", new { CarrierID = carrier.ID },
                            context.Transaction);
            guids.ToList();
            await
                context.Connection.ExecuteAsync("DELETE FROM [ShippingService] WHERE [CarrierID] = @CarrierID", new { CarrierID = carrier.ID },
                    context.Transaction);
            if (services != null)
            {
                if (services.Any())
                {

                    foreach (var service in services)
                    {
                        // Resetting ID before the insert means an id carried over from a deleted
                        // row is not reused; the model then takes the first integer the insert
                        // query returns, or 0 if it returns none.
                        service.ID = 0;
                        // Forces each service onto this carrier regardless of the CarrierID it
                        // arrived with.
                        service.CarrierID = carrier.ID;
                        var result = await context.Connection.QueryAsync<int>(this.SqlInsertModel, service, context.Transaction);
                        service.ID = result.FirstOrDefault();
                    }
                }
            }

            // Runs even when no services were given; a null list is turned into an empty array so
            // the parameters argument is never null.
            await
                DistributedDataOperationManager.UpdateSynchronizableEntityAsyncV2(context, carrier, new Destination(stores),
                    parameters:(services ?? Enumerable.Empty<ShippingServiceModel>()).ToArray());
        }

        #endregion
    }
}
