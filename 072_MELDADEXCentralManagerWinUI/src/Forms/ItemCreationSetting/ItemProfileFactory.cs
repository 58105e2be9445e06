/*
 * Reads and writes item-creation profiles in MELDADEX_ICW_Profile, along with the dimension titles
 * they point to. The constructor builds six SqlCommand objects once, each with fixed SQL and typed
 * parameters. Each public method then attaches the caller's connection or transaction, copies
 * values into the parameters and runs the command. The commands are reused, so each call
 * overwrites the connection, transaction and parameter values left by the previous call. The write
 * methods run inside the caller's SqlTransaction and leave commit and rollback to the caller; the
 * read methods fill and return new DataSet or DataTable objects.
 */
#region Using

using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using MELDADEX.RMSPOP.DB;
using MELDADEX.Central.Manager.WinUI.Helper;

#endregion

namespace MELDADEX.Central.Manager.WinUI.Forms.ItemCreationSetting
{
    /// <summary>
    /// Holds the prepared commands as instance state. Instance hands out one lazily created object,
    /// but the constructor is public, and any other instance gets its own independent set of
    /// commands.
    /// </summary>
    public class ItemProfileFactory
    {
        private SqlCommand cmdSelectItemProfile;
        private SqlCommand cmdUpdateItemProfile;
        /// <summary>
        /// Inserts a profile and returns its new identity in the same round trip; filled from a
        /// Hashtable in InsertItemProfile.
        /// </summary>
        private SqlCommand cmdInsertItemProfile;
        /// <summary>
        /// Unfiltered list of every profile with a readable Mode column; has no parameters.
        /// </summary>
        private SqlCommand getItemProfile;
        /// <summary>
        /// Base query over MELDADEX_ICW_Dimension. SelectTitle appends a WHERE clause for one call
        /// and then puts this text back.
        /// </summary>
        private SqlCommand cmdSelectTitle;
        private SqlCommand cmdDeleteItemProfile;

        /// <summary>
        /// Backing field for the Instance property; it stays null until Instance is first read.
        /// </summary>
        private static ItemProfileFactory instance;

        /// <summary>
        /// Accepts only names made up of ASCII letters, digits, underscore, dot and square
        /// brackets. For example, "dbo.[MELDADEX_ICW_Profile]" matches, but "Item Profile" does
        /// not, because of the space.
        /// </summary>
        private static readonly Regex identifierPattern = new Regex(@"^[A-Za-z0-9_\.\[\]]+$");

