/*
 * Reads terminal rows for AppId 30426 from the database into RRAppTerminalModel items. The factory
 * first checks whether MELDADEX_SubscriptionTerminal exists as a table. If it does, it reads that
 * table together with RR_AppTerminal; otherwise it reads RR_AppTerminal alone. Each table is
 * joined to Register.
 */
using SelneRia.POS.Core.Shared.Helpers;
using System.Data.SqlClient;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using System;

namespace SelneRia.POS.Models
{
    internal class RRAppTerminalModel
    {
        internal int AppId { get; set; }
        internal int RegisterId { get; set; }
        internal string Description { get; set; }
        internal int Number { get; set; }
    }

    internal class RRAppTerminalFactory
    {
        /// <summary>
        /// Counts only real tables named MELDADEX_SubscriptionTerminal, not views. A non-zero count
        /// switches to the union query.
        /// </summary>
        const string QRY_SUBSC_EXISTS = "SELECT COUNT(*) FROM INFORMATION_SCHEMA.TABLES WHERE [TABLE_NAME]='MELDADEX_SubscriptionTerminal' AND TABLE_TYPE='BASE TABLE'";

        /// <summary>
        /// {0} takes a table name, and the alias A lets one template serve both tables. Only rows
        /// whose RegisterId matches a Register ID come back.
        /// </summary>
        const string qry = "SELECT AppId, RegisterId, Description, Number FROM {0}\r\n" +
            "    [A] JOIN[Register] ON[A].RegisterId=[Register].ID WHERE[AppId] = 30426";

        /// <summary>
        /// Uses one open connection for both queries. Any exception, such as DBNull in an integer
        /// column, ends the read and returns the rows collected so far, possibly none.
        /// </summary>
        internal static async Task<ObservableCollection<RRAppTerminalModel>> GetRRTerminalCollection()
        {
            var models = new ObservableCollection<RRAppTerminalModel>();
            try
            {
                using (var cn = new SqlConnection(RHSettingsBase.ConnectionString ))
                {
                    await cn.OpenAsync();
                    var cmd = new SqlCommand(QRY_SUBSC_EXISTS, cn);
                    var subscExists = Convert.ToInt32(await cmd.ExecuteScalarAsync()) > 0;

                    var qrySelect = SQL_GETRRTERMINALS_CMD;
                    if (subscExists)
                        qrySelect = SQL_SUBSCRIPTION_TERMINALS ;

                    cmd = new SqlCommand(qrySelect, cn);
                    using (var rdr = await cmd.ExecuteReaderAsync())
                    {
                        while (await rdr.ReadAsync())
                        {
                            var model = new RRAppTerminalModel();
                            model.AppId = Convert.ToInt32(rdr["AppId"]);
                            model.RegisterId = Convert.ToInt32(rdr["RegisterId"]);
                            model.Description = rdr["Description"].ToString();
                            model.Number = Convert.ToInt32(rdr["Number"]);
                            models.Add(model);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return models;
        }

        /// <summary>
        /// UNION drops rows that are identical in all four columns, so a terminal listed in both
        /// tables appears once.
        /// </summary>
        static string SQL_SUBSCRIPTION_TERMINALS =
               string.Format(qry, "RR_AppTerminal") + " UNION " +
               string.Format(qry, "MELDADEX_SubscriptionTerminal");

        const int MGR_NUMBER = 30425;
        const int POS_NUMBER = 30426;
        const string MGR_CODE = "<MGR_CODE>";
        const string POS_CODE = "<POS_CODE>";

        /// <summary>
        /// Built from the const template during static initialization, before the factory method
        /// first reads it.
        /// </summary>
        static string SQL_GETRRTERMINALS_CMD = string.Format(qry, "RR_AppTerminal");
    }
}
