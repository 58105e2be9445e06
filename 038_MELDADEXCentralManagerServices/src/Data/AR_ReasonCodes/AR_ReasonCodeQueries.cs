/*
 * Loads every row of the AR_ReasonCode table as AR_ReasonCodeModel objects through Dapper. Each
 * call opens its own SQL Server connection from the connection string the injected factory
 * returns.
 */
using System.Threading.Tasks;
using Dapper;
using System.Collections.Generic;
using System.Data.SqlClient;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Models.ARModel;
using System;

namespace MELDADEX.Central.Manager.Services.Data.AR_ReasonCodes
{
    public class AR_ReasonCodeQueries: MELDADEX.Central.Manager.Interfaces.Data.IAR_ReasonCodeQueries
    {
        private readonly Interfaces.Data.IConnectionStringFactory _csf;

        public AR_ReasonCodeQueries(IConnectionStringFactory csf)
        {
            this._csf = csf;
        }

        private const string SqlSelectReasonCode = "SELECT * FROM AR_ReasonCode";
        /// <summary>
        /// Reachable only through IAR_ReasonCodeQueries because it is implemented explicitly; the
        /// connection is disposed as soon as the awaited query returns.
        /// </summary>
        async Task<IEnumerable<AR_ReasonCodeModel>> Interfaces.Data.IAR_ReasonCodeQueries.GetReasonCodesAsync()
        {
            using (var sql = new SqlConnection(this._csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                return await sql.QueryAsync<AR_ReasonCodeModel>(AR_ReasonCodeQueries.SqlSelectReasonCode);
                    
            }
        }
    }
}