        /// <summary>
        /// Only prepares commands: no connection is opened and nothing is sent to the database
        /// until a method runs one of them.
        /// </summary>
        public ItemProfileFactory()
        {
            // Item Profile
            cmdSelectItemProfile = new SqlCommand();
            cmdInsertItemProfile = new SqlCommand();
            cmdUpdateItemProfile = new SqlCommand();
            getItemProfile = new SqlCommand();

            cmdSelectTitle = new SqlCommand();
            cmdDeleteItemProfile = new SqlCommand();


            // LEFT OUTER JOINs keep a profile even when a MatrixTitleID has no matching dimension
            // row; the Title column for that slot then comes back NULL.
            cmdSelectItemProfile.CommandText = @"SELECT        p.ID, p.Code, p.Description, p.SeqNoInMatrix, p.UseAttributes, p.UserFields, p.CreateMode, p.CreateQty, p.MatrixTitleID1, d1.Title AS Title1, p.MatrixTitleID2, d2.Title AS Title2, p.MatrixTitleID3, d3.Title AS Title3, 
                         p.ItemLookupCodeMask, p.DescriptionMask, p.ExtendedDescriptionMask, p.BinLocationMask, p.SubDescription1Mask, p.SubDescription2Mask, p.SubDescription3Mask, p.LinkedLookupCodeMask, 
                         p.LinkedDescriptionMask, p.FormulaOrder, p.CostFormula, p.ReplacementCostFormula, p.PriceFormula, p.PriceAFormula, p.PriceBFormula, p.PriceCFormula, p.ItemTaxID, p.ItemBarcodeFormat, 
                         p.SupplierTaxRate
FROM            MELDADEX_ICW_Profile AS p LEFT OUTER JOIN
                         MELDADEX_ICW_Dimension AS d1 ON p.MatrixTitleID1 = d1.ID LEFT OUTER JOIN
                         MELDADEX_ICW_Dimension AS d2 ON p.MatrixTitleID2 = d2.ID LEFT OUTER JOIN
                         MELDADEX_ICW_Dimension AS d3 ON p.MatrixTitleID3 = d3.ID
WHERE        (p.ID = @ID)";
            // The last argument is the source column, which maps to a DataTable column for adapter
            // updates. Here the value is always set by hand before Fill.
            cmdSelectItemProfile.Parameters.AddRange(new SqlParameter[] { new SqlParameter("@ID", SqlDbType.Int, 4, "ID") });

            // Sets every column except ID, so the caller must supply the full profile each time,
            // not just the changed fields.
            cmdUpdateItemProfile.CommandText = @"UPDATE       MELDADEX_ICW_Profile
SET                Code = @Code, Description = @Description, SeqNoInMatrix = @SeqNoInMatrix, UseAttributes = @UseAttributes, UserFields = @UserFields, CreateMode = @CreateMode, CreateQty = @CreateQty, 
                         MatrixTitleID1 = @MatrixTitleID1, MatrixTitleID2 = @MatrixTitleID2, MatrixTitleID3 = @MatrixTitleID3, ItemLookupCodeMask = @ItemLookupCodeMask, DescriptionMask = @DescriptionMask, 
                         ExtendedDescriptionMask = @ExtendedDescriptionMask, BinLocationMask = @BinLocationMask, SubDescription1Mask = @SubDescription1Mask, SubDescription2Mask = @SubDescription2Mask, 
                         SubDescription3Mask = @SubDescription3Mask, LinkedLookupCodeMask = @LinkedLookupCodeMask, LinkedDescriptionMask = @LinkedDescriptionMask, FormulaOrder = @FormulaOrder, 
                         CostFormula = @CostFormula, ReplacementCostFormula = @ReplacementCostFormula, PriceFormula = @PriceFormula, PriceAFormula = @PriceAFormula, PriceBFormula = @PriceBFormula, 
                         PriceCFormula = @PriceCFormula, ItemTaxID = @ItemTaxID, ItemBarcodeFormat = @ItemBarcodeFormat, SupplierTaxRate = @SupplierTaxRate
WHERE        (ID = @ID)";
            // The Size values cap what is sent: Code allows 20 characters, Description 30, and
            // each mask and formula 50. Longer strings are cut to that length when sent. The @ID
            // parameter is declared with DataRowVersion.Original for adapter use, but
            // UpdateItemProfile assigns its Value directly.
            cmdUpdateItemProfile.Parameters.AddRange(new SqlParameter[] { new SqlParameter("@Code", SqlDbType.NVarChar, 20, "Code"), 
                                                                          new SqlParameter("@Description", SqlDbType.NVarChar, 30, "Description"), 
                                                                          new SqlParameter("@SeqNoInMatrix", SqlDbType.Bit, 1, "SeqNoInMatrix"), 
                                                                          new SqlParameter("@UseAttributes", SqlDbType.Bit, 1, "UseAttributes"), 
                                                                          new SqlParameter("@UserFields", SqlDbType.Bit, 1, "UserFields"), 
                                                                          new SqlParameter("@CreateMode", SqlDbType.SmallInt, 2, "CreateMode"), 
                                                                          new SqlParameter("@CreateQty", SqlDbType.SmallInt, 2,  "CreateQty"), 
                                                                          new SqlParameter("@MatrixTitleID1", SqlDbType.Int, 4,  "MatrixTitleID1"), 
                                                                          new SqlParameter("@MatrixTitleID2", SqlDbType.Int, 4,  "MatrixTitleID2"), 
                                                                          new SqlParameter("@MatrixTitleID3", SqlDbType.Int, 4,  "MatrixTitleID3"), 
                                                                          new SqlParameter("@ItemLookupCodeMask", SqlDbType.NVarChar, 50,  "ItemLookupCodeMask"), 
                                                                          new SqlParameter("@DescriptionMask", SqlDbType.NVarChar, 50,  "DescriptionMask"), 
                                                                          new SqlParameter("@ExtendedDescriptionMask", SqlDbType.NVarChar, 50,  "ExtendedDescriptionMask"), 
                                                                          new SqlParameter("@BinLocationMask", SqlDbType.NVarChar, 50,  "BinLocationMask"), 
                                                                          new SqlParameter("@SubDescription1Mask", SqlDbType.NVarChar, 50,  "SubDescription1Mask"), 
                                                                          new SqlParameter("@SubDescription2Mask", SqlDbType.NVarChar, 50,  "SubDescription2Mask"), 
                                                                          new SqlParameter("@SubDescription3Mask", SqlDbType.NVarChar, 50,  "SubDescription3Mask"), 
                                                                          new SqlParameter("@LinkedLookupCodeMask", SqlDbType.NVarChar, 50,  "LinkedLookupCodeMask"), 
                                                                          new SqlParameter("@LinkedDescriptionMask", SqlDbType.NVarChar, 50,  "LinkedDescriptionMask"), 
                                                                          new SqlParameter("@FormulaOrder", SqlDbType.NVarChar, 50,  "FormulaOrder"), 
                                                                          new SqlParameter("@CostFormula", SqlDbType.NVarChar, 50,  "CostFormula"), 
                                                                          new SqlParameter("@ReplacementCostFormula", SqlDbType.NVarChar, 50,  "ReplacementCostFormula"), 
                                                                          new SqlParameter("@PriceFormula", SqlDbType.NVarChar, 50,  "PriceFormula"), 
                                                                          new SqlParameter("@PriceAFormula", SqlDbType.NVarChar, 50,  "PriceAFormula"), 
                                                                          new SqlParameter("@PriceBFormula", SqlDbType.NVarChar, 50,  "PriceBFormula"), 
                                                                          new SqlParameter("@PriceCFormula", SqlDbType.NVarChar, 50,  "PriceCFormula"),                                                                       
                                                                          new SqlParameter("@ItemTaxID", SqlDbType.Int, 4, "ItemTaxID"),
                                                                          new SqlParameter("@ItemBarcodeFormat", SqlDbType.SmallInt, 2, "ItemBarcodeFormat"),
                                                                          new SqlParameter("@SupplierTaxRate", SqlDbType.Float, 8, "SupplierTaxRate"),
                                                                          new SqlParameter("@ID", SqlDbType.Int, 4, ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "ID", System.Data.DataRowVersion.Original, null)});

            // SCOPE_IDENTITY() returns the identity generated by this INSERT in the same scope, so
            // InsertItemProfile can read the new ID with ExecuteScalar.
            cmdInsertItemProfile.CommandText = @"INSERT INTO MELDADEX_ICW_Profile
                         (Code, Description, SeqNoInMatrix, UseAttributes, UserFields, CreateMode, CreateQty, MatrixTitleID1, MatrixTitleID2, MatrixTitleID3, ItemLookupCodeMask, DescriptionMask, ExtendedDescriptionMask, 
                         BinLocationMask, SubDescription1Mask, SubDescription2Mask, SubDescription3Mask, LinkedLookupCodeMask, LinkedDescriptionMask, FormulaOrder, CostFormula, ReplacementCostFormula, PriceFormula, 
                         PriceAFormula, PriceBFormula, PriceCFormula, ItemTaxID, ItemBarcodeFormat, SupplierTaxRate)
VALUES        (@Code,@Description,@SeqNoInMatrix,@UseAttributes,@UserFields,@CreateMode,@CreateQty,@MatrixTitleID1,@MatrixTitleID2,@MatrixTitleID3,@ItemLookupCodeMask,@DescriptionMask,@ExtendedDescriptionMask,@BinLocationMask,@SubDescription1Mask,@SubDescription2Mask,@SubDescription3Mask,@LinkedLookupCodeMask,@LinkedDescriptionMask,@FormulaOrder,@CostFormula,@ReplacementCostFormula,@PriceFormula,@PriceAFormula,@PriceBFormula,@PriceCFormula,@ItemTaxID,@ItemBarcodeFormat,@SupplierTaxRate);
SELECT SCOPE_IDENTITY()";

            // Same parameter names, types and sizes as the update command, minus @ID, because ID
            // is generated by the table.
            cmdInsertItemProfile.Parameters.AddRange(new SqlParameter[] { new SqlParameter("@Code", SqlDbType.NVarChar, 20, "Code"), 
                                                                          new SqlParameter("@Description", SqlDbType.NVarChar, 30, "Description"), 
                                                                          new SqlParameter("@SeqNoInMatrix", SqlDbType.Bit, 1, "SeqNoInMatrix"), 
                                                                          new SqlParameter("@UseAttributes", SqlDbType.Bit, 1, "UseAttributes"), 
                                                                          new SqlParameter("@UserFields", SqlDbType.Bit, 1, "UserFields"), 
                                                                          new SqlParameter("@CreateMode", SqlDbType.SmallInt, 2, "CreateMode"),
                                                                          new SqlParameter("@CreateQty", SqlDbType.SmallInt, 2, "CreateQty"), 
                                                                          new SqlParameter("@MatrixTitleID1", SqlDbType.Int, 4,  "MatrixTitleID1"), 
                                                                          new SqlParameter("@MatrixTitleID2", SqlDbType.Int, 4,  "MatrixTitleID2"), 
                                                                          new SqlParameter("@MatrixTitleID3", SqlDbType.Int, 4,  "MatrixTitleID3"), 
                                                                          new SqlParameter("@ItemLookupCodeMask", SqlDbType.NVarChar, 50,  "ItemLookupCodeMask"), 
                                                                          new SqlParameter("@DescriptionMask", SqlDbType.NVarChar, 50,  "DescriptionMask"), 
                                                                          new SqlParameter("@ExtendedDescriptionMask", SqlDbType.NVarChar, 50,  "ExtendedDescriptionMask"),
                                                                          new SqlParameter("@BinLocationMask", SqlDbType.NVarChar, 50,  "BinLocationMask"), 
                                                                          new SqlParameter("@SubDescription1Mask", SqlDbType.NVarChar, 50,  "SubDescription1Mask"), 
                                                                          new SqlParameter("@SubDescription2Mask", SqlDbType.NVarChar, 50,  "SubDescription2Mask"), 
                                                                          new SqlParameter("@SubDescription3Mask", SqlDbType.NVarChar, 50,  "SubDescription3Mask"), 
                                                                          new SqlParameter("@LinkedLookupCodeMask", SqlDbType.NVarChar, 50,  "LinkedLookupCodeMask"), 
                                                                          new SqlParameter("@LinkedDescriptionMask", SqlDbType.NVarChar, 50,  "LinkedDescriptionMask"), 
                                                                          new SqlParameter("@FormulaOrder", SqlDbType.NVarChar, 50,  "FormulaOrder"), 
                                                                          new SqlParameter("@CostFormula", SqlDbType.NVarChar, 50,  "CostFormula"), 
                                                                          new SqlParameter("@ReplacementCostFormula", SqlDbType.NVarChar, 50,  "ReplacementCostFormula"), 
                                                                          new SqlParameter("@PriceFormula", SqlDbType.NVarChar, 50,  "PriceFormula"), 
                                                                          new SqlParameter("@PriceAFormula", SqlDbType.NVarChar, 50,  "PriceAFormula"), 
                                                                          new SqlParameter("@PriceBFormula", SqlDbType.NVarChar, 50,  "PriceBFormula"), 
                                                                          new SqlParameter("@PriceCFormula", SqlDbType.NVarChar, 50,  "PriceCFormula"),                                                                                                                                             
                                                                          new SqlParameter("@ItemTaxID", SqlDbType.Int, 4, "ItemTaxID"),
                                                                          new SqlParameter("@ItemBarcodeFormat", SqlDbType.SmallInt, 2, "ItemBarcodeFormat"),
                                                                          new SqlParameter("@SupplierTaxRate", SqlDbType.Float, 8, "SupplierTaxRate")                                                                       
                                                                      });

            // The CASE maps CreateMode 1 to 'Auto' and 2 to 'Matrix'; any other value, including
            // NULL, gives a NULL Mode. There is no WHERE clause, so every profile row is returned.
            getItemProfile.CommandText = @"SELECT        p.ID, p.Code, p.Description, p.SeqNoInMatrix, p.UseAttributes, p.UserFields, p.CreateMode, 
                         CASE p.CreateMode WHEN 1 THEN 'Auto' WHEN 2 THEN 'Matrix' END AS Mode, p.CreateQty, p.MatrixTitleID1, d1.Title AS Title1, p.MatrixTitleID2, d2.Title AS Title2, 
                         p.MatrixTitleID3, d3.Title AS Title3, p.ItemLookupCodeMask, p.DescriptionMask, p.ExtendedDescriptionMask, p.BinLocationMask, p.SubDescription1Mask, 
                         p.SubDescription2Mask, p.SubDescription3Mask, p.LinkedLookupCodeMask, p.LinkedDescriptionMask, p.FormulaOrder, p.CostFormula, p.ReplacementCostFormula, 
                         p.PriceFormula, p.PriceAFormula, p.PriceBFormula, p.PriceCFormula, p.ItemTaxID, p.ItemBarcodeFormat, p.SupplierTaxRate
FROM            MELDADEX_ICW_Profile AS p LEFT OUTER JOIN
                         MELDADEX_ICW_Dimension AS d1 ON p.MatrixTitleID1 = d1.ID LEFT OUTER JOIN
                         MELDADEX_ICW_Dimension AS d2 ON p.MatrixTitleID2 = d2.ID LEFT OUTER JOIN
                         MELDADEX_ICW_Dimension AS d3 ON p.MatrixTitleID3 = d3.ID";

            // The text has no trailing WHERE, so SelectTitle can append one with a leading space.
            cmdSelectTitle.CommandText = "SELECT        ID, Title\r\nFROM            MELDADEX_ICW_Dimension";

            cmdDeleteItemProfile.CommandText = "DELETE FROM MELDADEX_ICW_Profile\r\nWHERE        (ID = @ID)";
            // The @ID value is set directly in DeleteItemProfile; the source column and row
            // version only matter if this command is used by a DataAdapter.
            cmdDeleteItemProfile.Parameters.AddRange(new SqlParameter[] { new SqlParameter("@ID", SqlDbType.Int, 4, ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "ID", System.Data.DataRowVersion.Original, null)});
        }

