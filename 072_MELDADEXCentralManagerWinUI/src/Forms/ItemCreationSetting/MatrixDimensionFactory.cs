/*
 * Runs the dimension and detail SQL on behalf of MatrixDimension and MatrixDimensionModel through
 * one shared factory reached by Instance. Reads take a connection and return a new DataSet. Writes
 * take a transaction, whose connection must already be open, and return an affected-row count or a
 * new identity. SelectDimension and SelectDimDetail add a WHERE clause per call and put the base
 * text back afterwards. CheckTableCode stands apart: it builds its own SQL on each call and runs
 * it through SqlHelper.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Collections;
using MELDADEX.RMSPOP.Forms;
using MELDADEX.RMSPOP.DB;
using MELDADEX.Central.Manager.WinUI.Helper;
using System.Collections.Generic;

namespace MELDADEX.Central.Manager.WinUI.Forms.ItemCreationSetting
{
    /// <summary>
    /// Builds and runs the SQL for dimensions (MELDADEX_ICW_Dimension) and their coded values
    /// (MELDADEX_ICW_DimDetail). The command objects are created once and reused. Every method sets
    /// the connection, and for writes the transaction, before it runs, so the connection left from
    /// an earlier call never matters.
    /// </summary>
    public class MatrixDimensionFactory
    {
        #region variable Declaration
        /// <summary>
        /// Set on the first read of Instance and then kept, so every caller shares these command
        /// objects and their last parameter values.
        /// </summary>
        private static MatrixDimensionFactory instance;
        /// <summary>
        /// Each command gets its text and parameter list once in the constructor. The methods below
        /// only fill parameter values, connection and transaction.
        /// </summary>
        private System.Data.SqlClient.SqlCommand cmdSelectMDimesion;
        /// <summary>
        /// The connection every command starts with. No method runs a command on it, because each
        /// one swaps in the caller's connection first.
        /// </summary>
        private System.Data.SqlClient.SqlConnection sqlConnection1;
        private System.Data.SqlClient.SqlCommand cmdInsertMDimesion;
        private System.Data.SqlClient.SqlCommand cmdDeleteMDimension;
        private System.Data.SqlClient.SqlCommand cmdSelectMDetail;
        private System.Data.SqlClient.SqlCommand cmdUpdateMDimension;
        private System.Data.SqlClient.SqlCommand cmdInsertDimDetail;
        private System.Data.SqlClient.SqlCommand cmdUpdateDimDetail;
        private System.Data.SqlClient.SqlCommand cmdDeleteDimDetail;
        private System.Data.SqlClient.SqlCommand cmdDeleteAllDimDetail;
        private System.Data.SqlClient.SqlCommand cmdSelectDimDimensionByID;
        #endregion

        #region constructor
        /// <summary>
        /// Builds every command with its SQL and parameter definitions. It opens no connection and
        /// sends nothing to the server.
        /// </summary>
        public MatrixDimensionFactory()
        {
            cmdSelectMDimesion = new System.Data.SqlClient.SqlCommand();
            sqlConnection1 = new System.Data.SqlClient.SqlConnection();
            cmdInsertMDimesion = new System.Data.SqlClient.SqlCommand();
            cmdDeleteMDimension = new System.Data.SqlClient.SqlCommand();
            cmdSelectMDetail = new System.Data.SqlClient.SqlCommand();
            cmdUpdateMDimension = new System.Data.SqlClient.SqlCommand();
            cmdInsertDimDetail = new System.Data.SqlClient.SqlCommand();
            cmdUpdateDimDetail = new System.Data.SqlClient.SqlCommand();
            cmdDeleteDimDetail = new System.Data.SqlClient.SqlCommand();
            cmdDeleteAllDimDetail = new System.Data.SqlClient.SqlCommand();
            cmdSelectDimDimensionByID = new System.Data.SqlClient.SqlCommand();
         
            // 
            // cmdSelectMDimesion
            // 
            this.cmdSelectMDimesion.CommandText = "SELECT        ID, Title, Type, CASE Type WHEN 0 THEN '' WHEN 1 THEN '' WHEN 2 THEN 'A' END AS DisType\r\n" +
                                                    "FROM            MELDADEX_ICW_Dimension";

            // The base text has no WHERE clause. SelectDimension appends one per call that uses
            // this @ID parameter.
            this.cmdSelectMDimesion.Connection = this.sqlConnection1;
            this.cmdSelectMDimesion.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[]{
                                                                                new System.Data.SqlClient.SqlParameter("@ID", System.Data.SqlDbType.NVarChar)});
            // 
            // sqlConnection1
            // 
            this.sqlConnection1.ConnectionString = "Data Source=dbserver.example\\SQL2008;Initial Catalog=SampleDb;User ID=sa;Password=<password>";
            // With false, server errors above severity 10 raise a SqlException instead of arriving
            // as InfoMessage events.
            this.sqlConnection1.FireInfoMessageEventOnUserErrors = false;
            // 
            // cmdInsertMDimesion
            // 
            this.cmdInsertMDimesion.CommandText = "INSERT INTO MELDADEX_ICW_Dimension\r\n" +
                                                   "                         (Title, Type, HQID)\r\n" +
                                                   "VALUES        (@Title,@Type,@HQID);  \r\n" +
                                                    "SELECT     SCOPE_IDENTITY();     \r\n";

            // The insert and SCOPE_IDENTITY run as one batch on the same connection. The scalar is
            // therefore the ID made by this insert, not one made by another session or a trigger.
            this.cmdInsertMDimesion.Connection = this.sqlConnection1;
            // The declared sizes cap the values sent, so a Title longer than 20 characters is cut
            // to 20 before it reaches the server.
            this.cmdInsertMDimesion.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
                                                 new System.Data.SqlClient.SqlParameter("@Title", System.Data.SqlDbType.NVarChar, 20, "Title"),
                                                 new System.Data.SqlClient.SqlParameter("@Type", System.Data.SqlDbType.Int, 4, "Type"),
                                                 new System.Data.SqlClient.SqlParameter("@HQID", System.Data.SqlDbType.Int, 4, "HQID")});

            // 
            // cmdDeleteMDimension
            // 
            this.cmdDeleteMDimension.CommandText = "DELETE FROM MELDADEX_ICW_Dimension\r\n" +
                                                    "WHERE        (ID <> 1) AND (ID = @ID)";

            // Because of the ID <> 1 condition, a call with ID 1 affects no row.
            this.cmdDeleteMDimension.Connection = this.sqlConnection1;
            this.cmdDeleteMDimension.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
                                                   new System.Data.SqlClient.SqlParameter("@ID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ID", System.Data.DataRowVersion.Original, null)});
            // 
            // cmdSelectMDetail
            // 
            this.cmdSelectMDetail.CommandText = "SELECT        ID, DimID, Detail, Sequence, Code, Description\r\n" +
                                                "FROM            MELDADEX_ICW_DimDetail";
            // Like the dimension select, this text gets its WHERE clause per call in
            // SelectDimDetail, where @ID is compared with DimID.
            this.cmdSelectMDetail.Connection = this.sqlConnection1;
            this.cmdSelectMDetail.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[]{
                                                    new System.Data.SqlClient.SqlParameter("@ID", System.Data.SqlDbType.NVarChar)});
            // 
            // cmdUpdateMDimension
            // 
            this.cmdUpdateMDimension.CommandText = "UPDATE       MELDADEX_ICW_Dimension\r\n" +
                                                   "SET                Title = @Title, Type = @Type, HQID = @HQID\r\n" +
                                                   "WHERE        (ID = @ID)";
            // Returns the number of changed rows. Save and SaveDetail read 0 as "no row with this
            // ID" and insert instead.
            this.cmdUpdateMDimension.Connection = this.sqlConnection1;
            this.cmdUpdateMDimension.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
                                                 new System.Data.SqlClient.SqlParameter("@Title", System.Data.SqlDbType.NVarChar, 20, "Title"),
                                                 new System.Data.SqlClient.SqlParameter("@Type", System.Data.SqlDbType.Int, 4, "Type"),
                                                 new System.Data.SqlClient.SqlParameter("@HQID", System.Data.SqlDbType.Int, 4, "HQID"),
                                                 new System.Data.SqlClient.SqlParameter("@ID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ID", System.Data.DataRowVersion.Original, null)});
            // 
            // cmdInsertDimDetail
            // 
            this.cmdInsertDimDetail.CommandText = "INSERT INTO MELDADEX_ICW_DimDetail\r\n" +
                                                   "                         (DimID, Code, Detail, Sequence, Description)\r\n" +
                                                   "VALUES         (@DimID, @Code, @Detail, @Sequence, @Description);\r\n" +
                                                    "SELECT     SCOPE_IDENTITY();     ";


            // Same batch pattern as the dimension insert: the trailing SELECT returns this detail
            // row's new ID.
            this.cmdInsertDimDetail.Connection = this.sqlConnection1;
            // Code is capped at 10 characters, Detail and Description at 30; longer strings are
            // cut when sent.
            this.cmdInsertDimDetail.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
                                                 new System.Data.SqlClient.SqlParameter("@DimID", System.Data.SqlDbType.Int, 4, "DimID"),
                                                 new System.Data.SqlClient.SqlParameter("@Code", System.Data.SqlDbType.NVarChar, 10, "Code"),
                                                 new System.Data.SqlClient.SqlParameter("@Detail", System.Data.SqlDbType.NVarChar, 30, "Detail"),
                                                 new System.Data.SqlClient.SqlParameter("@Sequence", System.Data.SqlDbType.Int, 4, "Sequence"),
                                                 new System.Data.SqlClient.SqlParameter("@Description", System.Data.SqlDbType.NVarChar, 30, "Description")});
            // 
            // cmdUpdateDimDetail
            // 
            this.cmdUpdateDimDetail.CommandText = "UPDATE       MELDADEX_ICW_DimDetail\r\n" +
                                                   "SET                DimID = @DimID, Code = @Code, Detail = @Detail, Sequence = @Sequence, Description = @Description\r\n" +
                                                   "WHERE        (ID = @ID)";
            this.cmdUpdateDimDetail.Connection = this.sqlConnection1;
            this.cmdUpdateDimDetail.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
                                                 new System.Data.SqlClient.SqlParameter("@DimID", System.Data.SqlDbType.Int, 4, "DimID"),
                                                 new System.Data.SqlClient.SqlParameter("@Code", System.Data.SqlDbType.NVarChar, 10, "Code"),
                                                 new System.Data.SqlClient.SqlParameter("@Detail", System.Data.SqlDbType.NVarChar, 30, "Detail"),
                                                 new System.Data.SqlClient.SqlParameter("@Sequence", System.Data.SqlDbType.Int, 4, "Sequence"),
                                                 new System.Data.SqlClient.SqlParameter("@Description", System.Data.SqlDbType.NVarChar, 30, "Description"),
                                                 new System.Data.SqlClient.SqlParameter("@ID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ID", System.Data.DataRowVersion.Original, null)});
            // 
            // cmdDeleteDimDetail
            // 
            this.cmdDeleteDimDetail.CommandText = "DELETE FROM MELDADEX_ICW_DimDetail\r\n" +
                                                   "WHERE        (ID = @ID)";
            // Matches the detail row's own ID, so at most one row goes.
            this.cmdDeleteDimDetail.Connection = this.sqlConnection1;
            this.cmdDeleteDimDetail.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
                                                    new System.Data.SqlClient.SqlParameter("@ID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ID", System.Data.DataRowVersion.Original, null)});
            // 
            // cmdDeleteAllDimDetail
            // 
            this.cmdDeleteAllDimDetail.CommandText = "DELETE FROM MELDADEX_ICW_DimDetail\r\n" +
                                                          "WHERE        (DimID = @DimID)";
            // Matches on DimID, so every detail of one dimension is removed in a single statement.
            this.cmdDeleteAllDimDetail.Connection = this.sqlConnection1;
            this.cmdDeleteAllDimDetail.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
                                                    new System.Data.SqlClient.SqlParameter("@DimID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "DimID", System.Data.DataRowVersion.Original, null)});
            // 
            // cmdSelectDimDimensionByID
            // 
            this.cmdSelectDimDimensionByID.CommandText = "SELECT        A.Title, B.ID, B.DimID, B.Detail, B.Sequence, B.Code, B.Description\r\n" +
                                                           "FROM            MELDADEX_ICW_Dimension AS A INNER JOIN\r\n" +
                                                           "                         MELDADEX_ICW_DimDetail AS B ON A.ID = B.DimID\r\n" +
                                                           "WHERE        (B.ID = @ID)";
            // The inner join returns a detail only together with its parent's Title. A detail
            // whose DimID matches no dimension gives no row.
            this.cmdSelectDimDimensionByID.Connection = this.sqlConnection1;
            this.cmdSelectDimDimensionByID.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[]{
                                                    new System.Data.SqlClient.SqlParameter("@ID", System.Data.SqlDbType.Int, 4, "ID")});
        }
        #endregion

        #region properties
        /// <summary>
        /// Lazy creation: the first get builds the factory and later gets return the same object.
        /// </summary>
        public static MatrixDimensionFactory Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new MatrixDimensionFactory();
                }
                return instance;
            }
        }
        #endregion

        //Matrix Dimension
        #region SelectDimension

        public DataSet SelectDimension(System.Data.SqlClient.SqlConnection con, int ID)
        {
            // Example: ID 5 runs the base select with "Where ID = @ID" and returns at most
            // dimension 5. ID 0 runs "Where ID <> @ID" and returns every dimension with a nonzero
            // ID. The adapter opens a closed connection for the fill and closes it again, so
            // callers may pass an unopened one.
            DataSet dsMatrixDimension = new DataSet();
            cmdSelectMDimesion.Connection = con;
            // The base text is saved so it can be restored. Without the restore, every call would
            // add another WHERE clause to the last one.
            string sql = cmdSelectMDimesion.CommandText;
            cmdSelectMDimesion.Parameters["@ID"].Value = ID;
            if (ID != 0)
            {
                cmdSelectMDimesion.CommandText = cmdSelectMDimesion.CommandText + " Where ID = @ID";
            }
            else
            {
                cmdSelectMDimesion.CommandText = cmdSelectMDimesion.CommandText + " Where ID <> @ID";
            }
            SqlDataAdapter da = new SqlDataAdapter(cmdSelectMDimesion);
            try
            {
                da.Fill(dsMatrixDimension);
            }
            finally
            {
                // Runs even when Fill throws, so a failed query never leaves the added clause on
                // the shared command.
                cmdSelectMDimesion.CommandText = sql;
            }
            return dsMatrixDimension;
        }

        /// <summary>
        /// ID is a detail row ID. The result holds the joined row, or no rows when nothing matches.
        /// </summary>
        public DataSet SelectDimDetailByID(System.Data.SqlClient.SqlConnection con, int ID)
        {
            DataSet dsButtonCategory = new DataSet();
            cmdSelectDimDimensionByID.Connection = con;
            cmdSelectDimDimensionByID.Parameters["@ID"].Value = ID;
            SqlDataAdapter da = new SqlDataAdapter(cmdSelectDimDimensionByID);
            da.Fill(dsButtonCategory);
            return dsButtonCategory;
        }

        /// <summary>
        /// ID is a dimension ID. A nonzero ID returns its details, and 0 returns the details of
        /// every DimID other than 0. The base text is restored as in SelectDimension.
        /// </summary>
        public DataSet SelectDimDetail(System.Data.SqlClient.SqlConnection con, int ID)
        {
            DataSet dsDimDetail = new DataSet();
            cmdSelectMDetail.Connection = con;
            string sql = cmdSelectMDetail.CommandText;

            cmdSelectMDetail.Parameters["@ID"].Value = ID;
            if (ID != 0)
            {
                cmdSelectMDetail.CommandText = cmdSelectMDetail.CommandText + " WHERE DimID = @ID";
            }
            else
            {
                cmdSelectMDetail.CommandText = cmdSelectMDetail.CommandText + " WHERE DimID <> @ID";
            }
            SqlDataAdapter da = new SqlDataAdapter(cmdSelectMDetail);
            try
            {
                da.Fill(dsDimDetail);
            }
            finally
            {
                cmdSelectMDetail.CommandText = sql;
            }
            return dsDimDetail;
        }

        #endregion

        #region Insert

        /// <summary>
        /// tran must belong to an open connection, and the hashtable needs the HQID, Title and Type
        /// keys that AssignMatrixDim writes. The insert joins the caller's transaction, so a later
        /// rollback removes it.
        /// </summary>
        public int InsertMDimesion(System.Data.SqlClient.SqlTransaction tran, Hashtable hsMDim)
        {
            cmdInsertMDimesion.Connection = tran.Connection;
            cmdInsertMDimesion.Transaction = tran;
            cmdInsertMDimesion.Parameters["@HQID"].Value = hsMDim["HQID"];
            cmdInsertMDimesion.Parameters["@Title"].Value = hsMDim["Title"];
            cmdInsertMDimesion.Parameters["@Type"].Value = hsMDim["Type"];
            // The identity value comes back as a decimal, so it is converted to int for the caller.
            return (Convert.ToInt32(cmdInsertMDimesion.ExecuteScalar()));
        }

        /// <summary>
        /// Same pattern as InsertMDimesion for a detail row; DimID ties the new row to its
        /// dimension. Returns the new identity converted to int.
        /// </summary>
        public int InsertDimDetail(System.Data.SqlClient.SqlTransaction tran, Hashtable hsDimDetail)
        {
            cmdInsertDimDetail.Connection = tran.Connection;
            cmdInsertDimDetail.Transaction = tran;
            cmdInsertDimDetail.Parameters["@DimID"].Value = hsDimDetail["DimID"];
            cmdInsertDimDetail.Parameters["@Code"].Value = hsDimDetail["Code"];
            cmdInsertDimDetail.Parameters["@Detail"].Value = hsDimDetail["Detail"];
            cmdInsertDimDetail.Parameters["@Sequence"].Value = hsDimDetail["Sequence"];
            cmdInsertDimDetail.Parameters["@Description"].Value = hsDimDetail["Description"];
            return (Convert.ToInt32(cmdInsertDimDetail.ExecuteScalar()));
        }
        #endregion

        #region Update
        /// <summary>
        /// Returns 1 when a dimension with hsMDim["ID"] exists and 0 when none does. Save uses that
        /// 0 to switch to an insert.
        /// </summary>
        public int UpdateMatrixDimension(System.Data.SqlClient.SqlTransaction tran, Hashtable hsMDim)
        {
            cmdUpdateMDimension.Connection = tran.Connection;
            cmdUpdateMDimension.Transaction = tran;
            cmdUpdateMDimension.Parameters["@ID"].Value = hsMDim["ID"];
            cmdUpdateMDimension.Parameters["@HQID"].Value = hsMDim["HQID"];
            cmdUpdateMDimension.Parameters["@Title"].Value = hsMDim["Title"];
            cmdUpdateMDimension.Parameters["@Type"].Value = hsMDim["Type"];
            return (cmdUpdateMDimension.ExecuteNonQuery());
        }

        /// <summary>
        /// Same contract as UpdateMatrixDimension for detail rows. All detail columns, DimID
        /// included, are overwritten from the hashtable.
        /// </summary>
        public int UpdateDimDetail(System.Data.SqlClient.SqlTransaction tran, Hashtable hsDimDetail)
        {
            cmdUpdateDimDetail.Connection = tran.Connection;
            cmdUpdateDimDetail.Transaction = tran;
            cmdUpdateDimDetail.Parameters["@ID"].Value = hsDimDetail["ID"];
            cmdUpdateDimDetail.Parameters["@DimID"].Value = hsDimDetail["DimID"];
            cmdUpdateDimDetail.Parameters["@Code"].Value = hsDimDetail["Code"];
            cmdUpdateDimDetail.Parameters["@Detail"].Value = hsDimDetail["Detail"];
            cmdUpdateDimDetail.Parameters["@Sequence"].Value = hsDimDetail["Sequence"];
            cmdUpdateDimDetail.Parameters["@Description"].Value = hsDimDetail["Description"];
            return (cmdUpdateDimDetail.ExecuteNonQuery());
        }
        #endregion

        #region Delete

        /// <summary>
        /// Returns the number of rows removed: 0 for ID 1 or for an ID that does not exist.
        /// </summary>
        public int DeleteMDimension(System.Data.SqlClient.SqlTransaction tran, int ID)
        {
            cmdDeleteMDimension.Connection = tran.Connection;
            cmdDeleteMDimension.Transaction = tran;
            cmdDeleteMDimension.Parameters["@ID"].Value = ID;
            return cmdDeleteMDimension.ExecuteNonQuery();
        }

        /// <summary>
        /// Removes one detail by its own ID inside the caller's transaction; returns 0 when the ID
        /// is unknown.
        /// </summary>
        public int DeleteDimDetail(System.Data.SqlClient.SqlTransaction tran, int ID)
        {
            cmdDeleteDimDetail.Connection = tran.Connection;
            cmdDeleteDimDetail.Transaction = tran;
            cmdDeleteDimDetail.Parameters["@ID"].Value = ID;
            return cmdDeleteDimDetail.ExecuteNonQuery();
        }

        /// <summary>
        /// DimID is the parent dimension's ID. Returns how many details were removed, 0 when it had
        /// none.
        /// </summary>
        public int DeleteAllDimDetail(System.Data.SqlClient.SqlTransaction tran, int DimID)
        {
            cmdDeleteAllDimDetail.Connection = tran.Connection;
            cmdDeleteAllDimDetail.Transaction = tran;
            cmdDeleteAllDimDetail.Parameters["@DimID"].Value = DimID;
            return cmdDeleteAllDimDetail.ExecuteNonQuery();
        }
        #endregion

        /// <summary>
        /// Returns the ID of a row in TableName whose TableField equals Code, skipping the row
        /// whose ID is ID. It runs on trans if given, else on conn, else on a new connection from
        /// Global.ConnectionString. Example: a Title used by row 9, checked with ID 3, returns 9.
        /// Convert.ToInt32 turns a null result into 0.
        /// </summary>
        public int CheckTableCode(string TableName, string TableField, object Code, SqlConnection conn, SqlTransaction trans, int ID)
        {
            // The table and column names go into the text, while the value and the ID are sent as
            // parameters. ID <> @ID keeps the edited row from matching its own unchanged value.
            string sql = string.Format("SELECT ID FROM {0} WHERE ({1} = @Code AND (ID <> @ID))", TableName, TableField);
            SqlParameter pCode = new SqlParameter("@Code", Code);
            SqlParameter pID = new SqlParameter("@ID", ID);
            object result;
            if (trans != null)
                result = SqlHelper.ExecuteScalar(trans, CommandType.Text, sql, pCode, pID);
            else if (conn != null)
                result = SqlHelper.ExecuteScalar(conn, CommandType.Text, sql, pCode, pID);
            else
                result = SqlHelper.ExecuteScalar(Global.ConnectionString, CommandType.Text, sql, pCode, pID);
            return Convert.ToInt32(result);
        }

    }
}
