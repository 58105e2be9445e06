/*
 * Looks up shipping carrier rows. It supplies the table name to the shared QueriesBase class,
 * which gets the connection-string factory, and adds a single lookup by carrier name that runs
 * through the base's query helper.
 */
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Data.ShippingCarriers;
using MELDADEX.Central.Models;
using System.Threading.Tasks;


namespace MELDADEX.Central.Manager.Services.Data.ShippingCarriers
{
    public class ShippingCarrierQueries : QueriesBase<ShippingCarrierModel>, IShippingCarrierQueries
    {
        public ShippingCarrierQueries(IConnectionStringFactory csf):base(csf)
        {
        }

        protected override string TableName
        {
            get
            {
                return "ShippingCarrier";
            }
        }

        public async Task<ShippingCarrierModel> GetModelByNameAsync(string name)
        {
            // The name is passed as a parameter to a LIKE comparison, so any % or _ characters in
            // it act as wildcards. The row that QueryFirstOrDefaultAsync picks is what comes back.
            return await QueryFirstOrDefaultAsync("SELECT * FROM [" + TableName + "] WHERE [Name] LIKE @Name", new { Name = name });
        }
    }
}
