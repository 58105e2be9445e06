/*
 * Reads and writes product keys, subscription rows and store details in SQL Server.
 * PrepareCommands builds reusable SqlCommand objects whose SQL text comes from _Session.SQL. Most
 * public methods then point one of these commands at the caller's connection, fill its parameters
 * and run it, while others build a one-off command from inline SQL. The prepared commands are
 * fields shared by every call on the instance, so PrepareCommands must run before any method that
 * uses them, and each call overwrites the previous call's connection and parameter values. Store
 * details are written update-then-insert inside the caller's transaction, while KeyDataExists and
 * ProductKeyExists open and close their own connections.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace MELDADEX.ProdLicense.Rules
{
    /// <summary>
    /// PASSING VAKUES TO SP AND EXECUTE COMMANDS ARE DONE IN THIS CLASS
    /// </summary>
    public partial class Command
    {
        //Reference to SQL
        private Session _Session = null;

        //Serial Key SqlCommand objects
        private SqlCommand GetStoreInfoCommand;
        /// <summary>
        /// This field, the eight below it and GetStoreInfoCommand stay null until PrepareCommands
        /// builds them, so methods that use them throw NullReferenceException if called before it.
        /// </summary>
        private SqlCommand CreateTableCommandRR_AppKey;
        private SqlCommand InsertRR_AppKeyCommand;
        private SqlCommand UpdateRR_AppKeyCommand;
        private SqlCommand GetRR_AppKeyCommand;
        private SqlCommand SelectData1Command;
        private SqlCommand SelectCodeCommand;
        private SqlCommand SelectData2_3Command;
        private SqlCommand InsertMELDADEX_SUBSCRIPTIONCommand;
        private SqlCommand UpdateMELDADEX_SUBSCRIPTIONCommand;

        private int _InstalledOn = 0;

        /// <summary>
        /// CONSTRUCTOR
        /// </summary>
        public Command()
        {
            //Create a Session
            _Session = Session.Create();
        }

        /// <summary>
        /// PREPARE SQL COMMANDS the commands will only need to be created once
        /// since most of the values to be suplied by the SP are parameterized 
        /// sent from the application.
        /// </summary>
        /// <returns></returns>
        public bool PrepareCommands()
        {
            // ret becomes true only after every command is built, and there is no catch, so a
            // failure in any step propagates as an exception and false is never returned.
            bool ret = false;

            #region COMMAND : GetStoreInfo
            GetStoreInfoCommand = new SqlCommand();
            // SetActiveConnection gives the command a starting connection, but every method that
            // runs it first assigns its own connection argument, and that is the connection the
            // query uses.
            _Session.Database.SetActiveConnection(GetStoreInfoCommand);
            GetStoreInfoCommand.CommandType = CommandType.Text;
            // A CommandTimeout of 0 makes ADO.NET wait without limit, and every prepared command
            // here is set this way.
            GetStoreInfoCommand.CommandTimeout = 0;
            GetStoreInfoCommand.CommandText = _Session.SQL.GetStoreInfo();
            #endregion

            #region COMMAND : CreateTableRR_AppKey
            CreateTableCommandRR_AppKey = new SqlCommand();

            _Session.Database.SetActiveConnection(CreateTableCommandRR_AppKey);
            CreateTableCommandRR_AppKey.CommandType = CommandType.Text;
            CreateTableCommandRR_AppKey.CommandTimeout = 0;
            CreateTableCommandRR_AppKey.CommandText = _Session.SQL.CreateTableRR_AppKey();

            #endregion

            #region COMMAND : SaveRR_AppKeyCommand
            InsertRR_AppKeyCommand = new SqlCommand();

            _Session.Database.SetActiveConnection(InsertRR_AppKeyCommand);
            InsertRR_AppKeyCommand.CommandType = CommandType.Text;
            InsertRR_AppKeyCommand.CommandTimeout = 0;
            InsertRR_AppKeyCommand.CommandText = _Session.SQL.InsertProductKey();
            // These names are the keys InsertProductKey looks up with Parameters[...], so renaming
            // one means renaming the other or the lookup throws.
            InsertRR_AppKeyCommand.Parameters.Add("Id", SqlDbType.Int);
            InsertRR_AppKeyCommand.Parameters.Add("Code", SqlDbType.NVarChar, 200);
            InsertRR_AppKeyCommand.Parameters.Add("Name", SqlDbType.NVarChar, 200);
            // Version is declared Int while the calling method passes a double, so the value is
            // converted to the declared type when the command runs.
            InsertRR_AppKeyCommand.Parameters.Add("Version", SqlDbType.Int);
            InsertRR_AppKeyCommand.Parameters.Add("ExpiryDate", SqlDbType.DateTime, 8);
            InsertRR_AppKeyCommand.Parameters.Add("ExtData", SqlDbType.NVarChar, 2000); 
            #endregion

            #region COMMAND : UpdateRR_AppKeyCommand
            UpdateRR_AppKeyCommand = new SqlCommand();

            _Session.Database.SetActiveConnection(UpdateRR_AppKeyCommand);
            UpdateRR_AppKeyCommand.CommandType = CommandType.Text;
            UpdateRR_AppKeyCommand.CommandTimeout = 0;
            UpdateRR_AppKeyCommand.CommandText = _Session.SQL.UpdateProductKey();
            // The update declares the same parameters as the insert except ExtData, and
            // UpdateProductKey takes no ExtData argument to fill one.
            UpdateRR_AppKeyCommand.Parameters.Add("Id", SqlDbType.Int);
            UpdateRR_AppKeyCommand.Parameters.Add("Code", SqlDbType.NVarChar, 200);
            UpdateRR_AppKeyCommand.Parameters.Add("Name", SqlDbType.NVarChar, 200);
            UpdateRR_AppKeyCommand.Parameters.Add("Version", SqlDbType.Int);
            UpdateRR_AppKeyCommand.Parameters.Add("ExpiryDate", SqlDbType.DateTime, 8);
            
            
            #endregion

            #region COMMAND : GetRR_AppKeyCommand
            GetRR_AppKeyCommand = new SqlCommand();

            _Session.Database.SetActiveConnection(GetRR_AppKeyCommand);
            GetRR_AppKeyCommand.CommandType = CommandType.Text;
            GetRR_AppKeyCommand.CommandTimeout = 0;
            GetRR_AppKeyCommand.CommandText = _Session.SQL.GetProductKey();
            // Only Id is bound; GetProductKey sets it before reading the first column of the
            // result.
            GetRR_AppKeyCommand.Parameters.Add("Id", SqlDbType.Int);
            #endregion

            #region COMMAND : SelectData1Command
            SelectData1Command = new SqlCommand();

            _Session.Database.SetActiveConnection(SelectData1Command);
            SelectData1Command.CommandType = CommandType.Text;
            SelectData1Command.CommandTimeout = 0;
            SelectData1Command.CommandText = _Session.SQL.SelectData1();
            #endregion

            #region COMMAND : SelectCodeCommand
            SelectCodeCommand = new SqlCommand();

            _Session.Database.SetActiveConnection(SelectCodeCommand);
            SelectCodeCommand.CommandType = CommandType.Text;
            SelectCodeCommand.CommandTimeout = 0;
            SelectCodeCommand.CommandText = _Session.SQL.SelectCode();
            #endregion

            #region COMMAND : SelectData2_3Command
            SelectData2_3Command = new SqlCommand();

            _Session.Database.SetActiveConnection(SelectData2_3Command);
            SelectData2_3Command.CommandType = CommandType.Text;
            SelectData2_3Command.CommandTimeout = 0;
            SelectData2_3Command.CommandText = _Session.SQL.SelectData2_3();
            #endregion

            #region COMMAND : InsertMELDADEX_SUBSCRIPTIONCommand
            InsertMELDADEX_SUBSCRIPTIONCommand = new SqlCommand();

            _Session.Database.SetActiveConnection(InsertMELDADEX_SUBSCRIPTIONCommand);
            InsertMELDADEX_SUBSCRIPTIONCommand.CommandType = CommandType.Text;
            InsertMELDADEX_SUBSCRIPTIONCommand.CommandTimeout = 0;
            InsertMELDADEX_SUBSCRIPTIONCommand.CommandText = _Session.SQL.InsertSubscriptionProductKey();
            // This pair keys rows on Product_ID rather than Id, and InsertSubscriptionProductKey
            // and UpdateSubscriptionProductKey look parameters up by these exact names.
            InsertMELDADEX_SUBSCRIPTIONCommand.Parameters.Add("Product_ID", SqlDbType.Int);
            InsertMELDADEX_SUBSCRIPTIONCommand.Parameters.Add("Code", SqlDbType.NVarChar, 200);
            InsertMELDADEX_SUBSCRIPTIONCommand.Parameters.Add("Name", SqlDbType.NVarChar, 200);
            InsertMELDADEX_SUBSCRIPTIONCommand.Parameters.Add("Version", SqlDbType.Int);
            InsertMELDADEX_SUBSCRIPTIONCommand.Parameters.Add("ExpiryDate", SqlDbType.DateTime, 8);
            InsertMELDADEX_SUBSCRIPTIONCommand.Parameters.Add("ExtData", SqlDbType.NVarChar, 2000);
            #endregion

            #region COMMAND : UpdateMELDADEX_SUBSCRIPTIONCommand
            UpdateMELDADEX_SUBSCRIPTIONCommand = new SqlCommand();

            _Session.Database.SetActiveConnection(UpdateMELDADEX_SUBSCRIPTIONCommand);
            UpdateMELDADEX_SUBSCRIPTIONCommand.CommandType = CommandType.Text;
            UpdateMELDADEX_SUBSCRIPTIONCommand.CommandTimeout = 0;
            UpdateMELDADEX_SUBSCRIPTIONCommand.CommandText = _Session.SQL.UpdateSubscriptionProductKey();
            UpdateMELDADEX_SUBSCRIPTIONCommand.Parameters.Add("Product_ID", SqlDbType.Int);
            UpdateMELDADEX_SUBSCRIPTIONCommand.Parameters.Add("Code", SqlDbType.NVarChar, 200);
            UpdateMELDADEX_SUBSCRIPTIONCommand.Parameters.Add("Name", SqlDbType.NVarChar, 200);
            UpdateMELDADEX_SUBSCRIPTIONCommand.Parameters.Add("Version", SqlDbType.Int);
            UpdateMELDADEX_SUBSCRIPTIONCommand.Parameters.Add("ExpiryDate", SqlDbType.DateTime, 8);
            #endregion
            ret = true;


            return ret;
        }

        /// <summary>
        /// INSERT STORE DETAILS INTO CONFIGURATION TABLE
        /// </summary>
        /// <param name="tran"></param>
        public void InsertStoreDetails(SqlTransaction tran, StoreDetails store)
        {
            // eff receives the UPDATE's affected-row count, which decides whether the INSERT below
            // runs.
            int eff = 0, eff1=0;
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = tran.Connection;
            // Both commands join the caller's transaction, so committing or rolling back the write
            // is left to the caller, and tran must be a live transaction or tran.Connection
            // throws.
            cmd.Transaction = tran;
            cmd.CommandTimeout = 0;
            // The UPDATE has no WHERE clause, so it rewrites every row of Configuration; with one
            // existing row eff is 1 and no insert follows.
            cmd.CommandText = "UPDATE Configuration SET StoreName = @StoreName, StoreAddress1 = @StoreAddress1, StoreAddress2 = @StoreAddress2, " +
            "StoreCity = @StoreCity, StoreZip = @StoreZip, StoreState = @StoreState, StoreCountry = @StoreCountry, StorePhone = @StorePhone, StoreFax = @StoreFax, " +
            "StoreEmail = @StoreEmail";
            // store.address fills StoreAddress1 and store.postal_code fills StoreZip, while the
            // other fields map to the column of the same meaning.
            cmd.Parameters.AddWithValue("@StoreName", store.name);
            cmd.Parameters.AddWithValue("@StoreAddress1", store.address);
            cmd.Parameters.AddWithValue("@StoreAddress2", store.address2);
            cmd.Parameters.AddWithValue("@StoreCity", store.city);
            cmd.Parameters.AddWithValue("@StoreZip", store.postal_code);
            cmd.Parameters.AddWithValue("@StoreState", store.state);
            cmd.Parameters.AddWithValue("@StoreCountry", store.country);
            cmd.Parameters.AddWithValue("@StorePhone", store.phone);
            cmd.Parameters.AddWithValue("@StoreFax", store.fax);
            cmd.Parameters.AddWithValue("@StoreEmail", store.email);
            eff = cmd.ExecuteNonQuery();

            // Zero affected rows means Configuration holds no row, so exactly one row is inserted;
            // on a fresh table the UPDATE returns 0 and the INSERT creates the single row.
            if (eff == 0)
            {
                    SqlCommand cmd1 = new SqlCommand();
                    cmd1.Connection = tran.Connection;
                    cmd1.Transaction = tran;
                    cmd1.CommandTimeout = 0;
                    cmd1.CommandText = "INSERT INTO Configuration (StoreName, StoreAddress1, StoreAddress2, StoreCity, StoreZip, StoreState, StoreCountry, " +
                                       "StorePhone, StoreFax, StoreEmail) VALUES (@StoreName, @StoreAddress1, @StoreAddress2, @StoreCity, @StoreZip, " +
                                       "@StoreState, @StoreCountry, @StorePhone, @StoreFax, @StoreEmail)" ;
                    cmd1.Parameters.AddWithValue("@StoreName", store.name);
                    cmd1.Parameters.AddWithValue("@StoreAddress1", store.address);
                    cmd1.Parameters.AddWithValue("@StoreAddress2", store.address2);
                    cmd1.Parameters.AddWithValue("@StoreCity", store.city);
                    cmd1.Parameters.AddWithValue("@StoreZip", store.postal_code);
                    cmd1.Parameters.AddWithValue("@StoreState", store.state);
                    cmd1.Parameters.AddWithValue("@StoreCountry", store.country);
                    cmd1.Parameters.AddWithValue("@StorePhone", store.phone);
                    cmd1.Parameters.AddWithValue("@StoreFax", store.fax);
                    cmd1.Parameters.AddWithValue("@StoreEmail", store.email);
                    eff1 = cmd1.ExecuteNonQuery();

            }

        }

        /// <summary>
        /// INSERT STORE DETAILS INTO CONFIGURATION TABLE
        /// </summary>
        /// <param name="tran"></param>
        public void InsertHQStoreDetails(SqlTransaction tran, StoreDetails store)
        {
            int eff = 0, eff1 = 0;
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = tran.Connection;
            cmd.Transaction = tran;
            cmd.CommandTimeout = 0;
            // Same update-then-insert as InsertStoreDetails, but against HQConfiguration: phone,
            // fax and email land in HQPhoneNumber, HQFaxNumber and HQEmailAddress, and the rest in
            // the matching HQ-prefixed columns.
            cmd.CommandText = "UPDATE HQConfiguration SET HQName = @StoreName, HQAddress1 = @StoreAddress1, HQAddress2 = @StoreAddress2, " +
                "HQCity = @StoreCity, HQZip = @StoreZip, HQState = @StoreState, HQCountry = @StoreCountry, HQPhoneNumber = @StorePhone, HQFaxNumber = @StoreFax, " +
                "HQEmailAddress = @StoreEmail";
            cmd.Parameters.AddWithValue("@StoreName", store.name);
            cmd.Parameters.AddWithValue("@StoreAddress1", store.address);
            cmd.Parameters.AddWithValue("@StoreAddress2", store.address2);
            cmd.Parameters.AddWithValue("@StoreCity", store.city);
            cmd.Parameters.AddWithValue("@StoreZip", store.postal_code);
            cmd.Parameters.AddWithValue("@StoreState", store.state);
            cmd.Parameters.AddWithValue("@StoreCountry", store.country);
            cmd.Parameters.AddWithValue("@StorePhone", store.phone);
            cmd.Parameters.AddWithValue("@StoreFax", store.fax);
            cmd.Parameters.AddWithValue("@StoreEmail", store.email);
            eff = cmd.ExecuteNonQuery();

            // As above, the INSERT runs only when the WHERE-less UPDATE touched no row.
            if (eff == 0)
            {
                SqlCommand cmd1 = new SqlCommand();
                cmd1.Connection = tran.Connection;
                cmd1.Transaction = tran;
                cmd1.CommandTimeout = 0;
                cmd1.CommandText = "INSERT INTO HQConfiguration (HQName, HQAddress1, HQAddress2, HQCity, HQZip, HQState, HQCountry, " +
                                   "HQPhoneNumber, HQFaxNumber, HQEmailAddress) VALUES (@StoreName, @StoreAddress1, @StoreAddress2, @StoreCity, @StoreZip, " +
                                   "@StoreState, @StoreCountry, @StorePhone, @StoreFax, @StoreEmail)";
                cmd1.Parameters.AddWithValue("@StoreName", store.name);
                cmd1.Parameters.AddWithValue("@StoreAddress1", store.address);
                cmd1.Parameters.AddWithValue("@StoreAddress2", store.address2);
                cmd1.Parameters.AddWithValue("@StoreCity", store.city);
                cmd1.Parameters.AddWithValue("@StoreZip", store.postal_code);
                cmd1.Parameters.AddWithValue("@StoreState", store.state);
                cmd1.Parameters.AddWithValue("@StoreCountry", store.country);
                cmd1.Parameters.AddWithValue("@StorePhone", store.phone);
                cmd1.Parameters.AddWithValue("@StoreFax", store.fax);
                cmd1.Parameters.AddWithValue("@StoreEmail", store.email);
                eff1 = cmd1.ExecuteNonQuery();
            }

        }

        /// <summary>
        /// GET STORE DETAILS FROM RR_APPKEY
        /// </summary>
        /// <param name="con"></param>
        /// <returns></returns>
        public DataSet GetstoreDetails(SqlConnection con)
        {
            // The shared prepared command is bound to con for this call, and its rows are loaded
            // through _Session.Database.GetDataSet.
            GetStoreInfoCommand.Connection = con;
            return _Session.Database.GetDataSet(GetStoreInfoCommand);
        }

        public DataSet GetStoreDetailsFromAppKeyExtData(SqlConnection cn)
        {
            try
            {
                // A fresh, parameterless command is built on each call rather than reusing a
                // prepared field.
                SqlCommand GetStoreDetailsFromAppKeyCommand = new SqlCommand(_Session.SQL.GetStoreDetailsFromAppKey(), cn);
                return _Session.Database.GetDataSet(GetStoreDetailsFromAppKeyCommand);
            }
            catch
            {
                // Any exception yields null, so callers must treat null as a failure distinct from
                // an empty DataSet.
                return null;
            }
        }


        /// <summary>
        /// CREATE THE RR_APPKEY TABLE
        /// </summary>
        /// <param name="con"></param>
        public void CreateRR_AppKey(SqlConnection con)
        {
            CreateTableCommandRR_AppKey.Connection = con;
            // Runs the DDL text from _Session.SQL.CreateTableRR_AppKey on the given connection,
            // and any server error propagates to the caller.
            CreateTableCommandRR_AppKey.ExecuteNonQuery();
        }

        /// <summary>
        /// INSERT DATA IN TO RR_APPKEY TABLE
        /// </summary>
        /// <param name="con"></param>
        /// <param name="id"></param>
        /// <param name="Code"></param>
        /// <param name="Name"></param>
        /// <param name="Version"></param>
        /// <param name="ExpDate"></param>
        public void InsertProductKey(SqlConnection con, int id, string Code, string Name,
            double Version, DateTime? ExpDate, string ExtData)
        {
            InsertRR_AppKeyCommand.Connection = con;
            InsertRR_AppKeyCommand.Parameters["Id"].Value = id;
            InsertRR_AppKeyCommand.Parameters["Code"].Value = Code;
            InsertRR_AppKeyCommand.Parameters["Name"].Value = Name;
            InsertRR_AppKeyCommand.Parameters["Version"].Value = Version;
            // GetDBValue turns a null ExpDate into DBNull.Value, so the column receives SQL NULL.
            InsertRR_AppKeyCommand.Parameters["ExpiryDate"].Value = GetDBValue(ExpDate);
            InsertRR_AppKeyCommand.Parameters["ExtData"].Value = ExtData;
            // Nothing is returned, so a failed insert surfaces only as an exception from
            // ExecuteNonQuery.
            InsertRR_AppKeyCommand.ExecuteNonQuery();
        }

        /// <summary>
        /// UPDATE DATA TO RR_APPKEY TABLE
        /// </summary>
        /// <param name="con"></param>
        /// <param name="id"></param>
        /// <param name="Code"></param>
        /// <param name="Name"></param>
        /// <param name="Version"></param>
        /// <param name="ExpDate"></param>
        /// <returns></returns>
        public int UpdateProductKey(SqlConnection con, int id, string Code, string Name,
            double Version, DateTime? ExpDate)
        {
            
            int ret = 0, rt;
            UpdateRR_AppKeyCommand.Connection = con;
            UpdateRR_AppKeyCommand.Parameters["Id"].Value = id;
            UpdateRR_AppKeyCommand.Parameters["Code"].Value = Code;
            UpdateRR_AppKeyCommand.Parameters["Name"].Value = Name;
            UpdateRR_AppKeyCommand.Parameters["Version"].Value = Version;
            UpdateRR_AppKeyCommand.Parameters["ExpiryDate"].Value = GetDBValue(ExpDate);
            // rt is the affected-row count from ExecuteNonQuery, returned unchanged, so a caller
            // can test for 0 to learn that no row matched.
            rt = UpdateRR_AppKeyCommand.ExecuteNonQuery();

            ret = rt;

            return ret;
        }

        /// <summary>
        /// INSERT DATA INTO MELDADEX_SUBSCRIPTION
        /// </summary>
        /// <param name="con"></param>
        /// <param name="id"></param>
        /// <param name="Code"></param>
        /// <param name="Name"></param>
        /// <param name="Version"></param>
        /// <param name="ExpDate"></param>
        /// <param name="ExtData"></param>
        public void InsertSubscriptionProductKey(SqlConnection con, int ProdNum, string Code, string Name,
            double Version, DateTime? ExpDate, string ExtData)
        {
            InsertMELDADEX_SUBSCRIPTIONCommand.Connection = con;
            // ProdNum is written to Product_ID; ExtData can be set only here, since the matching
            // update command has no ExtData parameter.
            InsertMELDADEX_SUBSCRIPTIONCommand.Parameters["Product_ID"].Value = ProdNum;
            InsertMELDADEX_SUBSCRIPTIONCommand.Parameters["Code"].Value = Code;
            InsertMELDADEX_SUBSCRIPTIONCommand.Parameters["Name"].Value = Name;
            InsertMELDADEX_SUBSCRIPTIONCommand.Parameters["Version"].Value = Version;
            InsertMELDADEX_SUBSCRIPTIONCommand.Parameters["ExpiryDate"].Value = GetDBValue(ExpDate);
            InsertMELDADEX_SUBSCRIPTIONCommand.Parameters["ExtData"].Value = ExtData;
            InsertMELDADEX_SUBSCRIPTIONCommand.ExecuteNonQuery();

        }

        /// <summary>
        /// UPDATE DATA IN MELDADEX_SUBSCRIPTION
        /// </summary>
        /// <param name="con"></param>
        /// <param name="id"></param>
        /// <param name="Code"></param>
        /// <param name="Name"></param>
        /// <param name="Version"></param>
        /// <param name="ExpDate"></param>
        /// <returns></returns>
        public int UpdateSubscriptionProductKey(SqlConnection con, int ProdID, string Code, string Name,
            double Version, DateTime? ExpDate)
        {
            int ret = 0, rt;
            UpdateMELDADEX_SUBSCRIPTIONCommand.Connection = con;
            UpdateMELDADEX_SUBSCRIPTIONCommand.Parameters["Product_ID"].Value = ProdID;
            UpdateMELDADEX_SUBSCRIPTIONCommand.Parameters["Code"].Value = Code;
            UpdateMELDADEX_SUBSCRIPTIONCommand.Parameters["Name"].Value = Name;
            UpdateMELDADEX_SUBSCRIPTIONCommand.Parameters["Version"].Value = Version;
            UpdateMELDADEX_SUBSCRIPTIONCommand.Parameters["ExpiryDate"].Value = GetDBValue(ExpDate);
            // Returns the affected-row count as UpdateProductKey does, with 0 meaning no row
            // matched ProdID.
            rt = UpdateMELDADEX_SUBSCRIPTIONCommand.ExecuteNonQuery();

            ret = rt;

            return ret;
        }

        /// <summary>
        /// RENEW SUBSCRIPTION
        /// </summary>
        /// <param name="con"></param>
        /// <param name="id"></param>
        /// <param name="Code"></param>
        /// <param name="Name"></param>
        /// <param name="Version"></param>
        /// <param name="ExpDate"></param>
        /// <returns></returns>
        public int RenewSubscriptionProductKey(SqlConnection con, int ProdID, string oldCode, string newCode, string Name,
            double Version, DateTime? ExpDate)
        {
            int ret = 0, rt;
            // The WHERE clause matches both Product_ID and the current code, so only the row
            // holding oldCode is renewed: ProdID 5 with oldCode "A" changes only rows with
            // Product_ID 5 and Code "A", and it returns 0 if there are none. KeyDate comes from
            // the server clock through GetDate().
            SqlCommand cmd = new SqlCommand("Update MELDADEX_Subscription set Code = @NewCode, Name = @Name, Version = @Version, KeyDate = GetDate()," +
                "ExpDate = @ExpiryDate Where Product_ID = @Product_ID and Code = @OldCode", con);
            cmd.Parameters.AddWithValue("@NewCode", newCode);
            cmd.Parameters.AddWithValue("@oldCode", oldCode);
            cmd.Parameters.AddWithValue("@Product_ID", ProdID);
            cmd.Parameters.AddWithValue("@Name", Name);
            cmd.Parameters.AddWithValue("@Version", Version);
            // A null ExpDate goes through GetDBValue and clears ExpDate to SQL NULL.
            cmd.Parameters.AddWithValue("@ExpiryDate", GetDBValue(ExpDate));
            rt = cmd.ExecuteNonQuery();

            ret = rt;
            return ret;
        }

        /// <summary>
        /// FUNCTION : GetDBValue
        /// RETURNS A VALID DATABASE VALUE WHILE CREATING COMMANDS
        /// FOR INSERT OR UPDATE WITH NULLABLE PARAMETER VALUES
        /// TO ACCEPT NULL VALUES
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        private object GetDBValue(DateTime? val)
        {
            // ADO.NET sends SQL NULL only for DBNull.Value, so a null DateTime? is mapped to it,
            // while a set value is boxed as DateTime; null gives DBNull.Value, and a date gives
            // that same DateTime.
            return val.HasValue ? (object)val.Value : DBNull.Value;
        }

        /// <summary>
        /// GET PRODUCT KEY USING ID
        /// </summary>
        /// <param name="con"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public string GetProductKey(SqlConnection con, int id)
        {
            SqlDataReader rs;
            string ret = null, str;
            GetRR_AppKeyCommand.Connection = con;
            GetRR_AppKeyCommand.Parameters["Id"].Value = id;
            rs = GetRR_AppKeyCommand.ExecuteReader();

            // Read is called once whether or not rows exist, and HasRows then chooses between the
            // first column of the first row and an empty string.
            rs.Read();
            if (rs.HasRows)
            {
                // A SQL NULL in that column also comes back as an empty string, because
                // DBNull.ToString returns an empty string.
                ret = rs[0].ToString();

            }
            else
            {
                // An empty string, not null, signals that no row matched id.
                ret = "";
            }

            str = ret;
            return str;
        }

        /// <summary>
        ///  SELECT RECORD
        /// </summary>
        /// <param name="con"></param>
        /// <returns></returns>
        public DataSet SelectData1(SqlConnection con)
        {
            SelectData1Command.Connection = con;

            // Like GetstoreDetails, this binds the shared prepared command to con and returns its
            // rows through GetDataSet.
            return _Session.Database.GetDataSet(SelectData1Command);
        }

        /// <summary>
        /// SELECT RECORD
        /// </summary>
        /// <returns></returns>
        public DataSet SelectCode(SqlConnection con)
        {
            SelectCodeCommand.Connection = con;

            // Same pattern as SelectData1, with text from _Session.SQL.SelectCode.
            return _Session.Database.GetDataSet(SelectCodeCommand);
        }

        /// <summary>
        /// SELECT DATA
        /// </summary>
        /// <returns></returns>
        public DataSet SelectData2_3(SqlConnection con)
        {
            SelectData2_3Command.Connection = con;
            // Same pattern, with text from _Session.SQL.SelectData2_3.
            return _Session.Database.GetDataSet(SelectData2_3Command);
        }

        /// <summary>
        /// CHECK TO SEE IF SOFTWARE PRODUCT EXIST IN TABLE
        /// </summary>
        /// <returns></returns>
        public bool KeyDataExists(string connectionString = null)
        {
            bool ret = false;

            // {0} is the table name and {1} the key column. The query counts rows whose key column
            // is 0, or returns 0 when no such user table exists, so a missing table raises no
            // error.
            string strSQL = @"if exists (SELECT * from dbo.sysobjects where id=object_id(N'[{0}]') 
                and objectproperty(id, N'IsUserTable') = 1)
                SELECT count(ID) from [{0}] WHERE [{1}] = 0
                else
                SELECT 0";

            // Each entry pairs a table with the column that is tested against 0.
            Dictionary<string, string> rules = new Dictionary<string, string>() { 
                { "RR_APPKey", "ID" },
                { "MELDADEX_SUBSCRIPTION", "Product_ID" }
            };

            // This opens its own connection (from the given string, else the global session), separate from any connection
            // or transaction the caller holds.
            using (SqlConnection cn = new SqlConnection(connectionString ?? Global.ApplicationSession.Database.ConnectionString))
            {
                cn.Open();
                ret = false;
                // The loop stops at the first table with a positive count: one RR_APPKey row with
                // ID 0 gives true without querying the second table, while a missing or zero-count
                // RR_APPKey moves on to the next rule.
                foreach (KeyValuePair<string, string> rule in rules)
                {
                    // string.Format places the table and column names into the SQL text, and those
                    // names come only from the fixed dictionary above.
                    SqlCommand cmd = new SqlCommand(string.Format(strSQL, rule.Key, rule.Value), cn);
                    // ExecuteScalar returns the single count value, which is converted to a short
                    // before the comparison.
                    ret = (Convert.ToInt16(cmd.ExecuteScalar()) > 0);
                    if (ret)
                        break;
                }
                // The using block disposes the connection as well, which also closes it if a query
                // throws before this line.
                cn.Close();
                return ret;
            }
        }

        /// <summary>
        /// FUNCTION : ProductKeyExists
        /// Checks the existance of the key in the Serial Table
        /// where the count is returned if the product key exists
        /// corrresponding to the product number
        /// </summary>
        /// <param name="productNumber"></param>
        /// <returns></returns>
        public bool ProductKeyExists(int productNumber)
        {
            bool ret = false;

            // This always uses the global application connection string, unlike KeyDataExists, and
            // the using block disposes the connection when the check ends.
            using (SqlConnection cn = new SqlConnection(Global.ApplicationSession.Database.ConnectionString))
            {
                cn.Open();
                // Counts RR_APPKEY rows whose ID equals productNumber, and returns 0 instead of
                // failing when the table does not exist.
                SqlCommand cmd = new SqlCommand(@" IF EXISTS(SELECT * FROM DBO.SYSOBJECTS WHERE ID=OBJECT_ID(N'[RR_APPKEY]')
                AND OBJECTPROPERTY(ID,N'IsUserTable')=1) 
                    SELECT COUNT(ID) FROM RR_APPKEY WHERE ID=@ProductNumber 
                ELSE
                    SELECT 0", cn);
                cmd.Parameters.AddWithValue("@ProductNumber", productNumber);
                // Any positive count means true: productNumber 7 with one matching row gives 1 >
                // 0.
                ret = Convert.ToInt32(cmd.ExecuteScalar()) > 0;
            }

            return ret;
        }

    }
}