        /// <summary>
        /// Creates the shared object on first read and returns the same one afterwards. The check
        /// and the assignment are not locked together.
        /// </summary>
        public static ItemProfileFactory Instance
        {
            get
            {
                if (instance == null)
                    instance = new ItemProfileFactory();

                return instance;
            }
        }

        #region GetItemProfileList

        /// <summary>
        /// Fills a new DataSet from getItemProfile. Fill names the result table "Table", so callers
        /// read ds.Tables[0]; it is empty when the profile table has no rows.
        /// </summary>
        public DataSet GetItemProfileList(SqlConnection con)
        {
            DataSet ds = new DataSet();
            // The connection is replaced on every call; Fill opens a closed connection for its own
            // use and closes it again.
            getItemProfile.Connection = con;

            SqlDataAdapter da = new SqlDataAdapter(this.getItemProfile);
            da.Fill(ds);

            return ds;
        }

        #endregion

        //COnfirm code is Unique - always is a check table
        public int CheckTableCode(string TableName, string TableField, object Code, SqlConnection conn, SqlTransaction trans, int ID)
        {
            // Returns the ID of a different row whose TableField equals Code, so a nonzero result
            // means the code is already taken. The row being edited is excluded by passing its own
            // ID.
            String sqlUpdate = String.Empty;
            object Result = null;

            // Table and column names cannot be sent as parameters, so they are checked against
            // identifierPattern before being placed in the SQL; anything else raises
            // ArgumentException before any database call.
            if (!IsSafeIdentifier(TableName) || !IsSafeIdentifier(TableField))
                throw new ArgumentException("Invalid table or field name.");

            // For TableName "MELDADEX_ICW_Profile", TableField "Code" and ID 5, this gives "SELECT
            // ID FROM MELDADEX_ICW_Profile WHERE (Code = @Code AND (ID <> @ID))", so row 5 never
            // counts as its own duplicate.
            sqlUpdate = String.Format("SELECT ID FROM {0} WHERE ({1} = @Code AND (ID <> @ID))", TableName, TableField);

            // Code is passed as an object, and the parameter type is inferred from its runtime
            // value.
            SqlParameter param = new SqlParameter("@Code", Code);
            SqlParameter param1 = new SqlParameter("@ID", ID);


            // Picks the connection source in order: a transaction wins, then an open connection,
            // and Global.ConnectionString is used only when both are null. Passing the transaction
            // lets the check see uncommitted rows written earlier in that transaction.
            if (trans != null)
                Result = SqlHelper.ExecuteScalar(trans, CommandType.Text, sqlUpdate, param, param1);
            else if (conn != null)
                Result = SqlHelper.ExecuteScalar(conn, CommandType.Text, sqlUpdate, param, param1);
            else
                Result = SqlHelper.ExecuteScalar(Global.ConnectionString, CommandType.Text, sqlUpdate, param, param1);


            // A null scalar converts to 0, which callers treat as "code is free". When several
            // rows match, only the first ID returned is used.
            return Convert.ToInt32(Result);
        }

