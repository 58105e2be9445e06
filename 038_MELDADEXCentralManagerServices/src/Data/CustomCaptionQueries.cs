/*
 * Loads custom captions whose Style is in a given set. It builds a parameterised IN list with one
 * Int32 parameter per style and runs it on its own connection.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Dapper;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;

namespace MELDADEX.Central.Manager.Services.Data
{
    public sealed class CustomCaptionQueries : ICustomCaptionQueries
    {
        private readonly IConnectionStringFactory _csf;

        public CustomCaptionQueries(IConnectionStringFactory csf)
        {
            _csf = csf;
        }

        async Task<IEnumerable<CustomCaptionModel>> ICustomCaptionQueries.GetCustomCaptionsOfStylesAsync(
            params CustomCaptionStyle[] styles)
        {
            // An empty IN () is invalid SQL, so null or empty input returns an empty sequence
            // without touching the database.
            if (styles == null || styles.Length == 0)
                return Enumerable.Empty<CustomCaptionModel>();

            var dynamicParameters = new DynamicParameters();
            var sb = new StringBuilder();
            sb.Append("SELECT * from CustomCaption WHERE Style IN (");
            // Parameters are named by position. For two styles the text becomes "SELECT * from
            // CustomCaption WHERE Style IN (@i0,@i1)", with each enum value passed as its int.
            for (var i = 0; i < styles.Length; ++i)
            {
                if (i > 0) sb.Append(",");
                var paramName = "@i" + i;
                sb.Append(paramName);
                dynamicParameters.Add(paramName, (int) styles[i], DbType.Int32);
            }
            sb.Append(")");
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                // Dapper opens the closed connection for the query. Its default buffered result is
                // fully read before the connection is disposed.
                return await sql.QueryAsync<CustomCaptionModel>(sb.ToString(), dynamicParameters, commandType: CommandType.Text);
            }
        }
    }
}
