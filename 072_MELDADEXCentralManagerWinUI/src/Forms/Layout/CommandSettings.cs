/*
 * Reads, upserts and deletes rows of the MELDADEX_LoginData table that hold per-login, per-form
 * list settings, keyed by LoginID, FormName, Type and Number. GetList returns all rows for one
 * login and form, sorted by Type and then Number. Insert writes one row and updates it when the
 * key already exists. Delete removes the row with that key. The three methods keep no state
 * between calls beyond their cached commands, so they can be called in any order on one instance.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SqlClient;

using MELDADEX.Central.Manager.WinUI.Helper;

namespace MELDADEX.Central.Manager.WinUI.Forms.Layout
{
    /// <summary>
    /// Stores one MELDADEX_LoginData row per LoginID, FormName, Type and Number. Each command is
    /// built on first use and then kept. Every call opens its own connection and changes only the
    /// connection and the parameter values.
    /// </summary>
    public class CommandSettings
    {
        private const string TABLE_NAME = "MELDADEX_LoginData";

        /// <summary>
        /// There is one cached command per statement, built on the first call of its method and
        /// kept for the life of the instance. Each call overwrites every parameter value and the
        /// Connection before executing, so no value carries over from an earlier call.
        /// </summary>
        private SqlCommand sqlCmdSel = null;
        private SqlCommand sqlCmdIns = null;
        private SqlCommand sqlCmdDel = null;

        public recSysLoginData[] GetList(int LoginID, string formName)
        {
            using (SqlConnection cn = new SqlConnection(Global.ConnectionString))
            {
                cn.Open();
                if (this.sqlCmdSel == null)
                {
                    this.sqlCmdSel = new SqlCommand();
                    this.sqlCmdSel.CommandType = CommandType.Text;
                    this.sqlCmdSel.CommandText =
                        "SELECT Type, Number, Text, Data " +
                        "FROM MELDADEX_LoginData " +
                        "WHERE (LoginID = @LoginID) AND (FormName = @FormName) " +
                        "ORDER BY Type, Number";
                    this.sqlCmdSel.Parameters.AddRange(new SqlParameter[] {
                        new SqlParameter("@LoginID", SqlDbType.Int),
                        new SqlParameter("@FormName", SqlDbType.NVarChar, 500) });
                }
                this.sqlCmdSel.Parameters["@LoginID"].Value = LoginID;
                this.sqlCmdSel.Parameters["@FormName"].Value = formName;
                // The command outlives the connection, so it is pointed at the newly opened
                // connection on every call. The previous connection was already disposed by its
                // own using block.
                this.sqlCmdSel.Connection = cn;

                List<recSysLoginData> result = new List<recSysLoginData>();
                recSysLoginData rec;
                // Rows come back ordered by Type, then Number: rows stored as (3,2), (1,0), (3,0)
                // are returned as (1,0), (3,0), (3,2). A login and form with no rows yields an
                // empty array, not null.
                using (SqlDataReader reader = this.sqlCmdSel.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        rec = new recSysLoginData();
                        // Columns are read by their position in the SELECT list: Type and Number
                        // as bytes, Text and Data as strings. GetString throws on a NULL column,
                        // which is why Insert stores empty strings for null Text or Data.
                        rec.Type = reader.GetByte(0);
                        rec.Number = reader.GetByte(1);
                        rec.Text = reader.GetString(2);
                        rec.Data = reader.GetString(3);
                        result.Add(rec);
                    }
                }
                cn.Close();
                return result.ToArray();
            }
        }

        public void Insert(int LoginID, string FormName, recSysLoginData rec)
        {
            using (SqlConnection cn = new SqlConnection(Global.ConnectionString))
            {
                cn.Open();
                if (this.sqlCmdIns == null)
                {
                    // This is an upsert in one batch. If a row with the same four key values
                    // exists, only its Text and Data are replaced; otherwise a new row is
                    // inserted. Two calls with Type 3 and Number 2 for the same login and form
                    // leave one row holding the second call's Text and Data.
                    this.sqlCmdIns = new SqlCommand(
                        "if exists (SELECT * FROM MELDADEX_LoginData " +
                            "WHERE (LoginID = @LoginID) AND (FormName = @FormName) AND (Type = @Type) AND (Number = @Number)) " +
                            "UPDATE MELDADEX_LoginData SET Text = @Text, Data = @Data " +
                            "WHERE (LoginID = @LoginID) AND (FormName = @FormName) AND (Type = @Type) AND (Number = @Number) else " +
                            "INSERT INTO MELDADEX_LoginData (LoginID, FormName, Type, Number, Text, Data) " +
                            "VALUES (@LoginID, @FormName, @Type, @Number, @Text, @Data) ");
                    this.sqlCmdIns.CommandType = CommandType.Text;
                    this.sqlCmdIns.Parameters.AddRange(new SqlParameter[] {
                        new SqlParameter("@LoginID", SqlDbType.Int),
                        new SqlParameter("@FormName", SqlDbType.NVarChar, 500),
                        new SqlParameter("@Type", SqlDbType.TinyInt),
                        new SqlParameter("@Number", SqlDbType.TinyInt),
                        new SqlParameter("@Text", SqlDbType.NVarChar, 50),
                        new SqlParameter("@Data", SqlDbType.NText) });
                }
                this.sqlCmdIns.Parameters["@LoginID"].Value = LoginID;
                this.sqlCmdIns.Parameters["@FormName"].Value = FormName;
                this.sqlCmdIns.Parameters["@Type"].Value = rec.Type;
                this.sqlCmdIns.Parameters["@Number"].Value = rec.Number;
                // Null Text or Data is stored as an empty string. Callers that set only one of the
                // two (a record limit sets only Text, settings and layouts only Data) therefore
                // still write a non-null value to both columns.
                this.sqlCmdIns.Parameters["@Text"].Value = rec.Text == null ? "" : rec.Text;
                this.sqlCmdIns.Parameters["@Data"].Value = rec.Data == null ? "" : rec.Data;
                this.sqlCmdIns.Connection = cn;
                this.sqlCmdIns.ExecuteNonQuery();
                cn.Close();
            }
        }

        public void Delete(int LoginID, string FormName, recSysLoginData rec)
        {
            using (SqlConnection cn = new SqlConnection(Global.ConnectionString))
            {
                cn.Open();
                if (this.sqlCmdDel == null)
                {
                    // Removes only the one row that matches all four key values; the Text and Data
                    // of rec are ignored. A key with no row makes this a no-op.
                    this.sqlCmdDel = new SqlCommand(
                        "DELETE FROM MELDADEX_LoginData " +
                        "WHERE (LoginID = @LoginID) AND (FormName = @FormName) AND (Type = @Type) AND (Number = @Number)");
                    this.sqlCmdDel.CommandType = CommandType.Text;
                    this.sqlCmdDel.Parameters.AddRange(new SqlParameter[] {
                        new SqlParameter("@LoginID", SqlDbType.Int),
                        new SqlParameter("@FormName", SqlDbType.NVarChar, 500),
                        new SqlParameter("@Type", SqlDbType.TinyInt),
                        new SqlParameter("@Number", SqlDbType.TinyInt) });
                }
                this.sqlCmdDel.Parameters["@LoginID"].Value = LoginID;
                this.sqlCmdDel.Parameters["@FormName"].Value = FormName;
                this.sqlCmdDel.Parameters["@Type"].Value = rec.Type;
                this.sqlCmdDel.Parameters["@Number"].Value = rec.Number;
                this.sqlCmdDel.Connection = cn;
                this.sqlCmdDel.ExecuteNonQuery();
                cn.Close();
            }
        }
    }
}