        /// <summary>
        /// Rejects null and empty names first, because the pattern requires at least one character
        /// anyway.
        /// </summary>
        private static bool IsSafeIdentifier(string name)
        {
            return !String.IsNullOrEmpty(name) && identifierPattern.IsMatch(name);
        }

        /// <summary>
        /// Looks up the titles for exactly three dimension IDs.
        /// </summary>
        public DataSet SelectTitle(SqlConnection con, int[] TitleID)
        {
            DataSet ds = new DataSet();
            // The shared command gets this caller's connection; Fill opens and closes it if it is
            // closed.
            cmdSelectTitle.Connection = con;

            // Keeps the base SQL so it can be restored after this call's filtered query runs.
            string strOldSQL = cmdSelectTitle.CommandText;
            // Reads TitleID[0] through TitleID[2], so the array must have at least three elements,
            // and any extra elements are ignored. For {4, 0, 7} this gives "4,0,7".
            string strTitleID = Convert.ToString(TitleID[0].ToString() + "," + TitleID[1].ToString() + "," + TitleID[2].ToString());
            // The values are ints formatted by ToString, so only digits and minus signs enter the
            // SQL text. An ID with no dimension row, such as 0, simply matches nothing.
            cmdSelectTitle.CommandText += " Where ID in (" + strTitleID + ")";

            SqlDataAdapter da = new SqlDataAdapter(cmdSelectTitle);
            da.Fill(ds);
            // Restoring the base text keeps the next call from appending a second WHERE clause
            // onto this one.
            cmdSelectTitle.CommandText = strOldSQL;

            // The returned table holds one row per ID that exists, in no guaranteed order, with
            // duplicate IDs collapsed by IN. Callers match on ID rather than position.
            return ds;
        }

