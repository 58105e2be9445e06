/*
 * Reads configuration: the store-0 Configuration row and the first row of ConfigurationExt, whose
 * settings live in an XmlData column. Each method opens its own connection from the connection
 * string factory, outside any transaction context. The extended read validates the flag values
 * before copying them onto the model.
 */
using System;
using System.Data.SqlClient;
using System.Threading.Tasks;
using Dapper;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Configuration;
using MELDADEX.Central.Models.ExtendedProperties;

namespace MELDADEX.Central.Manager.Services.Data
{
    public sealed class ConfigurationQueries : IConfigurationQueries
    {
        private readonly IConnectionStringFactory _csf;

        public ConfigurationQueries(IConnectionStringFactory csf)
        {
            _csf = csf;
        }

         /// <summary>
         /// Yields at most one row, for StoreID 0.
         /// </summary>
         private const string SqlSelectConfiguration = @"Select * from Configuration WHERE StoreID=0 ";

        async Task<ConfigurationModel> IConfigurationQueries.GetCurrentConfigAsync()
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // Returns null when no store-0 row exists.
                return await sql.QueryFirstOrDefaultAsync<ConfigurationModel>(SqlSelectConfiguration);
                
            }
        }

        /// <summary>
        /// If ConfigurationExt has no rows, the new model is returned with its default values.
        /// </summary>
        public async Task<ConfigurationExtModel> GetConfigurationModelExtData()
        {
            var configurationExt = new ConfigurationExtModel();
            using (var con = new SqlConnection(_csf.GetConnectionString()))
            {
                await con.OpenAsync();
                // Each XmlData.query returns the element's text node. When an element is absent,
                // the query yields empty XML, which reads as an empty string.
                // CodeRandomWeightEAN13 is guarded with exist() so a missing element also gives
                // ''.
                var cmd =
                    new SqlCommand(@"SELECT XmlData.query('Configuration/ServerURL/text()') as ServerURL
                                        , XmlData.query('Configuration/CentralMode/text()') as CentralMode 
                                        , XmlData.query('Configuration/DoNotAllowNegativeTendering/text()') as DoNotAllowNegativeTendering 
                                        , (Case
                                                When xmldata.exist('/Configuration/CodeRandomWeightEAN13') = 1 Then XmlData.query('Configuration/CodeRandomWeightEAN13/text()')
                                                Else ''
                                            End) as CodeRandomWeightEAN13
                                        , SyncGuid
                                        FROM CONFIGURATIONEXT", con);

                var reader = await cmd.ExecuteReaderAsync();

                // Only the first row is read. Any further rows are ignored.
                if (reader.Read())
                {
                    // A flag is copied only when it parses as the integer 0 or 1. For example, "1"
                    // sets it, while "2", "true" or blank leave the model default in place.
                    if (!string.IsNullOrWhiteSpace(Convert.ToString(reader["CentralMode"])))
                    {
                        var value = -1;
                        if (int.TryParse(Convert.ToString(reader["CentralMode"]), out value))
                        {
                            if (value == 0 || value == 1)
                            {
                                configurationExt.CentralMode = value;
                            }
                        }
                    }

                    configurationExt.ServerURL = Convert.ToString(reader["ServerURL"]);

                    if (!string.IsNullOrWhiteSpace(Convert.ToString(reader["DoNotAllowNegativeTendering"])))
                    {
                        var value = -1;
                        if (int.TryParse(Convert.ToString(reader["DoNotAllowNegativeTendering"]), out value))
                        {
                            if (value == 0 || value == 1)
                            {
                                configurationExt.DoNotAllowNegativeTendering = value;
                            }
                        }
                    }

                    // No validation is applied; an absent element yields an empty string.
                    configurationExt.CodeRandomWeightEAN13 = Convert.ToString(reader["CodeRandomWeightEAN13"]);

                    ((SynchronizableModel)configurationExt).SyncGuid = Guid.Parse(Convert.ToString(reader["SyncGuid"]));

                    // Guid.Parse above throws FormatException when SyncGuid is NULL or not a GUID.
                    // In that case this line is never reached.
                    reader.Close();
                }
            }

            return configurationExt;
        }
    }
}
