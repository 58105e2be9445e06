/*
 * Edits the roles of each application in RR_AppRole against a snapshot of the stored rows. Init
 * supplies the applications. OnLoad reads the snapshot into _saved and gives each application
 * copies of its saved roles, so edits never touch the snapshot and HasChanges can compare the two.
 * Save validates the codes and then, in one scope, deletes roles no longer listed, inserts new
 * ones (ID 0) and updates the rest, before reloading the snapshot.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Linq;
using MELDADEX.APP.Core;
using MELDADEX.APP.DB;
using MELDADEX.APP.Resources;

namespace MELDADEX.APP.BO
{
    /// <summary>
    /// The applications and their roles (RR_AppRole), edited together: roles added, renamed,
    /// made inactive or removed are written by Save.
    /// </summary>
    public class boSysAppRole : boBaseListEdit
    {
        private readonly BindingList<recSysAppRole> _list = new BindingList<recSysAppRole>();
        /// <summary>
        /// This is the stored state that OnLoad copies from, that HasChanges compares against and
        /// that Save uses to find deleted roles.
        /// </summary>
        private readonly SysAppRoleList _saved = new SysAppRoleList();

        public boSysAppRole(IBusinessContext context)
            : base(context, TableSchema.Blank("RR_AppRole", "Code"))
        {
        }

        public override IBindingList List
        {
            get { return _list; }
        }

        public void Init(recSysAppRole[] apps)
        {
            _list.Clear();
            // The caller's application objects are kept as they are, and their Roles lists are
            // filled by OnLoad.
            foreach (recSysAppRole app in apps ?? new recSysAppRole[0]) _list.Add(app);
        }

        protected override void OnLoad(int page)
        {
            _saved.Load(Database);
            foreach (recSysAppRole app in _list)
            {
                app.Roles.Clear();
                foreach (borSysAppRole role in _saved.Select(app.ID, true))
                {
                    // Each role is copied field by field, so editing it in the grid leaves the
                    // matching role in _saved unchanged.
                    app.Roles.Add(new borSysAppRole { ID = role.ID, AppID = role.AppID, Code = role.Code, Name = role.Name, Inactive = role.Inactive });
                }
            }
        }

        public override bool HasChanges
        {
            get
            {
                foreach (recSysAppRole app in _list)
                {
                    var saved = _saved.Select(app.ID, true);
                    // A difference in count catches both added and removed roles. Otherwise each
                    // role is matched by ID, and a new role with ID 0 finds no saved match, which
                    // counts as a change.
                    if (saved.Length != app.Roles.Count) return true;
                    foreach (borSysAppRole role in app.Roles)
                    {
                        borSysAppRole old = saved.FirstOrDefault(x => x.ID == role.ID);
                        if (old == null || old.Code != role.Code || old.Name != role.Name || old.Inactive != role.Inactive) return true;
                    }
                }
                return false;
            }
        }

        public override void Save()
        {
            foreach (recSysAppRole app in _list)
            {
                // Codes are compared per application, trimmed and case-insensitively, so " ab" and
                // "AB" in one application fail while the same code in two applications is allowed.
                // All checks run before any write, so a bad code leaves the database unchanged.
                var codes = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                foreach (borSysAppRole role in app.Roles)
                {
                    if (string.IsNullOrWhiteSpace(role.Code)) throw new ValidationException(ResAppText.ValueNotBlank(AppResource.FRM_SELECT_CODE));
                    if (!codes.Add(role.Code.Trim())) throw new ValidationException(ResAppText.Text("ERR_DUPLICATE_CODE", role.Code));
                }
            }
            using (SqlDatabaseScope scope = Database.CreateScope(false))
            {
                foreach (recSysAppRole app in _list)
                {
                    // New roles (ID 0) are left out, so any saved role whose ID is missing from
                    // this set was removed and gets deleted.
                    var kept = new HashSet<int>(app.Roles.Where(r => r.ID != 0).Select(r => r.ID));
                    foreach (borSysAppRole old in _saved.Select(app.ID, true).Where(x => !kept.Contains(x.ID)))
                    {
                        var del = new SqlCommand("DELETE FROM RR_AppRole WHERE [ID] = @id");
                        del.Parameters.AddWithValue("@id", old.ID);
                        scope.ExecuteNonQuery(del);
                    }
                    foreach (borSysAppRole role in app.Roles)
                    {
                        SqlCommand cmd = role.ID == 0
                            ? new SqlCommand("INSERT INTO RR_AppRole ([AppID], [Code], [Name], [Inactive]) VALUES (@app, @code, @name, @inactive); SELECT CAST(SCOPE_IDENTITY() AS int)")
                            : new SqlCommand("UPDATE RR_AppRole SET [Code] = @code, [Name] = @name, [Inactive] = @inactive WHERE [ID] = @id");
                        cmd.Parameters.AddWithValue("@app", app.ID);
                        cmd.Parameters.AddWithValue("@code", role.Code.Trim());
                        cmd.Parameters.AddWithValue("@name", (object)role.Name ?? string.Empty);
                        cmd.Parameters.AddWithValue("@inactive", role.Inactive);
                        cmd.Parameters.AddWithValue("@id", role.ID);
                        if (role.ID == 0)
                        {
                            // The identity from SCOPE_IDENTITY is written back to the role, so a
                            // later Save updates that row instead of inserting it again.
                            role.ID = Convert.ToInt32(scope.ExecuteScalar(cmd));
                            role.AppID = app.ID;
                        }
                        else
                        {
                            scope.ExecuteNonQuery(cmd);
                        }
                    }
                }
                scope.Commit();
            }
            // Reloading makes _saved match what was just written, so HasChanges is false until the
            // next edit.
            _saved.Load(Database);
        }
    }
}