        //Retieve ItemProfile for selected ID. If ID =0 No result
        public DataSet SelectItemProfile(SqlConnection con, int ID)
        {
            // Each call creates a new DataSet, so results from earlier calls are not touched when
            // the parameter is reused.
            DataSet ds = new DataSet();
            cmdSelectItemProfile.Connection = con;
            // Setting Value overwrites the ID left from the previous call on this shared command.
            cmdSelectItemProfile.Parameters["@ID"].Value = ID;

            SqlDataAdapter da = new SqlDataAdapter(cmdSelectItemProfile);
            // The result table has at most one row, because ID is matched with equality, and zero
            // rows when no profile has that ID.
            da.Fill(ds);

            return ds;
        }

        #region UpdateItemProfile

        public int UpdateItemProfile(SqlTransaction tran, Hashtable hsItemProfile)
        {
            // Connection comes from the transaction, so tran must be non-null with an open
            // connection. The command joins that transaction, and nothing is committed here.
            cmdUpdateItemProfile.Connection = tran.Connection;
            cmdUpdateItemProfile.Transaction = tran;

            cmdUpdateItemProfile.Parameters["@Code"].Value = hsItemProfile["Code"];
            cmdUpdateItemProfile.Parameters["@Description"].Value = hsItemProfile["Description"];
            cmdUpdateItemProfile.Parameters["@UserFields"].Value = hsItemProfile["UserFields"];
            cmdUpdateItemProfile.Parameters["@UseAttributes"].Value = hsItemProfile["UseAttributes"];
            // The ID only selects the row to update; it is never written.
            cmdUpdateItemProfile.Parameters["@ID"].Value = hsItemProfile["ID"];
            cmdUpdateItemProfile.Parameters["@CreateMode"].Value = hsItemProfile["CreateMode"];
            cmdUpdateItemProfile.Parameters["@CreateQty"].Value = hsItemProfile["CreateQty"];
            cmdUpdateItemProfile.Parameters["@MatrixTitleID1"].Value = hsItemProfile["MatrixTitleID1"];
            cmdUpdateItemProfile.Parameters["@MatrixTitleID2"].Value = hsItemProfile["MatrixTitleID2"];
            cmdUpdateItemProfile.Parameters["@MatrixTitleID3"].Value = hsItemProfile["MatrixTitleID3"];
            cmdUpdateItemProfile.Parameters["@SeqNoInMatrix"].Value = hsItemProfile["SeqNoInMatrix"];

            cmdUpdateItemProfile.Parameters["@ItemLookupCodeMask"].Value = hsItemProfile["ItemLookupCodeMask"];
            cmdUpdateItemProfile.Parameters["@DescriptionMask"].Value = hsItemProfile["DescriptionMask"];
            cmdUpdateItemProfile.Parameters["@ExtendedDescriptionMask"].Value = hsItemProfile["ExtendedDescriptionMask"];
            cmdUpdateItemProfile.Parameters["@BinLocationMask"].Value = hsItemProfile["BinLocationMask"];
            cmdUpdateItemProfile.Parameters["@SubDescription1Mask"].Value = hsItemProfile["SubDescription1Mask"];
            cmdUpdateItemProfile.Parameters["@SubDescription2Mask"].Value = hsItemProfile["SubDescription2Mask"];
            cmdUpdateItemProfile.Parameters["@SubDescription3Mask"].Value = hsItemProfile["SubDescription3Mask"];
            cmdUpdateItemProfile.Parameters["@LinkedDescriptionMask"].Value = hsItemProfile["LinkedDescriptionMask"];
            cmdUpdateItemProfile.Parameters["@LinkedLookupCodeMask"].Value = hsItemProfile["LinkedLookupCodeMask"];

            cmdUpdateItemProfile.Parameters["@CostFormula"].Value = hsItemProfile["CostFormula"];
            cmdUpdateItemProfile.Parameters["@ReplacementCostFormula"].Value = hsItemProfile["ReplacementCostFormula"];
            cmdUpdateItemProfile.Parameters["@PriceFormula"].Value = hsItemProfile["PriceFormula"];
            cmdUpdateItemProfile.Parameters["@PriceAFormula"].Value = hsItemProfile["PriceAFormula"];
            cmdUpdateItemProfile.Parameters["@PriceBFormula"].Value = hsItemProfile["PriceBFormula"];
            cmdUpdateItemProfile.Parameters["@PriceCFormula"].Value = hsItemProfile["PriceCFormula"];
            cmdUpdateItemProfile.Parameters["@FormulaOrder"].Value = hsItemProfile["FormulaOrder"];

            cmdUpdateItemProfile.Parameters["@ItemTaxID"].Value = hsItemProfile["ItemTaxID"];
            cmdUpdateItemProfile.Parameters["@ItemBarcodeFormat"].Value = hsItemProfile["ItemBarcodeFormat"];
            cmdUpdateItemProfile.Parameters["@SupplierTaxRate"].Value = hsItemProfile["SupplierTaxRate"];

            // ExecuteNonQuery does not open the connection itself, which is why an open
            // transaction's connection is required.
            return cmdUpdateItemProfile.ExecuteNonQuery();
        }
        #endregion

