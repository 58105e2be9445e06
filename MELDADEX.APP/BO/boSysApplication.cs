/*
 * Stores whether each application module is enabled. Init fills List with the caller's module
 * objects. Save rewrites, for every module, the RR_APPLICATION row whose APPID is the module's ID
 * and whose ID is 0, with Text "1" when enabled and "0" otherwise. All of this runs in one scope
 * that commits only at the end.
 */
using System.ComponentModel;
using System.Data.SqlClient;
using MELDADEX.APP.DB;

namespace MELDADEX.APP.BO
{
    /// <summary>
    /// The modules of the application and whether each is enabled, kept in RR_APPLICATION
    /// (the module's number as APPID, ID 0, Text "1" or "0").
    /// </summary>
    public class boSysApplication
    {
        private readonly IBusinessContext _context;

        public boSysApplication(IBusinessContext context)
        {
            _context = context;
            List = new BindingList<recSysAppModule>();
        }

        public BindingList<recSysAppModule> List { get; }

        public void Init(recSysAppModule[] modules)
        {
            List.Clear();
            // The caller's objects are kept, so a change to their Enabled value shows up in Save.
            foreach (recSysAppModule m in modules ?? new recSysAppModule[0]) List.Add(m);
        }

        public void Save()
        {
            SqlDatabase database = ((IDatabaseContext)_context).Database;
            using (SqlDatabaseScope scope = database.CreateScope(false))
            {
                foreach (recSysAppModule m in List)
                {
                    // Deleting before inserting replaces any existing row for the module. Rows of
                    // the same APPID with another ID are left alone.
                    var del = new SqlCommand("DELETE FROM RR_APPLICATION WHERE [APPID] = @app AND [ID] = 0");
                    del.Parameters.AddWithValue("@app", m.ID);
                    scope.ExecuteNonQuery(del);
                    var ins = new SqlCommand("INSERT INTO RR_APPLICATION ([APPID], [ID], [TEXT]) VALUES (@app, 0, @text)");
                    ins.Parameters.AddWithValue("@app", m.ID);
                    ins.Parameters.AddWithValue("@text", m.Enabled ? "1" : "0");
                    scope.ExecuteNonQuery(ins);
                }
                scope.Commit();
            }
        }
    }
}
