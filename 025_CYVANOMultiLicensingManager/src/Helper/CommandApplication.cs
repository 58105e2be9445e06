/*
 * Holds prepared SQL commands as component fields and runs them on a connection or transaction
 * supplied by the caller, resetting each command's Connection before it runs. ValidateRoleMember
 * reads db_owner membership and the current user name. GetImportCustomers reads the RR_Application
 * rows with ID 1006 and InsertImportCustomer adds one. The two time card methods read a card by ID
 * or close a cashier's latest card. The command objects are instance fields reused across calls,
 * and the time card methods replace theirs with a new command on every call, so all callers of one
 * instance share them.
 */
namespace CYVANO.MultiLicensingManager.Helper
{
    using System;
    using System.ComponentModel;
    using System.Data.SqlClient;

    public class CommandApplication : Component
    {
        // Required designer variable.
        private IContainer components = null;
        /// <summary>
        /// Designer default connection, given to every command in InitializeComponent; each public
        /// method overwrites the command's Connection with the one it receives.
        /// </summary>
        private SqlConnection sqlConnection1;
        private SqlCommand cmdGetImportCus;
        private SqlCommand cmdInsertImportCustEntry;
        private SqlCommand cmdSelectFromTimeCard;
        private SqlCommand cmdUpdateTimeCard;
        private SqlCommand cmdSelectRoleMember;
        private SqlCommand cmdCurrentUser;

        public CommandApplication()
        {
            InitializeComponent();
        }

        public CommandApplication(IContainer container)
        {
            container.Add(this);
            InitializeComponent();
        }   

        /// <summary>
        /// The connection must already be open because ExecuteReader is called on it directly.
        /// roleMember starts at 1, so if the query returned no row the caller would treat the user
        /// as a member.
        /// </summary>
        public Tuple<int, string> ValidateRoleMember(SqlConnection con)
        {
            int roleMember = 1;
            string currUser = "";

            cmdSelectRoleMember.Connection = con;
            SqlDataAdapter da1 = new SqlDataAdapter(cmdSelectRoleMember);
            using (SqlDataReader dr = cmdSelectRoleMember.ExecuteReader())
            {
                // The query yields a single row; the loop keeps the last value it reads.
                while (dr.Read())
                {
                    roleMember = dr.GetInt32(0);
                }
            }
            /* Get Current User Name */
            cmdCurrentUser.Connection = con;
            SqlDataAdapter da2 = new SqlDataAdapter(cmdCurrentUser);
            using (SqlDataReader dr = cmdCurrentUser.ExecuteReader())
            {
                while (dr.Read())
                {
                    currUser = dr.GetString(0);
                }
            }
            // Item1 is the IS_ROLEMEMBER value (1 for member, 0 for not) and Item2 is the database
            // user name; Helper.ValidateRoleMember shows a privilege error when Item1 is 0.
            return new Tuple<int, string>(roleMember, currUser);
        }

        #region GetImportCustomers
        /// <summary>
        /// Fill opens and closes the connection itself when it is closed, so cn may be open or
        /// closed. The result holds one table of RR_Application rows whose ID is 1006.
        /// </summary>
        public System.Data.DataSet GetImportCustomers(SqlConnection cn)

        {
            cmdGetImportCus.Connection = cn;
            System.Data.SqlClient.SqlDataAdapter da = new System.Data.SqlClient.SqlDataAdapter(cmdGetImportCus);
            System.Data.DataSet ds = new System.Data.DataSet();
            da.Fill(ds);
            return ds;
        }
        #endregion

        #region InsertImportEntry
        public int InsertImportCustomer(System.Data.SqlClient.SqlTransaction tran)

        {
            // The transaction must be attached as well, because SqlCommand will not run on a
            // connection that has a pending transaction unless that transaction is set on the
            // command.
            cmdInsertImportCustEntry.Connection = tran.Connection;
            cmdInsertImportCustEntry.Transaction = tran;
            cmdInsertImportCustEntry.Parameters["@AppID"].Value = 1020;
            cmdInsertImportCustEntry.Parameters["@ID"].Value = 1006;
            cmdInsertImportCustEntry.Parameters["@Text"].Value = "customer import";
            // The INSERT returns no result set, so ExecuteScalar yields null and Convert.ToInt32
            // turns that into 0. A failed insert throws instead of returning.
            return System.Convert.ToInt32(cmdInsertImportCustEntry.ExecuteScalar());
        }
        #endregion

        #region Insert TimeCard
        public System.Data.DataSet SelectFromTimeCard(SqlConnection con, int timeCardId)

