/*
 * Reads every row of the AR_PaymentTerms table into a disconnected DataSet. A fresh SQL connection
 * comes from the injected connection-string factory, is opened, and is filled through a data
 * adapter. The connection is disposed when the method returns.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;
using MELDADEX.Central.Manager.Interfaces.Data;

namespace MELDADEX.Central.Manager.Services.Data
{
    public class PaymentTermQueries : IPaymentTermQueries
    {
        private readonly IConnectionStringFactory _csf;

        public PaymentTermQueries(IConnectionStringFactory csf)
        {
            _csf = csf;
        }

        async Task<DataSet> IPaymentTermQueries.GetPaymentTermAsync()
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync().ConfigureAwait(true);
                var da = new SqlDataAdapter(new SqlCommand
                {
                    Connection = sql,
                    CommandText = SqlSelectPaymentTerm
                });
                var ds = new DataSet();
                // Fill runs the query synchronously on the already opened connection. The filled
                // DataSet keeps its rows after the connection is disposed.
                da.Fill(ds);
                return ds;
            }
        }

        private const string SqlSelectPaymentTerm = @"SELECT * FROM AR_PaymentTerms";
    }
}