        #region InsertItemProfile

        /// <summary>
        /// Follows the same key rules as UpdateItemProfile: every parameter except ID must have an
        /// entry in the hashtable, with DBNull.Value for NULL. ID is not among the inserted
        /// columns; the new profile's ID is returned.
        /// </summary>
        public int InsertItemProfile(SqlTransaction tran, Hashtable hsItemProfile)
        {
            // Binding to tran keeps the insert inside the caller's unit of work, so a later
            // rollback removes the new row and makes the returned ID void.
            cmdInsertItemProfile.Connection = tran.Connection;
            cmdInsertItemProfile.Transaction = tran;

            // Keys are read with the same names as the column names, so a Hashtable filled for
            // UpdateItemProfile can be reused here; its ID entry is simply not read.
            cmdInsertItemProfile.Parameters["@Code"].Value = hsItemProfile["Code"];
            cmdInsertItemProfile.Parameters["@Description"].Value = hsItemProfile["Description"];
            cmdInsertItemProfile.Parameters["@UserFields"].Value = hsItemProfile["UserFields"];
            cmdInsertItemProfile.Parameters["@UseAttributes"].Value = hsItemProfile["UseAttributes"];
            cmdInsertItemProfile.Parameters["@CreateMode"].Value = hsItemProfile["CreateMode"];
            cmdInsertItemProfile.Parameters["@CreateQty"].Value = hsItemProfile["CreateQty"];
            cmdInsertItemProfile.Parameters["@MatrixTitleID1"].Value = hsItemProfile["MatrixTitleID1"];
            cmdInsertItemProfile.Parameters["@MatrixTitleID2"].Value = hsItemProfile["MatrixTitleID2"];
            cmdInsertItemProfile.Parameters["@MatrixTitleID3"].Value = hsItemProfile["MatrixTitleID3"];
            cmdInsertItemProfile.Parameters["@SeqNoInMatrix"].Value = hsItemProfile["SeqNoInMatrix"];

            cmdInsertItemProfile.Parameters["@ItemLookupCodeMask"].Value = hsItemProfile["ItemLookupCodeMask"];
            cmdInsertItemProfile.Parameters["@DescriptionMask"].Value = hsItemProfile["DescriptionMask"];
            cmdInsertItemProfile.Parameters["@ExtendedDescriptionMask"].Value = hsItemProfile["ExtendedDescriptionMask"];
            cmdInsertItemProfile.Parameters["@BinLocationMask"].Value = hsItemProfile["BinLocationMask"];
            cmdInsertItemProfile.Parameters["@SubDescription1Mask"].Value = hsItemProfile["SubDescription1Mask"];
            cmdInsertItemProfile.Parameters["@SubDescription2Mask"].Value = hsItemProfile["SubDescription2Mask"];
            cmdInsertItemProfile.Parameters["@SubDescription3Mask"].Value = hsItemProfile["SubDescription3Mask"];
            cmdInsertItemProfile.Parameters["@LinkedDescriptionMask"].Value = hsItemProfile["LinkedDescriptionMask"];
            cmdInsertItemProfile.Parameters["@LinkedLookupCodeMask"].Value = hsItemProfile["LinkedLookupCodeMask"];

            cmdInsertItemProfile.Parameters["@CostFormula"].Value = hsItemProfile["CostFormula"];
            cmdInsertItemProfile.Parameters["@ReplacementCostFormula"].Value = hsItemProfile["ReplacementCostFormula"];
            cmdInsertItemProfile.Parameters["@PriceFormula"].Value = hsItemProfile["PriceFormula"];
            cmdInsertItemProfile.Parameters["@PriceAFormula"].Value = hsItemProfile["PriceAFormula"];
            cmdInsertItemProfile.Parameters["@PriceBFormula"].Value = hsItemProfile["PriceBFormula"];
            cmdInsertItemProfile.Parameters["@PriceCFormula"].Value = hsItemProfile["PriceCFormula"];
            cmdInsertItemProfile.Parameters["@FormulaOrder"].Value = hsItemProfile["FormulaOrder"];

            cmdInsertItemProfile.Parameters["@ItemTaxID"].Value = hsItemProfile["ItemTaxID"];
            cmdInsertItemProfile.Parameters["@ItemBarcodeFormat"].Value = hsItemProfile["ItemBarcodeFormat"];
            cmdInsertItemProfile.Parameters["@SupplierTaxRate"].Value = hsItemProfile["SupplierTaxRate"];

            // ExecuteScalar returns the SCOPE_IDENTITY() value, a numeric, which Convert.ToInt32
            // turns into the new profile ID.
            return Convert.ToInt32(cmdInsertItemProfile.ExecuteScalar());
        }
        #endregion