        {
            System.Data.DataSet ds = new System.Data.DataSet();

            // Replaces the designer command, whose parameter is @CashierID, with one that filters
            // on @ID. TOP 1 returns at most one row, and an unknown ID gives an empty table.
            this.cmdSelectFromTimeCard = new System.Data.SqlClient.SqlCommand("SELECT TOP 1 StoreID, ID, CashierID, RegisterID, TimeIn, TimeOut, Hours, CashierProfile, SyncGuid\r\n            FROM TimeCard WHERE (ID = @ID)", con);
            cmdSelectFromTimeCard.Connection = con;
            this.cmdSelectFromTimeCard.Parameters.AddWithValue("@ID", timeCardId);
            new System.Data.SqlClient.SqlDataAdapter(this.cmdSelectFromTimeCard).Fill(ds);
            return ds;
        }

        #endregion Insert TimeCard

        #region Update TimeCard
        public int UpdateTimeCard(SqlConnection con, int cashierId)

        {


            // Takes the cashier's highest TimeCard ID, sets TimeOut to now and Hours to elapsed
            // minutes divided by 60.0, then selects that ID. Example: TimeIn 08:00 and now 10:30
            // give DATEDIFF 150 minutes, so Hours is 2.5.
            this.cmdUpdateTimeCard = new System.Data.SqlClient.SqlCommand("Declare @TimeCardID  int Set @TimeCardID =(SELECT MAX(ID)\r\n            FROM TimeCard WHERE (CashierID = @CashierID));\r\n            UPDATE TimeCard SET TimeOut = GETDATE(), Hours = DATEDIFF(mi, TimeIn, GETDATE()) / 60.0\r\n            WHERE (ID =@TimeCardID );SELECT @TimeCardID ");
            cmdUpdateTimeCard.Connection = con;
            this.cmdUpdateTimeCard.Parameters.AddWithValue("@CashierID", cashierId);
            // con must be open. If the cashier has no time card, @TimeCardID is NULL, nothing is
            // updated and the scalar is DBNull, which Convert.ToInt32 rejects with an
            // InvalidCastException.
            int timeCardId = System.Convert.ToInt32(this.cmdUpdateTimeCard.ExecuteScalar());
            return timeCardId;
        }
        #endregion

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CommandApplication));
            this.sqlConnection1 = new System.Data.SqlClient.SqlConnection();
            this.cmdGetImportCus = new System.Data.SqlClient.SqlCommand();
            this.cmdInsertImportCustEntry = new System.Data.SqlClient.SqlCommand();
            this.cmdSelectFromTimeCard = new System.Data.SqlClient.SqlCommand();
            this.cmdUpdateTimeCard = new System.Data.SqlClient.SqlCommand();
            this.cmdSelectRoleMember = new SqlCommand();
            this.cmdCurrentUser = new SqlCommand();
            // 
            // sqlConnection1
            // 
            this.sqlConnection1.ConnectionString = "Data Source=.;Initial Catalog=Meldezo_Store1;Integrated Security=True";
            this.sqlConnection1.FireInfoMessageEventOnUserErrors = false;
            // 
            // cmdGetImportCus
            // 
            this.cmdGetImportCus.CommandText = "SELECT        AppID, ID, Text, Data, DBTimeStamp, StoreVersion\r\nFROM            RR_Application\r\nWHERE        (ID = 1006)";
            this.cmdGetImportCus.Connection = this.sqlConnection1;
            // 
            // cmdInsertImportCustEntry
            // 
            this.cmdInsertImportCustEntry.CommandText = "INSERT INTO RR_Application\r\n                         (AppID, ID, Text)\r\nVALUES        (@AppID,@ID,@Text)";
            this.cmdInsertImportCustEntry.Connection = this.sqlConnection1;
            this.cmdInsertImportCustEntry.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@AppID", System.Data.SqlDbType.Int, 4, "AppID"),
            new System.Data.SqlClient.SqlParameter("@ID", System.Data.SqlDbType.Int, 4, "ID"),
            new System.Data.SqlClient.SqlParameter("@Text", System.Data.SqlDbType.NVarChar, 50, "Text")});
            //
            // cmdSelectFromTimeCard
            //
            this.cmdSelectFromTimeCard.CommandText = resources.GetString("cmdSelectFromTimeCard.CommandText");
            this.cmdSelectFromTimeCard.Connection = this.sqlConnection1;
            this.cmdSelectFromTimeCard.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@CashierID", System.Data.SqlDbType.Int, 4, "CashierID")});
            //
            // cmdUpdateTimeCard
            //
            this.cmdUpdateTimeCard.CommandText = resources.GetString("cmdUpdateTimeCard.CommandText");
            this.cmdUpdateTimeCard.Connection = this.sqlConnection1;
            this.cmdUpdateTimeCard.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@CashierID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "CashierID", System.Data.DataRowVersion.Original, null)});
            //
            // cmdSelectRoleMember
            //
            cmdSelectRoleMember.CommandText = "SELECT        IS_ROLEMEMBER('db_owner') AS roleMember";
            cmdSelectRoleMember.Connection = this.sqlConnection1;
            //
            // cmdCurrentUser
            //
            cmdCurrentUser.CommandText = "SELECT        CURRENT_USER AS currUser";
            cmdCurrentUser.Connection = this.sqlConnection1;

        }

        #endregion
    }
}
