/*
 * Reads shipping service rows. It names the table for QueriesBase and adds a lookup of every
 * service belonging to one carrier. That lookup bypasses the base class. It opens its own
 * SqlConnection from a stored copy of the connection-string factory and maps the rows with Dapper.
 */
using Dapper;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Data.ShippingCarriers;
using MELDADEX.Central.Models;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;


namespace MELDADEX.Central.Manager.Services.Data.ShippingCarriers
{
    public class ShippingServiceQueries : QueriesBase<ShippingServiceModel>, IShippingServiceQueries
    {

        /// <summary>
        /// String.Format fills {0} with the carrier id as text. For example, 7 ends the query with
        /// "[CarrierID] = 7".
        /// </summary>
        const string SQLSelectServiceByCarrier = "SELECT * FROM [ShippingService] WHERE [ShippingService].[CarrierID] = {0}";

        /// <summary>
        /// This is kept alongside the base's copy because GetShippingServiceByCarrierAsync builds
        /// its own connection from it.
        /// </summary>
        private readonly IConnectionStringFactory _csf;

        public ShippingServiceQueries(IConnectionStringFactory csf):base(csf)
        {
            _csf = csf;
        }

        protected override string TableName
        {
            get
            {
                return "ShippingService";
            }
        }

        public async Task<List<ShippingServiceModel>> GetShippingServiceByCarrierAsync(int id)
        {
            using (SqlConnection connection = new SqlConnection(_csf.GetConnectionString()))
            {
                await connection.OpenAsync();


                // The id is an int, so the formatted SQL holds only its digits. An id with no
                // services gives an empty result.
                var result = await connection.QueryAsync<ShippingServiceModel>(string.Format(SQLSelectServiceByCarrier, id));

                // ToList materialises the rows into the List the interface requires before the
                // using block disposes the connection.
                return result.ToList();
            }
        }
    }
}
