/*
 * Copies all RR_AppRole rows into memory, ordered by AppID then Code, and answers role queries
 * from that copy; Select and Find see an empty list until Load has run.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using MELDADEX.APP.DB;

namespace MELDADEX.APP.BO
{
    /// <summary>
    /// The roles of all applications (RR_AppRole), read once.
    /// </summary>
    public class SysAppRoleList
    {
        private readonly List<borSysAppRole> _roles = new List<borSysAppRole>();

        public void Load(SqlDatabase database)
        {
            // Clearing first makes a repeated Load replace the copy instead of appending
            // duplicates.
            _roles.Clear();
            using (SqlDataReader r = database.DefaultScope.ExecuteReader(new SqlCommand(
                "SELECT [ID], [AppID], [Code], [Name], [Inactive] FROM RR_AppRole ORDER BY [AppID], [Code]")))
            {
                while (r.Read())
                {
                    // A NULL Name stays null and a NULL Inactive counts as active, while NULL in
                    // ID, AppID or Code makes the typed getters throw.
                    _roles.Add(new borSysAppRole
                    {
                        ID = r.GetInt32(0),
                        AppID = r.GetInt32(1),
                        Code = r.GetString(2),
                        Name = r.IsDBNull(3) ? null : r.GetString(3),
                        Inactive = !r.IsDBNull(4) && r.GetBoolean(4)
                    });
                }
            }
        }

        /// <summary>
        /// The roles of the application, without the inactive ones unless asked for.
        /// </summary>
        public borSysAppRole[] Select(int appId, bool inactive)
        {
            // For example, inactive false drops every role with Inactive true; true returns all
            // roles of appId in load order.
            return _roles.Where(x => x.AppID == appId && (inactive || !x.Inactive)).ToArray();
        }

        public borSysAppRole Find(int appId, string code)
        {
            // Codes match ignoring case; the first match in load order is returned, or null if
            // none.
            return _roles.FirstOrDefault(x => x.AppID == appId && string.Equals(x.Code, code, System.StringComparison.OrdinalIgnoreCase));
        }
    }
}