        #region DeleteItemProfile

        /// <summary>
        /// Removes one profile inside the caller's transaction. It returns 1 when a row with that
        /// ID existed and 0 otherwise, and it does not check for rows elsewhere that refer to this
        /// profile.
        /// </summary>
        public int DeleteItemProfile(SqlTransaction tran, int ID)
        {
            // The connection is taken from tran and reset on each call, because the command object
            // is shared by all calls on this instance.
            cmdDeleteItemProfile.Connection = tran.Connection;
            cmdDeleteItemProfile.Transaction = tran;

            cmdDeleteItemProfile.Parameters["@ID"].Value = ID;
          
            return cmdDeleteItemProfile.ExecuteNonQuery();
        }

        #endregion DeleteItemProfile

        #region SelectItemTax

        /// <summary>
        /// Builds the list of tax choices with a leading "None" entry whose ID is 0. Unlike the
        /// other reads, it creates a fresh command each call, so it shares no state.
        /// </summary>
        public DataTable SelectItemTax(SqlConnection con)
        {
            SqlCommand cmdSelectItemTax = new SqlCommand();
            
            cmdSelectItemTax.Connection = con;

            // UNION adds the pseudo-row (0, 'None') and removes exact duplicates; without ORDER
            // BY, the row order is up to the server. A real ItemTax row with ID 0 and a different
            // Description would appear as a second row with ID 0.
            cmdSelectItemTax.CommandText = "SELECT     0 AS ID, 'None' AS Description\r\nUNION\r\nSELECT     ID, Description\r\nFROM         ItemTax";

            DataSet ds = new DataSet();
            SqlDataAdapter da = new SqlDataAdapter(cmdSelectItemTax);
            da.Fill(ds);

            // Fill puts the single result set in the first table, which is returned directly; the
            // DataSet wrapper is not kept.
            return ds.Tables[0];
        }

        #endregion SelectItemTax

    }
}
