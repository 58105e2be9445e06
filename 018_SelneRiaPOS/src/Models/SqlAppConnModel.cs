/*
 * Lists the hosts and programs connected to the SQL Server whose program name starts with RMHPOS,
 * read from master.dbo.sysprocesses through the shared connection string. A failure is logged
 * along with the database-inaccessible message, and the rows read so far are returned.
 */
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.Helpers;
using SelneRia.POS.Core.Shared.Service.Logging;
using System;
using System.Collections.ObjectModel;
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace SelneRia.POS.Models
{
    public class SqlAppConnModel
    {
        public string Hostname { get; set; }
        public string Program_Name { get; set; }
    }

    public class SqlAppConnModelFactory
    {
        /// <summary>
        /// sysprocesses holds one row per session, so DISTINCT collapses several sessions from the
        /// same host and program into one row.
        /// </summary>
        const string SQL_GETCONNECTEDPOS_CMD = "SELECT DISTINCT [hostname], [Program_Name] FROM master.dbo.sysprocesses WHERE [Program_Name] LIKE 'RMHPOS%'";

        public static async Task<ObservableCollection<SqlAppConnModel>> GetConnectedPOSCollection()
        {
            var models = new ObservableCollection<SqlAppConnModel>();
            try
            {
                using (var cn = new SqlConnection(RHSettingsBase.ConnectionString))
                {
                    var cmd = new SqlCommand(SQL_GETCONNECTEDPOS_CMD, cn);
                    await cn.OpenAsync();

                    using (var rdr = await cmd.ExecuteReaderAsync())
                    {
                        while (await rdr.ReadAsync())
                        {
                            var model = new SqlAppConnModel();
                            // sysprocesses stores these columns as fixed-length nchar, so Trim
                            // removes the trailing padding.
                            model.Hostname = rdr[0].ToString().Trim();
                            model.Program_Name = rdr[1].ToString().Trim();
                            models.Add(model);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex);
                Logger.WriteMessage(SharedConstants.MAIN_ACTION_DATABASEINACCESSIBLE_MESSAGE);
            }
            return models;
        }
    }
}
