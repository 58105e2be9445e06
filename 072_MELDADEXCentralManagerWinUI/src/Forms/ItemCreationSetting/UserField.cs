/*
 * Reads and writes the five user-field definitions of one profile in the MELDADEX_ICW_UserField
 * table, where a profile's fields occupy the consecutive Number values profile+1 through
 * profile+5. The constructor seeds an in-memory list with one entry per field and prepares
 * reusable SQL commands, and Load opens its own connection, selects the profile's rows and copies
 * them into that list by position. Callers edit the entries exposed through DataSource, check them
 * with Validate, then call Save inside their own transaction, which updates each row and inserts
 * it when no row matched. LoadTitle separately returns every dimension ID and title.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using MELDADEX.RMSPOP.Forms;
using MELDADEX.Central.Manager.WinUI.Helper;

namespace MELDADEX.Central.Manager.WinUI.Forms.ItemCreationSetting {

    /// <summary>
    /// Holds the five user fields of one profile, in a fixed order from UserField1 to UserField5.
    /// Load fills them from MELDADEX_ICW_UserField and Save writes them back.
    /// </summary>
    public class UserField {
        /// <summary>
        /// Always five entries in UserField1 to UserField5 order, since nothing adds or removes any
        /// after the constructor; Load overwrites them in place and Save reads them, so the index
        /// is the field's position within the profile.
        /// </summary>
        List<borUserField> _userFields;
        /// <summary>
        /// Base of the profile's Number range; it stays 0 until Load(int) sets it, and 0 makes Save
        /// number the fields 1 to 5.
        /// </summary>
        int _profileID;
        /// <summary>
        /// The command objects are built once and reused; each call rebinds their connection,
        /// transaction and parameter values before executing.
        /// </summary>
        SqlCommand cmdSelectUserFields;
        SqlCommand cmdUpdateUserField;
        SqlCommand cmdInsertUserFields;
        private SqlCommand cmdSelectTitle;

        /// <summary>
        /// Each entry starts with only its ID and UserField set, both to the same enum member, so
        /// DataSource and Save have five entries even when Load finds no rows.
        /// </summary>
        public UserField() {
            _userFields = new List<borUserField>();
            _userFields.Add(new borUserField { ID = enumID.UserField1, UserField = enumID.UserField1 });
            _userFields.Add(new borUserField { ID = enumID.UserField2, UserField = enumID.UserField2 });
            _userFields.Add(new borUserField { ID = enumID.UserField3, UserField = enumID.UserField3 });
            _userFields.Add(new borUserField { ID = enumID.UserField4, UserField = enumID.UserField4 });
            _userFields.Add(new borUserField { ID = enumID.UserField5, UserField = enumID.UserField5 });
            
            cmdSelectUserFields = new SqlCommand();
            cmdUpdateUserField = new SqlCommand();
            cmdInsertUserFields = new SqlCommand();
            this.cmdSelectTitle = new System.Data.SqlClient.SqlCommand();
            
            // Because @Num is an int, SQL Server converts the '1' and '5' literals to int and adds
            // them, so the filter selects Number @Num+1 through @Num+5; for profile 10 that is 11
            // to 15. For FType 3 rows the FORMAT1 column comes from the joined dimension and is
            // null when no dimension has that ID.
            cmdSelectUserFields.CommandText = "SELECT        UF.Number, UF.Name, UF.FType, UF.Length, UF.Format, CASE WHEN FTYPE = 3 THEN DIM.ID ELSE Format1 END AS FORMAT1, UF.Format2, UF.ListValues\r\nFROM            MELDADEX_ICW_UserField AS UF LEFT OUTER JOIN\r\n                         MELDADEX_ICW_Dimension AS DIM ON UF.Format1 = DIM.ID AND UF.FType = 3\r\nWHERE        (UF.Number >= CAST(@Num + '1' AS int)) AND (UF.Number <= CAST(@Num + '5' AS int))";
            cmdSelectUserFields.Parameters.AddRange(new SqlParameter[] { new SqlParameter("@Num", SqlDbType.Int, 4, "Number") });
            
            // Keyed by Number, so it changes only the row of the field being saved and affects
            // zero rows when that row does not exist yet, which Save uses to fall back to the
            // insert.
            cmdUpdateUserField.CommandText = "UPDATE       MELDADEX_ICW_UserField\r\nSET                Name = @Name, FType = @FType, Length = @Length, Format = @Format, Format1 = @Format1, Format2 = @Format2, ListValues = @ListValues\r\nWHERE        (Number = @ID)";
            cmdUpdateUserField.Parameters.AddRange(new SqlParameter[] { new SqlParameter("@Name", SqlDbType.NVarChar, 30, "Name"), new SqlParameter("@FType", SqlDbType.SmallInt, 2, "FType"), new SqlParameter("@Length", SqlDbType.Int, 4, "Length"), new SqlParameter("@Format", SqlDbType.NVarChar, 30, "Format"), new SqlParameter("@Format1", SqlDbType.Int, 4, "Format1"), new SqlParameter("@Format2", SqlDbType.Int, 4, "Format2"), new SqlParameter("@ListValues", SqlDbType.Text, 2147483647, "ListValues"), new SqlParameter("@ID", SqlDbType.Int, 4, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "Number", DataRowVersion.Original, null) });
            
            cmdInsertUserFields.CommandText = "INSERT INTO MELDADEX_ICW_UserField\r\n                         (Number, Name, FType, Length, Format, Format1, Format2, ListValues)\r\nVALUES        (@Number,@Name,@FType,@Length,@Format,@Format1,@Format2,@ListValues);";
            cmdInsertUserFields.Parameters.AddRange(new SqlParameter[] { new SqlParameter("@Number", SqlDbType.Int, 4, "Number"), new SqlParameter("@Name", SqlDbType.NVarChar, 30, "Name"), new SqlParameter("@FType", SqlDbType.SmallInt, 2, "FType"), new SqlParameter("@Length", SqlDbType.Int, 4, "Length"), new SqlParameter("@Format", SqlDbType.NVarChar, 30, "Format"), new SqlParameter("@Format1", SqlDbType.Int, 4, "Format1"), new SqlParameter("@Format2", SqlDbType.Int, 4, "Format2"), new SqlParameter("@ListValues", SqlDbType.Text, 2147483647, "ListValues") });

            // cmdSelectTitle
            this.cmdSelectTitle.CommandText = "SELECT        ID, Title\r\nFROM            MELDADEX_ICW_Dimension AS A";           
        }

        /// <summary>
        /// Opens and closes its own connection; when the query fails the message is shown and null
        /// is returned, while an exception from Open itself is not caught here and reaches the
        /// caller.
        /// </summary>
        public DataSet LoadTitle() {
            DataSet dsUF = null;
            SqlConnection cn = new SqlConnection(MELDADEX.Central.Manager.WinUI.Helper.Global.ConnectionString);
            SqlTransaction tran = null;
            cn.Open();
            try {
                dsUF = SelectTitle(cn);
                cn.Close();
            } catch (Exception ex) {
                if (tran != null) {
                    tran.Rollback();
                }
                cn.Close();
                ViewManagers.Dialog.HandleError(ex.Message);
            } 

            return dsUF;
        }

        /// <summary>
        /// Fills a new DataSet with all ID and Title rows of MELDADEX_ICW_Dimension over the
        /// caller's connection, which remains the caller's to manage.
        /// </summary>
        public DataSet SelectTitle(SqlConnection con) {
            var ds = new DataSet();

            cmdSelectTitle.Connection = con;       

            var adapter = new SqlDataAdapter(cmdSelectTitle);
            adapter.Fill(ds);

            return ds;
        }

        /// <summary>
        /// The number argument is the profile base, not a field number, so the result holds the
        /// rows of that profile's five-number range.
        /// </summary>
        public DataSet SelectUserFields(SqlConnection con, int number) {
            var ds = new DataSet();
            
            cmdSelectUserFields.Connection = con;
            cmdSelectUserFields.Parameters["@Num"].Value = number;           
            
            SqlDataAdapter adapter = new SqlDataAdapter(cmdSelectUserFields);
            adapter.Fill(ds);

            return ds;
        }

        /// <summary>
        /// Stores the profile ID first because the parameterless Load and Save both read it.
        /// </summary>
        public void Load(int profileID) {
            _profileID = profileID;
            this.Load();
        }

        /// <summary>
        /// Opens and closes its own connection per call; on an error the message goes to
        /// GlobalRMS.HandleError and the entries may be left partly filled.
        /// </summary>
        public void Load() {

            DataSet dsUF = null;
            
            SqlConnection cn = new SqlConnection(MELDADEX.Central.Manager.WinUI.Helper.Global.ConnectionString);            
            SqlTransaction tran = null;
            cn.Open();
            
            try {
                dsUF = SelectUserFields(cn, _profileID);
                
                // An empty result means the profile has no saved fields yet, and the entries keep
                // their current values.
                if (dsUF.Tables[0].Rows.Count > 0)
                {
                    AssignUserFields(dsUF);
                }
                
                cn.Close();
            } catch (Exception ex) {
                if (tran != null) {
                    tran.Rollback();
                }

                cn.Close();
                GlobalRMS.HandleError(ex.Message);
            }          
        }

        /// <summary>
        /// Copies row i into entry i for i from 0 to 4, so rows are matched to UserField1 to
        /// UserField5 by their position in the result, not by Number, though Number itself is taken
        /// from the row.
        /// </summary>
        void AssignUserFields(DataSet dsUF) {
            borUserField userField;
            for (int i = 0; i < 5; i++) {
                userField = new borUserField();
                DataRow dr = dsUF.Tables[0].Rows[i];

                _userFields[i].Number = Convert.ToInt16(dr["Number"]);
                _userFields[i].FieldName = Convert.ToString(dr["Name"]);
                _userFields[i].FieldType = (enumFieldType)Convert.ToInt16(dr["FType"]);

                _userFields[i].MaxLength = Convert.ToInt32(dr["Length"]);
                _userFields[i].Format = Convert.ToString(dr["Format"]);

                // Format1 is kept only for Dimension and Text fields, with a null column read as
                // 0; for every other type it is reset to 0 whatever the row holds.
                if (Convert.ToInt16(dr["FType"]) == (int)enumFieldType.Dimension ||
                    Convert.ToInt16(dr["FType"]) == (int)enumFieldType.Text) {
                    _userFields[i].Format1 = dr["Format1"] != DBNull.Value ? (Int16)Convert.ToInt16(dr["Format1"]) : (Int16)0;
                } else {
                    _userFields[i].Format1 = 0;
                }

                _userFields[i].Format2 = Convert.ToInt16(dr["Format2"]);
                _userFields[i].ListValue = Convert.ToString(dr["ListValues"]);
            }
        }

        /// <summary>
        /// A new array on each call, but its elements are the same objects as in the list, so edits
        /// made through it are what Validate and Save see.
        /// </summary>
        public borUserField[] DataSource
        {
            get { return _userFields.ToArray(); }
        }

        /// <summary>
        /// Checks only fields whose type is not NONE and throws a ValidationException naming the
        /// first field that fails, for a blank name, a Text field with MaxLength 0, or a Combo
        /// field with empty list values; otherwise returns true.
        /// </summary>
        public bool Validate() {
            if (_userFields.Count > 0) {
                foreach (borUserField uF in _userFields) {
                    if (uF.FieldType != enumFieldType.NONE) {
                        if (uF.FieldName == null || uF.FieldName.Trim().Length == 0) {
                            throw new APP.Core.ValidationException(
                                APP.Resources.AppResource.VAL_ENTER_FIELD_NAME + " " + uF.UserField);
                        }

                        if (uF.FieldType == enumFieldType.Text && uF.MaxLength == 0) {
                            throw new APP.Core.ValidationException(
                                APP.Resources.AppResource.VAL_SPECIFY_MAX_LEN + " " + uF.UserField);
                        }

                        if (uF.FieldType == enumFieldType.Combo && uF.ListValue.Trim().Length == 0) {
                            throw new APP.Core.ValidationException(
                                APP.Resources.AppResource.VAL_SPECIFY_LIST_VAL + " " + uF.UserField);
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Runs on the caller's transaction without committing or rolling it back; any exception is
        /// reported through GlobalRMS.HandleError and becomes a false return, leaving the caller to
        /// decide what to do with the transaction.
        /// </summary>
        public bool Save(SqlTransaction tran) {
            bool ret = false;

            try {
                int number = 0;
                // Numbers follow the profile base: profile 0 gives 1 to 5 and profile 10 gives 11
                // to 15, matching the range the select reads back.
                if (_profileID != 0) {
                    number = Convert.ToInt32(1 + _profileID);
                } else {
                    number = 1;
                }
                foreach (borUserField uF in _userFields) {
                    // Each entry's Number is overwritten here, so the value Load read from the row
                    // does not affect saving.
                    uF.Number = Convert.ToInt16(number);
                    AddUserFieldDetails(uF);
                    // Update first and insert only when no row matched, so saving works the same
                    // for new and existing profiles.
                    if (UpdateUserFields(tran, hsUserField) == 0) {
                        InsertUserFields(tran, hsUserField);
                    }
                    number = number + 1;
                }

                ret = true;
            } catch (Exception ex) {
                GlobalRMS.HandleError(ex.Message);
            }

            return ret;
        }

        /// <summary>
        /// Scratch holder for the entry being saved, replaced on each AddUserFieldDetails call and
        /// passed straight to the update and insert.
        /// </summary>
        Hashtable hsUserField;
        void AddUserFieldDetails(borUserField borUserField) {
            hsUserField = new Hashtable();
            hsUserField["Number"] = borUserField.Number;
            hsUserField["FieldName"] = borUserField.FieldName;
            hsUserField["FieldType"] = borUserField.FieldType;
            hsUserField["MaxLength"] = borUserField.MaxLength;
            // An empty or null Format is stored as a single space, and the update and insert apply
            // the same rule again.
            hsUserField["Format"] = string.IsNullOrEmpty(borUserField.Format) ? " " : borUserField.Format;
            hsUserField["Format1"] = borUserField.Format1;
            hsUserField["Format2"] = borUserField.Format2;
            hsUserField["ListValues"] = borUserField.ListValue;
        }

        /// <summary>
        /// Returns the affected row count, 0 when no row has that Number; the hashtable needs all
        /// eight keys, and Format must not be null because its ToString is called.
        /// </summary>
        public int UpdateUserFields(SqlTransaction tran, Hashtable hsUserField) {
            cmdUpdateUserField.Connection = tran.Connection;
            cmdUpdateUserField.Transaction = tran;

            cmdUpdateUserField.Parameters["@ID"].Value = hsUserField["Number"];
            // A missing name is sent as a single space and missing list values as database null.
            cmdUpdateUserField.Parameters["@Name"].Value = hsUserField["FieldName"] ?? " ";
            cmdUpdateUserField.Parameters["@FType"].Value = hsUserField["FieldType"];
            cmdUpdateUserField.Parameters["@Length"].Value = hsUserField["MaxLength"];
            cmdUpdateUserField.Parameters["@Format"].Value = string.IsNullOrEmpty(hsUserField["Format"].ToString()) ? " " : hsUserField["Format"];
            cmdUpdateUserField.Parameters["@Format1"].Value = hsUserField["Format1"];
            cmdUpdateUserField.Parameters["@Format2"].Value = hsUserField["Format2"];
            cmdUpdateUserField.Parameters["@ListValues"].Value = hsUserField["ListValues"] ?? DBNull.Value;
            return cmdUpdateUserField.ExecuteNonQuery();
        }
        /// <summary>
        /// Mirrors UpdateUserFields with the same key rules and null substitutions, adding Number
        /// as a column; the affected row count is not returned.
        /// </summary>
        public void InsertUserFields(SqlTransaction tran, Hashtable hsUserField) {
            cmdInsertUserFields.Connection = tran.Connection;
            cmdInsertUserFields.Transaction = tran;

            cmdInsertUserFields.Parameters["@Number"].Value = hsUserField["Number"];
            cmdInsertUserFields.Parameters["@Name"].Value = hsUserField["FieldName"] ?? " ";
            cmdInsertUserFields.Parameters["@FType"].Value = hsUserField["FieldType"];
            cmdInsertUserFields.Parameters["@Length"].Value = hsUserField["MaxLength"];
            cmdInsertUserFields.Parameters["@Format"].Value = string.IsNullOrEmpty(hsUserField["Format"].ToString()) ? " " : hsUserField["Format"];
            cmdInsertUserFields.Parameters["@Format1"].Value = hsUserField["Format1"];
            cmdInsertUserFields.Parameters["@Format2"].Value = hsUserField["Format2"];
            cmdInsertUserFields.Parameters["@ListValues"].Value = hsUserField["ListValues"] ?? DBNull.Value;
            cmdInsertUserFields.ExecuteNonQuery();
        }

        
    }
}
