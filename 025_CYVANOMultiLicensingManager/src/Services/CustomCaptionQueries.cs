/*
 * Loads custom caption rows whose Style matches any of the given styles, using a parameterised IN
 * list and Dapper to map each row.
 */
using MELDADEX.Central.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using CYVANO.MultiLicensingManager.Interfaces;
using CYVANO.MultiLicensingManager.Models;

namespace CYVANO.MultiLicensingManager.Services
{
    public sealed class CustomCaptionQueries : ICustomCaptionQueries
    {
        private readonly IConnectionStringFactory _csf;
        public CustomCaptionQueries(IConnectionStringFactory csf)
        {
            _csf = csf;
        }

        async Task<IEnumerable<CustomCaptionModel>> ICustomCaptionQueries.GetCustomCaptionsOfStylesAsync(params CustomCaptionStyle[] styles)
        {
            // Null or empty input returns an empty sequence without touching the database, so no
            // invalid "IN ()" is ever sent.
            if (styles == null || styles.Length == 0)
            {
                return Enumerable.Empty<CustomCaptionModel>();
            }
            var parameters = new DynamicParameters();
            var sb = new System.Text.StringBuilder();
            sb.Append("SELECT * from CustomCaption WHERE Style IN (");
            // Each style gets its own parameter, sent as its integer value; for two styles the
            // text becomes "... IN (@i0,@i1)".
            for (int i = 0; i < styles.Length; i++)
            {
                if (i > 0) sb.Append(",");
                var name = "@i" + i;
                sb.Append(name);
                parameters.Add(name, (int)styles[i], DbType.Int32);
            }
            sb.Append(")");
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                // Dapper opens the closed connection itself and buffers rows by default, so they
                // are read before the using block disposes it.
                return await sql.QueryAsync<CustomCaptionModel>(
                    sb.ToString(),
                    parameters,
                    commandType: System.Data.CommandType.Text
                );
            }
        }
    }
}
