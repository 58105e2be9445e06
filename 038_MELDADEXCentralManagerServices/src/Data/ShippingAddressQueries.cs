/*
 * Lists the ship-to addresses of one customer, using QueriesBase with the ShipTo table. The query
 * joins each address to its customer and marks which address is that customer's primary one.
 */
using Dapper;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Models.Customer;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Services.Data
{
    public sealed class ShippingAddressQueries : QueriesBase<ShippingAddressModel>, IShippingAddressQueries
    {
        /// <summary>
        /// The filter is on the customer's AutoID. Addresses without a matching customer drop out,
        /// despite the left join. IsPrimary is 1 only where Customer.PrimaryShipToID equals the
        /// address's AutoID. FullAddress joins the parts with no separators, and under SQL Server's
        /// default settings a NULL part makes the whole value NULL.
        /// </summary>
        protected readonly string SqlSelectShippingAddressByCustID = @"SELECT       A.AutoID, A.ID, A.Name, A.Address + A.Address2 + A.City + A.State + A.Zip + A.Country AS FullAddress, A.Address, A.Address2, A.City, A.Company, A.Country, A.CustomerID, 
            A.State, A.Zip, A.EmailAddress, A.PhoneNumber, A.FaxNumber, CASE WHEN C.PrimaryShipToID = A.AutoID THEN 1 ELSE 0 END AS IsPrimary,
A.SyncGuid
                FROM            ShipTo AS A LEFT OUTER JOIN
            Customer AS C ON A.CustomerID = C.AutoID
            WHERE(C.AutoID = @AutoID)
            ORDER BY A.AutoID;";

        public ShippingAddressQueries(IConnectionStringFactory csf) : base(csf)
        {
        }

        protected override string TableName => "ShipTo";

        /// <summary>
        /// The parameter is the customer's AutoID, not a ship-to AutoID. Results come back ordered
        /// by address AutoID, and a customer without addresses gives an empty sequence.
        /// </summary>
        async Task<IEnumerable<ShippingAddressModel>> IShippingAddressQueries.GetShippingAddressByAutoID(int autoID)
        {
            using (var sql = new SqlConnection(_connectionStringFactory.GetConnectionString()))
            {
                await sql.OpenAsync().ConfigureAwait(true);
                return await sql.QueryAsync<ShippingAddressModel>(SqlSelectShippingAddressByCustID, new { AutoID = autoID }).ConfigureAwait(true);
            }
        }
    }
}
