/*
 * Assigns each login at most one role code per application in RR_LoginRole. Init takes the
 * applications and logins and loads the roles that codes are checked against. OnLoad reads every
 * stored assignment into _saved and gives each login one borSysLoginRole per application.
 * HasChanges compares those entries with _saved, and Save checks every non-empty code, replaces
 * each login's rows and then reloads.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using MELDADEX.APP.Core;
using MELDADEX.APP.DB;
using MELDADEX.APP.Resources;

namespace MELDADEX.APP.BO
{
    /// <summary>
    /// The logins and the role each holds in each application (RR_LoginRole). A role code must
    /// be one of the application's active roles, or empty for none.
    /// </summary>
    public class boSysLoginRole : boBaseListEdit
    {
        private readonly BindingList<recSysLoginRole> _list = new BindingList<recSysLoginRole>();
        private readonly SysAppRoleList _roles = new SysAppRoleList();
        /// <summary>
        /// The keys are built by Key, so login 5 in application 2 gives "5:2". A value may be null.
        /// </summary>
        private readonly Dictionary<string, string> _saved = new Dictionary<string, string>();
        private recSysAppRole[] _apps = new recSysAppRole[0];

        public boSysLoginRole(IBusinessContext context)
            : base(context, TableSchema.Blank("RR_LoginRole", "LoginID", "RoleCode"))
        {
        }

        public override IBindingList List
        {
            get { return _list; }
        }

        public SysAppRoleList Roles
        {
            get { return _roles; }
        }

        /// <summary>
        /// Takes the applications and logins, and reads the roles the drop-downs offer.
        /// </summary>
        public void Init(recSysAppRole[] apps, recSysLoginRole[] logins)
        {
            _apps = apps ?? new recSysAppRole[0];
            // The roles are loaded before OnLoad can run, because every borSysLoginRole it creates
            // is handed _roles.
            _roles.Load(Database);
            _list.Clear();
            foreach (recSysLoginRole login in logins ?? new recSysLoginRole[0]) _list.Add(login);
        }

        protected override void OnLoad(int page)
        {
            _saved.Clear();
            using (SqlDataReader r = Database.DefaultScope.ExecuteReader(new SqlCommand("SELECT [LoginID], [AppID], [RoleCode] FROM RR_LoginRole")))
            {
                while (r.Read())
                {
                    _saved[Key(r.GetInt32(0), r.GetInt32(1))] = r.IsDBNull(2) ? null : r.GetString(2);
                }
            }
            foreach (recSysLoginRole login in _list)
            {
                login.Roles.Clear();
                foreach (recSysAppRole app in _apps)
                {
                    string code;
                    // TryGetValue leaves code null when no row exists, so an application without
                    // an assignment gets a null code.
                    _saved.TryGetValue(Key(login.ID, app.ID), out code);
                    login.Roles.Add(new borSysLoginRole(app.ID, app.Name, code, _roles));
                }
            }
        }

        public override bool HasChanges
        {
            get
            {
                foreach (recSysLoginRole login in _list)
                {
                    foreach (borSysLoginRole role in login.Roles)
                    {
                        string code;
                        _saved.TryGetValue(Key(login.ID, role.ID), out code);
                        // Null and empty count as equal, but the comparison is ordinal, so
                        // changing only the letter case counts as a change.
                        if (!string.Equals(code ?? string.Empty, role.RoleCode ?? string.Empty)) return true;
                    }
                }
                return false;
            }
        }

        public override void Save()
        {
            foreach (recSysLoginRole login in _list)
            {
                foreach (borSysLoginRole role in login.Roles)
                {
                    // An empty code means no role and is skipped. Any other code must exist for
                    // that application and be active.
                    if (string.IsNullOrEmpty(role.RoleCode)) continue;
                    borSysAppRole found = _roles.Find(role.ID, role.RoleCode);
                    if (found == null || found.Inactive)
                    {
                        throw new ValidationException(ResAppText.Text("ERR_INVALID_ROLE", role.RoleCode, role.Name));
                    }
                }
            }
            using (SqlDatabaseScope scope = Database.CreateScope(false))
            {
                foreach (recSysLoginRole login in _list)
                {
                    // Every row of the login is deleted first, including rows for applications not
                    // in _apps. Only the non-empty codes are then inserted again.
                    var del = new SqlCommand("DELETE FROM RR_LoginRole WHERE [LoginID] = @login");
                    del.Parameters.AddWithValue("@login", login.ID);
                    scope.ExecuteNonQuery(del);
                    foreach (borSysLoginRole role in login.Roles)
                    {
                        if (string.IsNullOrEmpty(role.RoleCode)) continue;
                        var ins = new SqlCommand("INSERT INTO RR_LoginRole ([LoginID], [AppID], [RoleCode]) VALUES (@login, @app, @code)");
                        ins.Parameters.AddWithValue("@login", login.ID);
                        ins.Parameters.AddWithValue("@app", role.ID);
                        // The code is written as Find returns it, and the validation above ensures
                        // Find is not null here.
                        ins.Parameters.AddWithValue("@code", _roles.Find(role.ID, role.RoleCode).Code);
                        scope.ExecuteNonQuery(ins);
                    }
                }
                scope.Commit();
            }
            // Reloading refreshes _saved and rebuilds each login's Roles from the stored rows, so
            // HasChanges is false afterward.
            OnLoad(CurrentPage);
        }

        private static string Key(int login, int app)
        {
            return login + ":" + app;
        }
    }
}
