/*
 * Reads and rewrites the MELDADEX_ICW_Config table through four SqlCommand objects that the
 * constructor builds once and keeps in fields. LoadData_ItemCreateTab fills a DataTable with every
 * row except ID 100. SaveItemCreate replaces the table's contents inside a transaction that the
 * caller supplies. Both methods attach a connection or transaction to the shared commands before
 * running them, so each call overwrites what the previous call set. Parameter values set for one
 * row stay on a command until the next row replaces them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace MELDADEX.Central.Manager.WinUI.Forms.ItemCreationSetting
{
    /// <summary>
    /// Holds the four commands for MELDADEX_ICW_Config; the same command objects are reused for
    /// every call through Instance.
    /// </summary>
    public class ICWConfigFactory
    {

        #region data

        SqlCommand cmdInsertICM_Config;
        SqlCommand cmdUpdateICW_Config;
        SqlCommand cmdDeleteICW_Config;
        SqlCommand cmdSelectICW_Config;

        #endregion

        #region singleton

        public ICWConfigFactory()
        {
            cmdInsertICM_Config = new SqlCommand();
            cmdUpdateICW_Config = new SqlCommand();
            cmdDeleteICW_Config = new SqlCommand();
            cmdSelectICW_Config = new SqlCommand();

            this.cmdInsertICM_Config.CommandText = "INSERT INTO MELDADEX_ICW_Config\r\n" +
                                                                         "                         (ID, Value, Data)\r\n" +
                                                                         "VALUES        (@ID,@Value,@Data)";
            // Each parameter names its source column (ID, Value, Data), matching the DataRow
            // column names that SaveItemCreate copies values from. 1073741823 is the largest
            // length an ntext value can hold.
            this.cmdInsertICM_Config.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
                                                        new System.Data.SqlClient.SqlParameter("@ID", System.Data.SqlDbType.Int, 4, "ID"),
                                                        new System.Data.SqlClient.SqlParameter("@Value", System.Data.SqlDbType.NVarChar, 50, "Value"),
                                                        new System.Data.SqlClient.SqlParameter("@Data", System.Data.SqlDbType.NText, 1073741823, "Data")});

            this.cmdUpdateICW_Config.CommandText = "UPDATE       MELDADEX_ICW_Config\r\n" +
                                        "SET                Value = @Value, Data = @Data, ID = @ID\r\n" +
                                        "WHERE        (ID = @ID)";
            this.cmdUpdateICW_Config.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
                                                                                    new System.Data.SqlClient.SqlParameter("@Value", System.Data.SqlDbType.NVarChar, 50, "Value"),
                                                                                    new System.Data.SqlClient.SqlParameter("@Data", System.Data.SqlDbType.NText, 1073741823, "Data"),
                                                                                    new System.Data.SqlClient.SqlParameter("@ID", System.Data.SqlDbType.Int, 4, "ID")});

            // There is no WHERE clause, so running this empties the whole table, which is why
            // SaveItemCreate runs it before writing any row.
            this.cmdDeleteICW_Config.CommandText = "DELETE FROM MELDADEX_ICW_Config";

            this.cmdSelectICW_Config.CommandText = "SELECT        ID, Value, Data\r\nFROM            MELDADEX_ICW_Config\r\nWHERE        (ID <> 100)";
        }

        /// <summary>
        /// The instance is created on the first read and returned on every later read. The public
        /// constructor still allows separate instances with their own commands.
        /// </summary>
        public static ICWConfigFactory Instance
        {
            get
            {
                if (instance == null)
                    instance = new ICWConfigFactory();
                return instance;
            }
        }

        static ICWConfigFactory instance;

        #endregion

        public DataTable LoadData_ItemCreateTab(SqlConnection cn)
        {
            DataTable dt = new DataTable();

            // Fill opens the connection if it is closed and closes it again afterwards, so cn may
            // be passed either open or closed.
            cmdSelectICW_Config.Connection = cn;

            SqlDataAdapter da = new SqlDataAdapter(cmdSelectICW_Config);
            da.Fill(dt);

            return dt;
        }

        /// <summary>
        /// Writes every row of dtItemCreate under tran but neither commits nor rolls back, so the
        /// caller decides the outcome. An exception leaves the delete and any rows already written
        /// pending in that transaction.
        /// </summary>
        public bool SaveItemCreate(DataTable dtItemCreate, SqlTransaction tran)
        {
            bool result = false;
            try
            {
                // DELETE FROM MELDADEX_ICW_Config
                cmdDeleteICW_Config.Connection = tran.Connection;
                cmdDeleteICW_Config.Transaction = tran;
                cmdDeleteICW_Config.ExecuteNonQuery();

                // Because the table was just emptied, the update usually touches no rows and the
                // insert runs. If two rows share an ID, say 5, the first is inserted and the
                // second updates it, so the last row wins.
                foreach (DataRow dr in dtItemCreate.Rows)
                {

                    // UPDATE MELDADEX_ICW_Config SET Value = @Value, Data = @Data WHERE (ID = @ID)
                    cmdUpdateICW_Config.Connection = tran.Connection;
                    cmdUpdateICW_Config.Transaction = tran;
                    cmdUpdateICW_Config.Parameters["@ID"].Value = dr["ID"];
                    cmdUpdateICW_Config.Parameters["@Value"].Value = dr["Value"];
                    cmdUpdateICW_Config.Parameters["@Data"].Value = dr["Data"];

                    if (cmdUpdateICW_Config.ExecuteNonQuery() == 0)
                    {
                        // INSERT INTO MELDADEX_ICW_Config (ID, Value, Data) VALUES (@ID,@Value,@Data)
                        cmdInsertICM_Config.Connection = tran.Connection;
                        cmdInsertICM_Config.Transaction = tran;
                        cmdInsertICM_Config.Parameters["@ID"].Value = dr["ID"];
                        cmdInsertICM_Config.Parameters["@Value"].Value = dr["Value"];
                        cmdInsertICM_Config.Parameters["@Data"].Value = dr["Data"];

                        Convert.ToInt32(cmdInsertICM_Config.ExecuteScalar());
                    }
                }
                result = true;
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return result;
        }
    }
}
