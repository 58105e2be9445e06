/*
 * Moves the rows held in the wizard tables MELDADEX_ICW_ItemClass and MELDADEX_ICW_Item into the
 * live ItemClass, Item, SupplierList, ItemClassComponent and matrix display-order tables, then
 * deletes each wizard row once its item is committed. CommitBatch runs CheckBatch2 first. That
 * step checks lookup-code length and uniqueness and shows a message box for each failure. Only if
 * it passes does CommitBatch2 run, in three fixed passes: classes, then parent items, then child
 * items. SQL text is built by string concatenation through ToSpParm and DoQuotes, and every write
 * opens its own transaction context. The nested crItemBatch holds the DataTable being walked and
 * maps each row onto one shared ItemCreationWizardModel, while storeCount, refreshed per item by
 * GetStore, feeds the Stores delegate of every model inserted.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.Models.Item;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Services;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.Central.Manager.Services.Helpers;
using MELDADEX.Central.Manager.ViewModels;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

#endregion

namespace MELDADEX.Central.Manager.UiControllers
{
    /// <summary>
    /// Controller for the item-creation wizard; the constructor builds the config reader and the
    /// batch wrapper around the same current model that _oItem holds.
    /// </summary>
    public class ItemsCreationWizardControllerBase : BaseDetailController<MaskDetailContex>
    {
        /// <summary>
        /// Values run 0, 1, 2 in declaration order.
        /// </summary>
        public enum Product
        {
            SO = 0,
            HQ,
            DP
        }

        private readonly IDataProvider _data;
        /// <summary>
        /// The model currently being worked on. GetLastLookupCodeNo replaces it with query results,
        /// and the commit and check loops replace it with the instance crItemBatch fills, so its
        /// contents describe only the last row or query touched.
        /// </summary>
        private ItemCreationWizardModel _oItem;
        private readonly IItemCreationWizardQueries _ICWQueries;
        private readonly IItemCreationWizardCommands _itemCommands;
        private readonly IItemsManager _itemsManager;
        /// <summary>
        /// Wraps the batch DataTable; built from the constructor's model, so UpdateGridToObj writes
        /// into that same instance.
        /// </summary>
        private crItemBatch vc;
        /// <summary>
        /// Supplies ItemLookupCodeLength for the length check in CheckBatch2.
        /// </summary>
        private ICW_ConfigController ICW_Config;
        DimensionsICWContext _DimnesionContext;
        protected DataSet _dataSet;
        /// <summary>
        /// Last class built in pass 0 of CommitBatch2.
        /// </summary>
        crItemClass oClass;
        private readonly ISyncGuidGenerator _syncGuidGenerator;
        /// <summary>
        /// Set true before each item insert in CommitBatch2 and cleared by ManageItem when the
        /// insert is refused or fails; the wizard rows of an item are deleted only while it is
        /// still true.
        /// </summary>
        private bool IsNeedtoDelete;
        /// <summary>
        /// Keeps the services and the current model. The batch wrapper is handed the same model
        /// instance, so the wrapper and _oItem start as one object.
        /// </summary>
        public ItemsCreationWizardControllerBase(ItemCreationWizardModel CurrentICW, IDataProvider data,
            IItemCreationWizardQueries ICWQueries, IItemsManager itemsManager,
            IItemCreationWizardCommands itemCommands, ISyncGuidGenerator syncGuidGenerator)
        {
            _data = data;
            _oItem = CurrentICW;
            _ICWQueries = ICWQueries;
            _itemCommands = itemCommands;
            _itemsManager = itemsManager;
            // The config controller reads through the same query service used for every lookup
            // here.
            ICW_Config = new ICW_ConfigController(_ICWQueries);
            vc = new crItemBatch(_oItem);
            _syncGuidGenerator = syncGuidGenerator;
        }
        /// <summary>
        /// Pieces used when assembling SQL text: the execution prefix, the argument separator, the
        /// single quote that ToSpParm and DoQuotes double, and the Unicode literal prefix.
        /// </summary>
        public const string scExec = "Exec ";
        public const string scCS = ", ";
        public const string scSQ = "'";
        public const string scUN = "N";
        public const string scNULL = null;
        public const int scEmpty = 0;
        /// <summary>
        /// Fragments of a SHAPE {...} APPEND ({...}) AS ... query string, joined in their numbered
        /// order.
        /// </summary>
        public const string scGET_SHAPE1 = "SHAPE  {";
        public const string scGET_SHAPE2 = "} APPEND ({";
        public const string scGET_SHAPE3 = "} AS ";
        public const string scGET_SHAPE4 = ")";

        /// <summary>
        /// Doubles every single quote and trims the result so the text can sit inside a quoted SQL
        /// literal; for example "O'Neil " becomes "O''Neil". An empty input returns "" without
        /// scanning.
        /// </summary>
        public string DoQuotes(string sData)
        {
            int i;
            string sRetVar = "";
            string sTemp = "";
            if (sData.Length <= 0)
                return sTemp;
            // Each pass appends the text before the next quote plus two quotes to sRetVar and
            // keeps only the text after that quote, so the loop ends once the remainder holds no
            // quote.
            for (i = sData.IndexOf(scSQ); i >= 0; i = sData.IndexOf(scSQ))
            {
                sRetVar = sRetVar + sData.Substring(0, i) + scSQ + scSQ;
                sData = sData.Substring(i + 1);
            }

            // The quote-free remainder is appended last, and only then is the whole string
            // trimmed, so inner spaces survive.
            sData = sRetVar + sData;
            sTemp = sData.Trim();
            return sTemp;
        }

        /// <summary>
        /// Renders one value as a SQL literal for concatenation into command text, chosen by column
        /// type; a type with no case here returns "". The *_NULL cases turn a value that is blank
        /// after trimming into the keyword Null instead of a literal.
        /// </summary>
        public string ToSpParm(object vVar, COL_TYPE iType)
        {
            string sRetVar = "";
            string sVar;
            switch (iType)
            {
                // Numbers pass through Convert.ToString unchanged, so the current culture's
                // formatting applies to them.
                case COL_TYPE.COL_CURRENCY:
                case COL_TYPE.COL_INTEGER:
                    sRetVar = Convert.ToString(vVar);
                    break;
                // Date-only values are parsed with the invariant culture and written with the time
                // forced to 00:00:00, whatever time of day the input carried.
                case COL_TYPE.COL_DATE:
                {
                    sRetVar = "CONVERT(DATETIME, '"
                              + Convert.ToDateTime(vVar, CultureInfo.InvariantCulture).ToString("yyyy-MM-dd 00:00:00", CultureInfo.InvariantCulture)
                              + "', 102)";
                    break;
                }
                // Same wrapping as COL_DATE but the hours, minutes and seconds of the value are
                // kept.
                case COL_TYPE.COL_DATETIME:
                {
                    sRetVar = "CONVERT(DATETIME, '"
                              + Convert.ToDateTime(vVar, CultureInfo.InvariantCulture).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)
                              + "', 102)";
                    break;
                }
                // A decimal comma is swapped for a dot so the literal reads as a number in SQL,
                // e.g. "3,5" becomes 3.5.
                case COL_TYPE.COL_DOUBLE:
                    sRetVar = Convert.ToString(vVar).Replace(",", ".");
                    break;
                // Same comma swap as COL_DOUBLE, but a blank value becomes Null.
                case COL_TYPE.COL_INTEGER_NULL:
                    sVar = Convert.ToString(vVar).Trim();
                    if (!String.IsNullOrEmpty(sVar))
                        sRetVar = Convert.ToString(vVar).Replace(",", ".");
                    else
                        sRetVar = "Null";
                    break;
                // Trimmed text wrapped as N'...' with quotes doubled inline, so "O'Neil" gives
                // N'O''Neil'; empty input still gives N''.
                case COL_TYPE.COL_STRING1:
                    sVar = Convert.ToString(vVar).Trim();
                    sRetVar = "N" + scSQ + sVar.Replace(scSQ, scSQ + scSQ) + scSQ;
                    break;
                // Like COL_STRING1 but quoting goes through DoQuotes, and an empty value gives
                // Null instead of N''.
                case COL_TYPE.COL_STRING1_NULL:
                    sVar = Convert.ToString(vVar).Trim();
                    if (!String.IsNullOrEmpty(sVar))
                        sRetVar = "N" + scSQ + DoQuotes(sVar) + scSQ;
                    else
                        sRetVar = "Null";
                    break;
                // A non-blank value is formatted through an en-US culture whose short date pattern
                // is replaced before formatting; a blank one gives Null.
                case COL_TYPE.COL_DATE_NULL:
                    sVar = Convert.ToString(vVar).Trim();
                    if (!String.IsNullOrEmpty(sVar))
                    {
                        var cusCulture = new CultureInfo("en-US", true);
                        cusCulture.DateTimeFormat.ShortDatePattern = "yyyy-mm-dd 00:00:00";
                        sRetVar = "CONVERT(DATETIME, '" + Convert.ToString(vVar, cusCulture) +
                                  "', 102)";
                    }
                    else
                        sRetVar = "Null";
                    break;
            }

            return sRetVar;
        }

        /// <summary>
        /// Returns the ID of some row whose code matches sItemLookupCode in any checked table, or 0
        /// when nothing matches; callers treat any nonzero result as "code already exists". ICW
        /// adds both wizard tables, DP also matches Item.BarcodeNumber, and ItemClass and Alias are
        /// always checked.
        /// </summary>
        public async Task<double> CheckItemLookupCode_DB(string sItemLookupCode, bool ICW, bool HQ, bool DP)
        {
            string sCommand = "";

            // The wizard-table part ends with UNION so the Item select that always follows
            // completes the statement.
            if (ICW)
                sCommand =
                    "SELECT ID From MELDADEX_ICW_Item WHERE (ItemLookupCode = " +
                    ToSpParm(sItemLookupCode, COL_TYPE.COL_STRING1) + ") OR (Alias = " +
                    ToSpParm(sItemLookupCode, COL_TYPE.COL_STRING1) + ") UNION SELECT ID From MELDADEX_ICW_ItemClass WHERE (ItemLookupCode = " +
                    ToSpParm(sItemLookupCode, COL_TYPE.COL_STRING1) + ") UNION ";

            if (DP)
                sCommand = sCommand + "SELECT ID From Item WHERE (ItemLookupCode = " +
                                             ToSpParm(sItemLookupCode, COL_TYPE.COL_STRING1) + ") OR (BarcodeNumber = " +
                                             ToSpParm(sItemLookupCode, COL_TYPE.COL_STRING1) + ") ";
            else
                sCommand = sCommand + "SELECT ID From Item WHERE (ItemLookupCode = " +
                                             ToSpParm(sItemLookupCode, COL_TYPE.COL_STRING1) + ") ";

            // ItemClass codes and Alias values are included in every call, so a code taken by a
            // class or an alias also counts as existing.
            sCommand = sCommand +
                       "UNION SELECT ID From ItemClass WHERE (ItemLookupCode = " +
                       ToSpParm(sItemLookupCode, COL_TYPE.COL_STRING1) +
                       ") UNION SELECT ID From Alias WHERE (Alias = " +
                       ToSpParm(sItemLookupCode, COL_TYPE.COL_STRING1) + ") ";


            ItemCreationWizardModel tempModel = new ItemCreationWizardModel();
            if (HQ)
                tempModel = await _ICWQueries.GetLastLookupCodeNo(sCommand);
            else
                tempModel = await _ICWQueries.GetLastLookupCodeNo(sCommand);

            // Only the first model the query maps is read; a null result counts as no match and
            // returns 0.
            double rtnVal = 0;
            if (tempModel != null)
                rtnVal = Convert.ToDouble(tempModel.ID);
            return rtnVal;
        }

        /// <summary>
        /// Finds the highest numeric suffix already used after StartCode across the wizard item
        /// table and the live Item table, so a caller can number the next code. NoOfDigit 0 returns
        /// 0 at once. For StartCode "AB" and NoOfDigit 3 the pattern is AB[0-9][0-9][0-9]% and
        /// SUBSTRING takes 3 characters from position 3, so "AB045X" yields 45.
        /// </summary>
        public async Task<double> GetLastLookupCodeNo(string StartCode, long NoOfDigit, long ClassID = 0)
        {
            var oRec = new DataTable();
            string sCommand = "";
            string sCm1 = "";
            string sCm2 = "";
            string sLookupCode = "";
            int i;
            double LastLookupCodeNo1 = 0;
            double LastLookupCodeNo2 = 0;

            if (NoOfDigit == 0)
                return 0;
            // Select the Last
            sLookupCode = StartCode;
            // One [0-9] per digit makes LIKE accept only codes with that many digits right after
            // the prefix; the trailing % allows anything after them.
            for (i = 1; i <= NoOfDigit; i++)
                sLookupCode += "[0-9]";
            sLookupCode += "%";
            sCm1 = "SELECT MAX(SUBSTRING(Item.ItemLookupCode," + (StartCode.Length + 1) + "," + Convert.ToString(NoOfDigit) + ")) As MaxNo FROM ";
            // Quotes in the prefix are doubled so it stays inside the LIKE literal; the SUBSTRING
            // start uses only the prefix length.
            sCm2 = "WHERE Item.ItemLookupCode LIKE '" + sLookupCode.Replace("'", "''") + "' ";
            sCommand = sCm1 + "MELDADEX_ICW_Item Item " + sCm2;
            // With a class ID, the wizard-table query is limited to wizard items already carrying
            // that class ID.
            if (ClassID != 0)
                sCommand = sCommand + "AND Item.ItemClassID = " + ToSpParm(ClassID, COL_TYPE.COL_DOUBLE);


            // The query result replaces the shared _oItem and only its MaxNo is used; zero or less
            // counts as none found.
            _oItem = await _ICWQueries.GetLastLookupCodeNo(sCommand);
            if (_oItem.MaxNo > 0)
                LastLookupCodeNo1 = _oItem.MaxNo;
            else
                LastLookupCodeNo1 = 0;

            // The live-table query reuses the same SELECT and LIKE pieces but, for a class, joins
            // ItemClassComponent so only that class's member items are counted.
            sCommand = sCm1 + "Item ";
            if (ClassID != 0)
                sCommand = sCommand + "INNER JOIN ItemClassComponent ON Item.ID = ItemClassComponent.ItemID AND ItemClassComponent.ItemClassID = " +
                           ToSpParm(ClassID, COL_TYPE.COL_DOUBLE) + " ";
            sCommand = sCommand + sCm2;

            _oItem = await _ICWQueries.GetLastLookupCodeNo(sCommand);

            if (_oItem.MaxNo > 0)
                LastLookupCodeNo2 = _oItem.MaxNo;

            // The larger maximum wins, so a number used in either table is not handed out again;
            // on a tie the live-table value is returned.
            if (LastLookupCodeNo1 > LastLookupCodeNo2)
                return LastLookupCodeNo1;
            return LastLookupCodeNo2;
        }

        /// <summary>
        /// Applies the configured length rule only when ItemLookupCodeLength is nonzero,
        /// ItemLookupCodeMode is 0 and the code is shorter, then always caps the result at 25
        /// characters, so a 30-character code keeps its first 25.
        /// </summary>
        public string CheckCodeSize(string sItemLookupCode)
        {
            string sTemp = sItemLookupCode;
            if (ItemLookupCodeLength != 0 && ItemLookupCodeMode == 0 &&
                sItemLookupCode.Length < ItemLookupCodeLength)
                sTemp = sItemLookupCode +
                        Convert.ToString(ItemLookupCodeLength - sItemLookupCode.Length);

            if (sTemp.Length > 25)
                sTemp = sTemp.Substring(0, 25);

            return sTemp;
        }

        /// <summary>
        /// Entry point for a commit: nothing is written unless CheckBatch2 passes. A null
        /// itemLookupCode takes every wizard item, otherwise only rows whose code is listed;
        /// NewTran true means no ID limit applies to either step.
        /// </summary>
        public async Task CommitBatch(string[] itemLookupCode = null)
        {
            try
            {
                if (await CheckBatch2(true, itemLookupCode) == false)
                    return;
                await CommitBatch2(true, 0, itemLookupCode);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Read by CheckCodeSize, which applies its length rule only when ItemLookupCodeLength is
        /// nonzero and ItemLookupCodeMode is 0.
        /// </summary>
        private int ItemLookupCodeLength;
        private int ItemLookupCodeMode;
        /// <summary>
        /// With NewTran false, CheckBatch2 and CommitBatch2 take items only up to ID AutoItemID and
        /// the class with ID AutoClassID.
        /// </summary>
        private double AutoItemID;
        private double AutoClassID;
        /// <summary>
        /// When true, CheckBatch2 runs a second existence check with the HQ flag set.
        /// </summary>
        private bool HQClient;

        /// <summary>
        /// Checks each selected wizard item before anything is written and returns false after the
        /// first row that fails, once that row's message boxes have been shown. It tests the
        /// configured code length, then whether the code exists in Item, ItemClass or Alias. The
        /// wizard tables are left out of that lookup (ICW false), so a row is not reported as a
        /// clash with itself.
        /// </summary>
        public async Task<bool> CheckBatch2(bool NewTran, string[] itemLookupCode = null)
        {
            bool result = true;
            string sCommand = "";
            try
            {


                sCommand = "SELECT * FROM MELDADEX_ICW_Item ";
                if (!NewTran)
                    sCommand = sCommand +
                               "WHERE ID <= " + ToSpParm(AutoItemID, COL_TYPE.COL_DOUBLE);
                IEnumerable<ItemCreationWizardModel> lstICWItemsModel = await _ICWQueries.GetItemCreationWizard_CustomizeAsync(sCommand);
                DataTable reqtbl = new DataTable();
                // With a code list, matching rows are copied into a clone of the loaded table. A
                // code listed twice imports the same row twice, and a listed code with no row adds
                // nothing.
                if (itemLookupCode!= null)
                {
                    DataTable dt = lstICWItemsModel.ToDataSet().Tables[0].Clone();
                    foreach (DataRow dr in lstICWItemsModel.ToDataSet().Tables[0].Rows)
                    {
                        foreach (string luc in itemLookupCode)
                        {
                            if(Convert.ToString(dr["ItemLookupCode"])==luc)
                            {
                                dt.ImportRow(dr);
                            }
                        }
                    }
                    reqtbl = dt;
                }
                else
                {
                     reqtbl = lstICWItemsModel.ToDataSet().Tables[0];
                }
                // Setdgv swaps in the loaded table, so the rows walked below are exactly those
                // queried and not the empty schema crItemBatch built.
                vc.Setdgv(reqtbl);
                if (vc.dgv != null)
                {
                    foreach (DataRow dr in vc.dgv.Rows)
                    {
                        // Fills the shared model from the row; ID 0 means a row without an ID
                        // column is given ID -1.
                        _oItem = vc.UpdateGridToObj(dr, 0);

                        if (ICW_Config.ItemLookupCodeLength != 0)
                        {
                            // The comparison depends on the configured value: 1 rejects codes
                            // shorter than it, 2 rejects codes longer than it, and any other
                            // nonzero value rejects codes of a different length.
                            switch (ICW_Config.ItemLookupCodeLength)
                            {
                                case 1:
                                    if (_oItem.ItemLookupCode.Length < ICW_Config.ItemLookupCodeLength)
                                    {
                                        MessageBox.Show("The Item Lookup Code can't be less than 2 digits long.",
                                            _oItem.ItemLookupCode);
                                        result = false;
                                    }

                                    break;
                                case 2:
                                    if (_oItem.ItemLookupCode.Length > ICW_Config.ItemLookupCodeLength)
                                    {
                                        MessageBox.Show("The Item Lookup Code can't be more than 2 digits long.",
                                            _oItem.ItemLookupCode);
                                        result = false;
                                    }

                                    break;
                                default:
                                    if (_oItem.ItemLookupCode.Length != ICW_Config.ItemLookupCodeLength)
                                    {
                                        MessageBox.Show("The Item Lookup Code should be 2 digits long.",
                                            _oItem.ItemLookupCode);
                                        result = false;
                                    }

                                    break;
                            }
                        }

                        // Existence is checked against the live tables only; any match marks the
                        // row as failed but checking continues for this row.
                        if (await CheckItemLookupCode_DB(_oItem.ItemLookupCode, false, false, false) != 0)
                        {
                            MessageBox.Show("The Item Lookup Code " + _oItem.ItemLookupCode + " already exists.");
                            result = false;
                        }

                        if (HQClient)
                        {
                            if (await CheckItemLookupCode_DB(_oItem.ItemLookupCode, false, true, false) != 0)
                            {
                                MessageBox.Show("The Item Lookup Code " + _oItem.ItemLookupCode +
                                                " already exists.");
                                result = false;
                            }
                        }

                        // Stops at the first failing row, so later rows are neither checked nor
                        // reported.
                        if (!result)
                            break;
                    }
                }

                return result;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Commits the wizard tables in three passes whose order matters. Pass 0 inserts each class
        /// and repoints wizard items from the wizard class ID to the new live class ID. Pass 1
        /// inserts items with ParentItem 0 and repoints their children to each new live item ID.
        /// Pass 2 inserts those children. Each committed item's wizard row is then deleted. sRetVar
        /// collects "M&lt;classID&gt;" and "I&lt;itemID&gt;" tokens joined by ":", e.g.
        /// "M12:I40:I41", but the method always returns "".
        /// </summary>
        public async Task<string> CommitBatch2(bool NewTran, int Action, string[] ItemLookupCode = null)
        {
            string sRetVar = "";
            string sCommand = "";
            // Titles of the last class read in pass 0 stay here and drive the dimension lookups
            // for every item in passes 1 and 2.
            string[] sTitle = new string[3];
            int oClassID = 0;
            var oRecdgvVars = new DataTable();
            for (int i = 0; i <= 2; i++)
            {
                switch (i)
                {
                    case 0: // Class
                        oRecdgvVars.Clear();
                        oClass = new crItemClass();
                        sCommand = "SELECT * FROM MELDADEX_ICW_ItemClass ";
                        // With NewTran false only the class whose ID is AutoClassID is taken; rows
                        // are read newest ID first.
                        if (!NewTran)
                            sCommand = sCommand +
                                       "WHERE ID = " + ToSpParm(AutoClassID, COL_TYPE.COL_DOUBLE) + " ";
                        sCommand = sCommand +
                                   "ORDER BY ID DESC";



                        IEnumerable<ICW_ItemClassModel> lstICWitemClassModel = await _ICWQueries.GetItemClass_CustomizeAsync(sCommand);

                        oRecdgvVars = lstICWitemClassModel.ToDataSet().Tables[0];
                        if (oRecdgvVars != null)
                        {

                            foreach (DataRow dr in oRecdgvVars.Rows) 
                            {

                                oClass = new crItemClass();
                                // RsToObj must run before RsToObj2, because the latter clamps
                                // AttribDim against the Dimensions value set by the former;
                                // AttribID is then reset to 0.
                                oClass.RsToObj(dr, false);
                                oClass.RsToObj2(dr);
                                oClass.AttribID = 0;
                                sTitle[0] = Convert.ToString(dr["Title1"]);
                                sTitle[1] = Convert.ToString(dr["Title2"]);
                                sTitle[2] = Convert.ToString(dr["Title3"]);
                                // Returns the new live class ID, or 0 when the code already
                                // exists; that 0 is still recorded and used in the repointing
                                // update below.
                                oClassID = await ManageItemClass(oClass, false, false);
                                if (sRetVar != "")
                                    sRetVar = sRetVar + ":M" + Convert.ToString(oClassID);
                                else
                                    sRetVar = "M" + Convert.ToString(oClassID);
                                // An attribute token is added only when an attribute dimension is
                                // set and an attribute lookup code is present.
                                if (oClass.AttribDim != 0) // if attributes used
                                    if (oClass.AttribLookupCode != "")
                                        if (sRetVar != "")
                                            sRetVar = sRetVar + ":M" + Convert.ToString(oClass.AttribID);
                                        else
                                            sRetVar = "M" + Convert.ToString(oClass.AttribID);

                                // Wizard items still carrying this row's wizard class ID are
                                // pointed at the new live class ID and the class's AttribID, so
                                // passes 1 and 2 insert them with the live class. Each class's
                                // update commits in its own transaction.
                                sCommand = "UPDATE MELDADEX_ICW_Item SET ItemClassID = " +
                                           ToSpParm(oClassID, COL_TYPE.COL_DOUBLE) +
                                           ", AttributeID = " + ToSpParm(oClass.AttribID, COL_TYPE.COL_DOUBLE) +
                                           " WHERE (ItemClassID = " + ToSpParm((dr["ID"]), COL_TYPE.COL_DOUBLE) +
                                           ")";
                                using (var context = await _data.StartTransactionContextAsync())
                                {
                                    await _itemCommands.UpdateICWItemAsync_Custamize(context, _oItem, sCommand);
                                    await context.EndTransactionAsync();
                                }
                            }
                        }

                        break;
                    case 1: // First Item
                    case 2: // 2nd Item
                        // i == 1 selects parent items (ParentItem = 0) and i == 2 their children;
                        // children must come second so their ParentItem already holds the live
                        // parent ID.
                        sCommand = "SELECT * FROM MELDADEX_ICW_Item WHERE ParentItem " +
                                   (i == 1 ? "= 0 " : "<> 0 ");
                        if (!NewTran)
                            sCommand = sCommand +
                                       "AND ID <= " + ToSpParm(AutoItemID, COL_TYPE.COL_DOUBLE) + " ";
                        sCommand = sCommand +
                                   "ORDER BY ID DESC";


                        IEnumerable<ItemCreationWizardModel> lstICWItemsModel = await _ICWQueries.GetItemCreationWizard_CustomizeAsync(sCommand);
                        oRecdgvVars = lstICWItemsModel.ToDataSet().Tables[0];
                        vc.Setdgv(oRecdgvVars);
                        if (vc.dgv != null)
                        {
                            foreach (DataRow dr in vc.dgv.Rows)
                            {
                                // With a code list, rows whose code is not listed are skipped and
                                // their wizard rows stay.
                                if (ItemLookupCode != null && !ItemLookupCode.Contains(Convert.ToString(dr["ItemLookupCode"])))
                                    continue;
                                IsNeedtoDelete = true;
                                _oItem = vc.UpdateGridToObj(dr);
                                // Loads this item's store list into storeCount; every model
                                // created below gets getStoresAsync as its Stores, so all of them
                                // use this item's stores.
                                await GetStore(_oItem.SyncGuid);
                                // 0 means the code already existed and nothing was inserted. The
                                // row is skipped, and because ManageItem cleared IsNeedtoDelete
                                // its wizard row stays.
                                int iID = await ManageItem(_oItem, false, false);
                                if (iID == 0)
                                    continue;
                                if (sRetVar != "")
                                    sRetVar = sRetVar + ":I" + Convert.ToString(_oItem.ID);
                                else
                                    sRetVar = "I" + Convert.ToString(_oItem.ID);

                                // A supplier link is written only for a nonzero supplier, through
                                // an insert-or-update keyed on ItemID and SupplierID.
                                if (_oItem.SupplierID != 0)
                                {
                                    SupplierItemModel oSupp = new SupplierItemModel();

                                    oSupp.ItemId = iID;
                                    oSupp.SupplierId = _oItem.SupplierID;
                                    oSupp.Cost = _oItem.SupplierCost;
                                    oSupp.TaxRate = Convert.ToDouble(_oItem.TaxRate);

                                    oSupp.ReorderNumber = _oItem.ReorderNumber;
                                    oSupp.MasterPackQuantity = _oItem.MasterPackQuantity;
                                    oSupp.SyncGuid = _syncGuidGenerator.GenerateSyncGuid();
                                    oSupp.Stores = getStoresAsync;
                                    await ManageSupplierItem(oSupp);
                                }

                                // A class member gets one component row with quantity 1 and its
                                // three detail values, stamped with the current time and a new
                                // SyncGuid.
                                if (_oItem.ItemClassID != 0)
                                {
                                    ItemClassComponentModel oICC = new ItemClassComponentModel();
                                    oICC.Detail1 = _oItem.ItemClassDetail1;
                                    oICC.Detail2 = _oItem.ItemClassDetail2;
                                    oICC.Detail3 = _oItem.ItemClassDetail3;
                                    oICC.Quantity = 1;
                                    oICC.ItemClassID = _oItem.ItemClassID;
                                    oICC.ItemID = iID;
                                    oICC.LastUpdated = DateTime.Now;
                                    oICC.SyncGuid = _syncGuidGenerator.GenerateSyncGuid();
                                    oICC.Stores = getStoresAsync;
                                    await ManageItemClassComponent(oICC);
                                }

                                if (_oItem.ItemClassID != 0)
                                {
                                    MatrixAttributeDisplayOrderModel oMADO;
                                    ICW_DimDetailModel oDD = new ICW_DimDetailModel();
                                    string sDetail = "";
                                    // For each dimension the title is resolved to a dimension ID
                                    // and the detail to its display data. The loop stops at the
                                    // first dimension whose title or detail is empty, so an empty
                                    // detail at dimension 2 leaves dimension 3 unprocessed.
                                    for (int iDim = 0; iDim < sTitle.Length; iDim++)
                                    {
                                        if (iDim == 0)
                                            sDetail = _oItem.ItemClassDetail1;
                                        else if (iDim == 1)
                                            sDetail = _oItem.ItemClassDetail2;
                                        else if (iDim == 2)
                                            sDetail = _oItem.ItemClassDetail3;

                                        if ((sTitle[iDim] != "") && (sDetail != ""))
                                        {
                                            int iSelect = 0;
                                            iSelect = await _ICWQueries.GetDimensionByIdAsync(sTitle[iDim]);
                                            oDD = await _ICWQueries.GetDetailDimensionByIdandDetailAsync(iSelect, sDetail);

                                            // A detail not found in the dimension tables adds no
                                            // display-order row, but the loop goes on to the next
                                            // dimension.
                                            if (oDD != null)
                                            {
                                                {
                                                    oMADO = new MatrixAttributeDisplayOrderModel();
                                                    // Codes are cut to 5 characters, e.g. "LARGE1" is
                                                    // stored as "LARGE"; Dimension is stored 1-based.
                                                    oMADO.Code = oDD.Code.Length > 5 ? oDD.Code.Substring(0, 5) : oDD.Code;
                                                    oMADO.Attribute = oDD.Detail;
                                                    oMADO.DisplayOrder = oDD.Sequence;
                                                    oMADO.ItemClassID = _oItem.ItemClassID;
                                                    oMADO.Dimension = iDim + 1;
                                                    oMADO.Inactive = false;
                                                    oMADO.SyncGuid = _syncGuidGenerator.GenerateSyncGuid();
                                                    oMADO.Stores = getStoresAsync;
                                                    await ManageItemClassDimOrder(oMADO);
                                                }
                                            }
                                        }
                                        else
                                            break;
                                    }
                                }

                                // Only after a parent insert: wizard rows whose ParentItem holds
                                // this row's wizard ID are set to the new live ID, so pass 2 links
                                // the children to the live parent.
                                if (i == 1)
                                {
                                    using (var context = await _data.StartTransactionContextAsync())
                                    {
                                        try
                                        {
                                            sCommand = "UPDATE MELDADEX_ICW_Item SET ParentItem = " +
                                                       ToSpParm(iID, COL_TYPE.COL_DOUBLE) +
                                                       " WHERE (ParentItem = " +
                                                       ToSpParm(_oItem.ID, COL_TYPE.COL_DOUBLE) + ")";
                                            await _itemCommands.UpdateICWItemAsync_Custamize(context, _oItem, sCommand);
                                            await context.EndTransactionAsync();
                                        }
                                        catch (Exception e)
                                        {
                                            // The transaction is ended and the error recorded on
                                            // the context before rethrowing, so one failed update
                                            // aborts the whole commit.
                                            await context.EndTransactionAsync();
                                            context.Error = e;
                                            throw;
                                        }
                                    }
                                }

                                // Deletes this item's wizard row and the wizard class row whose ID
                                // equals the item's ItemClassID, then resets the flag for the next
                                // row.
                                if (IsNeedtoDelete)
                                {

                                    await ClearBatchAuto(_oItem.ItemClassID, _oItem.ID);
                                    IsNeedtoDelete = false;

                                }
                            }
                        }

                        break;
                }
            }

            return "";
        }

        /// <summary>
        /// Inserts one wizard item into the live Item table and returns its new ID, or 0 after a
        /// message box when the code already exists in Item, ItemClass or Alias. The parameter
        /// shadows the _oItem field. Creation, update and receipt times are all set to now, several
        /// text fields are forced to "", and the wizard row's SyncGuid is kept so the live item
        /// carries the same one.
        /// </summary>
        public async Task<int> ManageItem(ItemCreationWizardModel _oItem, bool HQ, bool DP)
        {
            int iID = 0;
            if (await CheckItemLookupCode_DB(_oItem.ItemLookupCode, false, HQ, DP) != 0)
            {
                MessageBox.Show("The Item Lookup Code " + _oItem.ItemLookupCode + " already exists.");
                IsNeedtoDelete = false;
                return 0;
            }

            ItemModel _Item = ConvertICW_Item(_oItem);

            _Item.LastReceived = DateTime.Now;
            _Item.LastUpdated = DateTime.Now;
            _Item.DateCreated = DateTime.Now;
            _Item.UnitOfMeasure = "";
            _Item.BlockSalesReason = "";
            _Item.Content = "";
            _Item.UsuallyShip = "";
            _Item.SyncGuid = _oItem.SyncGuid;
            // Stores is a delegate that reads storeCount when invoked, so GetStore must have run
            // for this item first.
            _Item.Stores = getStoresAsync;

            // Check first if there's DynamicModel with different store group as the item
            SupplierListViewModel supplierListStoreModel = new SupplierListViewModel()
            {
                SupplierId = _Item.SupplierID,
                SyncGuid = _syncGuidGenerator.GenerateSyncGuid(),
                Stores = getStoresAsync
            };
            // Probe models for SupplierList and ItemDynamic let the helper compare the item's
            // store group with those linked through its supplier and tax ID.
            List<Tuple<string, SynchronizableModel>> storeChecks = new List<Tuple<string, SynchronizableModel>>();
            storeChecks.Add(new Tuple<string, SynchronizableModel>("SupplierList", supplierListStoreModel));
            ItemDynamicModel itemDynamicStoreModel = new ItemDynamicModel()
            {
                TaxID = _Item.TaxID,
            };
            storeChecks.Add(new Tuple<string, SynchronizableModel>("ItemDynamic", itemDynamicStoreModel));

            // get the difference
            var storeDifferences =
                (await StoreGroupReferenceHelper.Instance.GetInconsistencyEntities(_Item, null, storeChecks));
            // Any differences found are cached under the item's SyncGuid, overwriting an earlier
            // entry for the same key.
            if (storeDifferences.Any() && _Item != null)
            {
                // Cache storeDifferences to catch to use later on from the App.
                StoreGroupReferenceHelper.Instance.cached[_Item.SyncGuid] = storeDifferences.ToList();
            }
            // The item insert commits before the alias is added; the alias gets the new ID and the
            // item's stores and is written through the items manager.
            using (var context = await _data.StartTransactionContextAsync())
            {
                try
                {
                    iID = await _itemCommands.InsertItemAsync(context, _Item);
                    await context.EndTransactionAsync();

                    if (!string.IsNullOrEmpty(_oItem.Alias))
                    {
                        var alias = new AliasModel() { Alias = _oItem.Alias, ItemID = iID };
                        alias.Stores = _Item.Stores;
                        await _itemsManager.InsertAliasAsync(alias, true);
                    }
                }
                catch (Exception e)
                {
                    // Clearing the flag keeps the wizard row when the insert fails; the
                    // transaction is ended, the error recorded on the context and the exception
                    // rethrown.
                    IsNeedtoDelete = false;
                    await context.EndTransactionAsync();
                    context.Error = e;
                    throw;
                }
            }
            return iID;
        }
        /// <summary>
        /// Returns whatever storeCount holds at the moment of the call, synchronously; models hold
        /// this method as their Stores delegate.
        /// </summary>
        public IEnumerable<int> getStoresAsync()
        {
            return storeCount;
        }
        /// <summary>
        /// Set by GetStore; null until its first call.
        /// </summary>
        public IEnumerable<int> storeCount;
        /// <summary>
        /// Fetches the store IDs linked to SyncGuid into storeCount; exceptions propagate
        /// unchanged.
        /// </summary>
        private async Task GetStore(Guid SyncGuid)
        {
            try
            {
                storeCount = await _ICWQueries.GetStoreCount(SyncGuid);

            }
            catch (Exception)
            {

                throw;
            }
        }

        /// <summary>
        /// Inserts a live ItemClass from a class read in pass 0 and returns its new ID, or 0 after
        /// a message box when the code already exists. It starts from the row with ID 0 if the
        /// query returns one, else a fresh model, then copies code, dimensions, description, type,
        /// price flag and titles from the class.
        /// </summary>
        public async Task<int> ManageItemClass(crItemClass _oItemClass, bool HQ, bool DP)
        {
            int iID = 0;
            if (await CheckItemLookupCode_DB(_oItemClass.ItemLookupCode, false, HQ, DP) != 0)
            {
                MessageBox.Show("The Item Lookup Code " + _oItemClass.ItemLookupCode + " already exists.");
                return 0;
            }

            string sCommand = "SELECT * From ItemClass WHERE (ID = 0)";
            ItemClassModel _Itemclass = await _ICWQueries.GetItemsClass_CustomizeAsync(sCommand);
            if (_Itemclass == null)
            {
                _Itemclass = new ItemClassModel();
            }

            _Itemclass.ItemLookupCode = _oItemClass.ItemLookupCode;
            _Itemclass.Dimensions = _oItemClass.Dimensions;
            _Itemclass.Description = _oItemClass.Description;
            _Itemclass.UseComponentPrice = _oItemClass.UseComponentPrice;
            _Itemclass.ClassType = _oItemClass.ClassType;
            _Itemclass.Title1 = _oItemClass.Get_Title(0);
            _Itemclass.Title2 = _oItemClass.Get_Title(1);
            _Itemclass.Title3 = _oItemClass.Get_Title(2);

            // Sub-descriptions, price, cost and barcode format come from the first model the query
            // maps out of MELDADEX_ICW_Item, not from the class itself.
            sCommand = "SELECT * From MELDADEX_ICW_Item";
            ItemCreationWizardModel temModel = await _ICWQueries.GetLastLookupCodeNo(sCommand);
            _Itemclass.SubDescription1 = temModel.SubDescription1;
            _Itemclass.SubDescription2 = temModel.SubDescription2;
            _Itemclass.SubDescription3 = temModel.SubDescription3;
            _Itemclass.Price = Convert.ToDouble(temModel.Price);
            _Itemclass.Cost = Convert.ToDouble(temModel.Cost);
            _Itemclass.BarcodeFormat = (BarcodeFormat)temModel.BarcodeFormat;
            // Department, category and supplier IDs are held as double on the class and converted
            // to int here.
            _Itemclass.DepartmentID = Convert.ToInt32(_oItemClass.DepartmentID);
            _Itemclass.CategoryID = Convert.ToInt32(_oItemClass.CategoryID);
            _Itemclass.SupplierID = Convert.ToInt32(_oItemClass.SupplierID);
            // The class gets a fresh SyncGuid, and its stores come from storeCount as GetStore
            // last set it.
            _Itemclass.SyncGuid = _syncGuidGenerator.GenerateSyncGuid();
            _Itemclass.Stores = getStoresAsync;
            using (var context = await _data.StartTransactionContextAsync())
            {
                try
                {
                    iID = await _itemCommands.InsertItemClassAsync(context, _Itemclass);
                    await context.EndTransactionAsync();
                }
                catch (Exception e)
                {
                    await context.EndTransactionAsync();
                    context.Error = e;
                    throw;
                }
            }
            return iID;
        }
        /// <summary>
        /// Inserts the supplier link when no SupplierList row exists for this item and supplier,
        /// otherwise updates it; the lookup happens before the transaction opens, and either write
        /// commits in one transaction.
        /// </summary>
        public async Task ManageSupplierItem(SupplierItemModel oItem)
        {
            string sCommand = "SELECT * From SupplierList WHERE (ItemID = "
                              + ToSpParm(oItem.ItemId, COL_TYPE.COL_DOUBLE) + ") And (SupplierID = " +
                              ToSpParm(oItem.SupplierId, COL_TYPE.COL_DOUBLE) + ")";

            SupplierItemModel _Supp = await _ICWQueries.GetSupplierItem_CustomizeAsync(sCommand);
            using (var context = await _data.StartTransactionContextAsync())
            {
                try
                {
                    if (_Supp == null)
                    {
                        await _itemCommands.InsertSupplierItemAsync(context, oItem);
                    }
                    else
                    {
                        await _itemCommands.UpdateSupplierItemAsync(context, oItem);
                    }
                    await context.EndTransactionAsync();
                }
                catch (Exception e)
                {
                    await context.EndTransactionAsync();
                    context.Error = e;
                    throw;
                }
            }
        }

        /// <summary>
        /// Always inserts; no duplicate check is made, so each call adds a component row.
        /// </summary>
        public async Task ManageItemClassComponent(ItemClassComponentModel oICCModel)
        {

            using (var context = await _data.StartTransactionContextAsync())
            {
                try
                {
                    await _itemCommands.InsertItemClassComponentAsync(context, oICCModel);
                    await context.EndTransactionAsync();
                }
                catch (Exception e)
                {
                    await context.EndTransactionAsync();
                    context.Error = e;
                    throw;
                }
            }
        }

        /// <summary>
        /// Inserts the display-order row only when none matches its attribute, code, dimension and
        /// class, so a detail repeated across items adds one row; an existing row is left
        /// unchanged.
        /// </summary>
        public async Task ManageItemClassDimOrder(MatrixAttributeDisplayOrderModel _MADOModel)
        {

            MatrixAttributeDisplayOrderModel MADOModel = await _ICWQueries.GetMatrixAttributeDispOrderAsync(_MADOModel.Attribute,_MADOModel.Code,_MADOModel.Dimension, _MADOModel.ItemClassID);
            using (var context = await _data.StartTransactionContextAsync())
            {
                try
                {
                    if (MADOModel == null)
                    {
                        await _itemCommands.InsertMatrixAttributeDisplayOrderAsync(context, _MADOModel);
                    }
                    await context.EndTransactionAsync();
                }
                catch (Exception e)
                {
                    await context.EndTransactionAsync();
                    context.Error = e;
                    throw;
                }
            }
        }

        /// <summary>
        /// Empties both wizard tables in one transaction, items first; with IsDeleteGC it also
        /// removes GlobalCatalog rows for the wizard item table.
        /// </summary>
        public async Task ClearBatch(bool IsDeleteGC = false)
        {
            using (var context = await _data.StartTransactionContextAsync())
            {

                try
                {
                    string sCommand = "DELETE FROM MELDADEX_ICW_Item ";
                    await _itemCommands.DeleteICWItemAsync(context, sCommand);
                    sCommand = "DELETE FROM MELDADEX_ICW_ItemClass ";
                    await _itemCommands.DeleteICWItemAsync(context, sCommand);
                    if (IsDeleteGC)
                    {
                        sCommand = "DELETE FROM GlobalCatalog where TableName = 'MELDADEX_ICW_Item'";
                        await _itemCommands.DeleteICWItemAsync(context, sCommand);

                    }
                    await context.EndTransactionAsync();
                }
                catch (Exception e)
                {
                    await context.EndTransactionAsync();
                    context.Error = e;
                    throw;
                }
            }
        }

        /// <summary>
        /// Deletes one wizard item and one wizard class by ID in a single transaction; the
        /// parameters shadow the AutoClassID and AutoItemID fields.
        /// </summary>
        public async Task ClearBatchAuto(double AutoClassID, double AutoItemID)
        {
            using (var context = await _data.StartTransactionContextAsync())
            {
                try
                {
                    string sCommand = "DELETE FROM MELDADEX_ICW_Item WHERE ID = " +
                                      ToSpParm(AutoItemID, COL_TYPE.COL_DOUBLE);
                    await _itemCommands.DeleteICWItemAsync(context, sCommand);
                    sCommand = "DELETE FROM MELDADEX_ICW_ItemClass WHERE ID = " +
                               ToSpParm(AutoClassID, COL_TYPE.COL_DOUBLE);
                    await _itemCommands.DeleteICWItemAsync(context, sCommand);
                    await context.EndTransactionAsync();
                }
                catch (Exception e)
                {
                    await context.EndTransactionAsync();
                    context.Error = e;
                    throw;
                }
            }
        }

        /// <summary>
        /// Maps wizard fields one to one onto a new live ItemModel; Taxable is always true and a
        /// null Notes becomes "".
        /// </summary>
        public ItemModel ConvertICW_Item(ItemCreationWizardModel _ICW)
        {
            return new ItemModel()
            {
                ItemType = _ICW.ItemType,
                ItemLookupCode = _ICW.ItemLookupCode,
                Description = _ICW.Description,
                DepartmentID = _ICW.DepartmentID,
                CategoryID = _ICW.CategoryID,
                SubDescription1 = _ICW.SubDescription1,
                SubDescription2 = _ICW.SubDescription2,
                SubDescription3 = _ICW.SubDescription3,
                Weight = _ICW.Weight,
                BinLocation = _ICW.BinLocation,
                BarcodeFormat = (BarcodeFormat)_ICW.BarcodeFormat,
                PictureName = _ICW.PictureName,
                ExtendedDescription = _ICW.ExtendedDescription,
                Notes = _ICW.Notes ?? "",
                ReplacementCost = _ICW.ReplacementCost,
                Cost = _ICW.Cost,
                Price = _ICW.Price,
                PriceA = _ICW.PriceA,
                PriceB = _ICW.PriceB,
                PriceC = _ICW.PriceC,
                SupplierID = _ICW.SupplierID,
                TaxID = _ICW.TaxID,
                Taxable = true,
                TagAlongItem = _ICW.TagAlongItem,
                TagAlongQuantity = _ICW.TagAlongQuantity,
                ParentItem = _ICW.ParentItem,
                ParentQuantity = _ICW.ParentQuantity,
                ReorderPoint = _ICW.ReorderPoint,
                RestockLevel = _ICW.RestockLevel,
                ItemNotDiscountable = _ICW.ItemNotDiscountable,
                Inactive = _ICW.Inactive
            };
        }

        /// <summary>
        /// Wraps the DataTable the check and commit loops walk and maps rows to and from one
        /// ItemCreationWizardModel given at construction; every UpdateGridToObj call overwrites and
        /// returns that same instance.
        /// </summary>
        internal class crItemBatch
        {
            // For easy management and query
            ItemCreationWizardModel _oItem;
            internal DataTable dgv = new DataTable();

            // Construction-----------------------------------------------
            internal crItemBatch(ItemCreationWizardModel oItem)
            {
                _oItem = oItem;
                CreateColumn();
            }

            /// <summary>
            /// Builds the column schema that UpdateObjToGrid fills; Setdgv later replaces the table
            /// with one loaded from the database, along with its columns.
            /// </summary>
            private void CreateColumn()
            {
                dgv.Clear();
                dgv = new DataTable();
                dgv.Columns.Add("Inc", typeof(bool));
                dgv.Columns.Add("ItemLookupCode", typeof(string));
                dgv.Columns.Add("Description", typeof(string));
                dgv.Columns.Add("ExtendedDescription", typeof(string));
                dgv.Columns.Add("BinLocation", typeof(string));
                dgv.Columns.Add("SubDescription1", typeof(string));
                dgv.Columns.Add("SubDescription2", typeof(string));
                dgv.Columns.Add("SubDescription3", typeof(string));
                dgv.Columns.Add("SupplierCost", typeof(decimal));
                dgv.Columns.Add("Cost", typeof(decimal));
                dgv.Columns.Add("Price", typeof(decimal));
                dgv.Columns.Add("PriceA", typeof(decimal));
                dgv.Columns.Add("PriceB", typeof(decimal));
                dgv.Columns.Add("PriceC", typeof(decimal));
                dgv.Columns.Add("ReorderPoint", typeof(decimal));
                dgv.Columns.Add("RestockLevel", typeof(decimal));
                dgv.Columns.Add("Inactive", typeof(bool));
                dgv.Columns.Add("ItemNotDiscountable", typeof(bool));
                dgv.Columns.Add("ItemType", typeof(int));
                dgv.Columns.Add("Alias", typeof(string));
                dgv.Columns.Add("DepartmentID", typeof(int));
                dgv.Columns.Add("CategoryID", typeof(int));
                dgv.Columns.Add("Weight", typeof(double));
                dgv.Columns.Add("BarcodeFormat", typeof(string));
                dgv.Columns.Add("PictureName", typeof(string));
                dgv.Columns.Add("Notes", typeof(string));
                dgv.Columns.Add("ReplacementCost", typeof(decimal));
                dgv.Columns.Add("TaxID", typeof(int));
                dgv.Columns.Add("TagAlongItem", typeof(int));
                dgv.Columns.Add("TagAlongQuantity", typeof(double));
                dgv.Columns.Add("ParentItem", typeof(int));
                dgv.Columns.Add("ParentQuantity", typeof(double));
                dgv.Columns.Add("SupplierID", typeof(int));
                dgv.Columns.Add("TaxRate", typeof(decimal));
                dgv.Columns.Add("ReorderNumber", typeof(string));
                dgv.Columns.Add("MasterPackQuantity", typeof(int));
                dgv.Columns.Add("ItemClassID", typeof(int));
                dgv.Columns.Add("ItemClassDetail1", typeof(string));
                dgv.Columns.Add("ItemClassDetail2", typeof(string));
                dgv.Columns.Add("ItemClassDetail3", typeof(string));
                dgv.Columns.Add("AttributeID", typeof(int));
                dgv.Columns.Add("Attribute0", typeof(string));
                dgv.Columns.Add("Attribute1", typeof(string));
                dgv.Columns.Add("Attribute2", typeof(string));
                dgv.Columns.Add("Attribute3", typeof(string));
                dgv.Columns.Add("UserFieldID", typeof(int));
                dgv.Columns.Add("UserField1", typeof(string));
                dgv.Columns.Add("UserField2", typeof(string));
                dgv.Columns.Add("UserField3", typeof(string));
                dgv.Columns.Add("UserField4", typeof(string));
                dgv.Columns.Add("UserField5", typeof(string));
                dgv.Columns.Add("Existed", typeof(int));
                dgv.Columns.Add("SequenceNo", typeof(int));
                dgv.Columns.Add("Include", typeof(string));
                dgv.Columns.Add("ModifyRow", typeof(string));
            }

            // Retrieve Data from Grid-------------------------------------
            internal ItemCreationWizardModel UpdateGridToObj(DataRow dr, int ID = 0, bool updateSynch = true)
            {
                // A null row returns the model unchanged. When the row has no ID column the
                // indexer throws ArgumentException and ID falls back to -1 for ID 0, else to ID -
                // 1, so ID 5 gives 4.
                if (dr != null)
                {
                    try
                    {
                        if (dr["ID"] != null)
                        {
                            _oItem.ID = Convert.ToInt32(dr["ID"]);
                        }
                        else
                        {
                            if (ID == 0)
                                _oItem.ID = -1;
                            else
                                _oItem.ID = ID - 1;
                        }
                    }
                    catch (ArgumentException)
                    { 
                        if (ID == 0)
                            _oItem.ID = -1;
                        else
                            _oItem.ID = ID - 1;
                    }
                    // Every remaining column is read by name, so a missing column throws, and a
                    // DBNull in a numeric or boolean column makes the conversion throw.
                    _oItem.ItemLookupCode = Convert.ToString(dr["ItemLookupCode"]);
                    _oItem.Description = Convert.ToString(dr["Description"]);
                    _oItem.ExtendedDescription = Convert.ToString(dr["ExtendedDescription"]);
                    _oItem.BinLocation = Convert.ToString(dr["BinLocation"]);
                    _oItem.SubDescription1 = Convert.ToString(dr["SubDescription1"]);
                    _oItem.SubDescription2 = Convert.ToString(dr["SubDescription2"]);
                    _oItem.SubDescription3 = Convert.ToString(dr["SubDescription3"]);
                    _oItem.SupplierCost = Convert.ToDecimal(dr["SupplierCost"]);
                    _oItem.Cost = Convert.ToDecimal(dr["Cost"]);
                    _oItem.Price = Convert.ToDecimal(dr["Price"]);
                    _oItem.PriceA = Convert.ToDecimal(dr["PriceA"]);
                    _oItem.PriceB = Convert.ToDecimal(dr["PriceB"]);
                    _oItem.PriceC = Convert.ToDecimal(dr["PriceC"]);
                    _oItem.ReorderPoint = Convert.ToDouble(dr["ReorderPoint"]);
                    _oItem.RestockLevel = Convert.ToDouble(dr["RestockLevel"]);
                    _oItem.Inactive = Convert.ToBoolean(dr["Inactive"]);
                    _oItem.ItemNotDiscountable = Convert.ToBoolean(dr["ItemNotDiscountable"]);
                    // The direct cast needs the stored value to unbox as ItemType.
                    _oItem.ItemType = (ItemType) dr["ItemType"];
                    _oItem.Alias = Convert.ToString(dr["Alias"]);
                    _oItem.DepartmentID = Convert.ToInt32(dr["DepartmentID"]);
                    _oItem.CategoryID = Convert.ToInt32(dr["CategoryID"]);
                    _oItem.Weight = Convert.ToDouble(dr["Weight"]);
                    _oItem.BarcodeFormat = (int)Convert.ToInt16(dr["BarcodeFormat"]);
                    _oItem.PictureName = Convert.ToString(dr["PictureName"]);
                    _oItem.Notes = Convert.ToString(dr["Notes"]);
                    _oItem.ReplacementCost = Convert.ToDecimal(dr["ReplacementCost"]);
                    _oItem.TaxID = Convert.ToInt32(dr["TaxID"]);
                    _oItem.TagAlongItem = Convert.ToInt32(dr["TagAlongItem"]);
                    _oItem.TagAlongQuantity = Convert.ToDouble(dr["TagAlongQuantity"]);
                    _oItem.ParentItem = Convert.ToInt32(dr["ParentItem"]);
                    _oItem.ParentQuantity = Convert.ToDouble(dr["ParentQuantity"]);
                    _oItem.SupplierID = Convert.ToInt32(dr["SupplierID"]);
                    _oItem.TaxRate = Convert.ToDecimal(dr["TaxRate"]);
                    _oItem.ReorderNumber = Convert.ToString(dr["ReorderNumber"]);
                    _oItem.MasterPackQuantity = Convert.ToInt32(dr["MasterPackQuantity"]);
                    _oItem.ItemClassID = Convert.ToInt32(dr["ItemClassID"]);
                    _oItem.ItemClassDetail1 = Convert.ToString(dr["ItemClassDetail1"]);
                    _oItem.ItemClassDetail2 = Convert.ToString(dr["ItemClassDetail2"]);
                    _oItem.ItemClassDetail3 = Convert.ToString(dr["ItemClassDetail3"]);
                    _oItem.AttributeID = Convert.ToInt32(dr["AttributeID"]);
                    _oItem.Attribute0 = Convert.ToString(dr["Attribute0"]);
                    _oItem.Attribute1 = Convert.ToString(dr["Attribute1"]);
                    _oItem.Attribute2 = Convert.ToString(dr["Attribute2"]);
                    _oItem.Attribute3 = Convert.ToString(dr["Attribute3"]);
                    _oItem.UserFieldID = Convert.ToInt32(dr["UserFieldID"]);
                    _oItem.UserField1 = Convert.ToString(dr["UserField1"]);
                    _oItem.UserField2 = Convert.ToString(dr["UserField2"]);
                    _oItem.UserField3 = Convert.ToString(dr["UserField3"]);
                    _oItem.UserField4 = Convert.ToString(dr["UserField4"]);
                    _oItem.UserField5 = Convert.ToString(dr["UserField5"]);
                    _oItem.Include = Convert.ToBoolean(dr["Include"]);
                    _oItem.Existed = Convert.ToInt32(dr["Existed"]);
                    _oItem.SequenceNo = Convert.ToInt32(dr["SequenceNo"]);
                    // With updateSynch false the model keeps its previous SyncGuid; otherwise the
                    // column must hold a Guid.
                    if (updateSynch)
                    {
                        _oItem.SyncGuid = (Guid)dr["SyncGuid"];
                    }
                }

                return _oItem;
            }

            /// <summary>
            /// With IsNew true, appends a row built from the model with Inc set, and ModifyRow
            /// empty; with IsNew false nothing happens.
            /// </summary>
            internal void UpdateObjToGrid(bool IsNew, ItemCreationWizardModel _oItem)
            {
                if (IsNew)
                {
                    DataRow r = dgv.NewRow();
                    r["Inc"] = true;
                    r["ItemLookupCode"] = _oItem.ItemLookupCode;
                    r["Description"] = _oItem.Description;
                    r["ExtendedDescription"] = _oItem.ExtendedDescription;
                    r["BinLocation"] = _oItem.BinLocation;
                    r["SubDescription1"] = _oItem.SubDescription1;
                    r["SubDescription2"] = _oItem.SubDescription2;
                    r["SubDescription3"] = _oItem.SubDescription3;
                    r["SupplierCost"] = _oItem.SupplierCost;
                    r["Cost"] = _oItem.Cost;
                    r["Price"] = _oItem.Price;
                    r["PriceA"] = _oItem.PriceA;
                    r["PriceB"] = _oItem.PriceB;
                    r["PriceC"] = _oItem.PriceC;
                    r["ReorderPoint"] = _oItem.ReorderPoint;
                    r["RestockLevel"] = _oItem.RestockLevel;
                    r["Inactive"] = _oItem.Inactive;
                    r["ItemNotDiscountable"] = _oItem.ItemNotDiscountable;
                    r["ItemType"] = _oItem.ItemType;
                    r["Alias"] = _oItem.Alias;
                    r["DepartmentID"] = _oItem.DepartmentID;
                    r["CategoryID"] = _oItem.CategoryID;
                    r["Weight"] = _oItem.Weight;
                    r["BarcodeFormat"] = _oItem.BarcodeFormat;
                    r["PictureName"] = _oItem.PictureName;
                    r["Notes"] = _oItem.Notes;
                    r["ReplacementCost"] = _oItem.ReplacementCost;
                    r["TaxID"] = _oItem.TaxID;
                    r["TagAlongItem"] = _oItem.TagAlongItem;
                    r["TagAlongQuantity"] = _oItem.TagAlongQuantity;
                    r["ParentItem"] = _oItem.ParentItem;
                    r["ParentQuantity"] = _oItem.ParentQuantity;
                    r["SupplierID"] = _oItem.SupplierID;
                    r["TaxRate"] = _oItem.TaxRate;
                    r["ReorderNumber"] = _oItem.ReorderNumber;
                    r["MasterPackQuantity"] = _oItem.MasterPackQuantity;
                    r["ItemClassID"] = _oItem.ItemClassID;
                    r["ItemClassDetail1"] = _oItem.ItemClassDetail1;
                    r["ItemClassDetail2"] = _oItem.ItemClassDetail2;
                    r["ItemClassDetail3"] = _oItem.ItemClassDetail3;
                    r["AttributeID"] = _oItem.AttributeID;
                    r["Attribute0"] = _oItem.Attribute0;
                    r["Attribute1"] = _oItem.Attribute1;
                    r["Attribute2"] = _oItem.Attribute2;
                    r["Attribute3"] = _oItem.Attribute3;
                    r["UserFieldID"] = _oItem.UserFieldID;
                    r["UserField1"] = _oItem.UserField1;
                    r["UserField2"] = _oItem.UserField2;
                    r["UserField3"] = _oItem.UserField3;
                    r["UserField4"] = _oItem.UserField4;
                    r["UserField5"] = _oItem.UserField5;
                    r["Include"] = _oItem.Include;
                    r["Existed"] = _oItem.Existed;
                    r["SequenceNo"] = _oItem.SequenceNo;
                    r["ModifyRow"] = ""; // New's are not Modified's
                    dgv.Rows.Add(r);
                }
            }

            // Misc-------------------------------------
            internal void Select_UnSelectAllRows(bool IsChecked)
            {
                // Sets every row's Inc to IsChecked, except rows whose ModifyRow is "Red", which
                // are always unchecked.
                foreach (DataRow dr in dgv.Rows)
                {
                    if (Convert.ToString(dr["ModifyRow"]) == "Red")
                    {
                        dr["Inc"] = false;
                        continue; // Do not process
                    }

                    dr["Inc"] = IsChecked;
                }

                dgv.GetChanges(); //Return only modified rows;								
            }

            /// <summary>
            /// A DataTable can belong to only one DataSet, so a second call for the same dgv makes
            /// Tables.Add throw.
            /// </summary>
            internal DataSet getDataset()
            {
                var myDataSet = new DataSet();
                myDataSet.Clear();
                myDataSet.Tables.Add(dgv);
                return myDataSet;
            }

            /// <summary>
            /// The old table is cleared before being replaced by dt, which brings its own columns.
            /// </summary>
            internal void Setdgv(DataTable dt)
            {
                dgv.Clear();
                dgv = dt;
            }
        }
        /// <summary>
        /// Holds one item class and its optional attribute side: ID, code, dimensions and titles
        /// describe the class, while AttribID, AttribLookupCode, Attributes, AttribDim and sAttrib
        /// describe the attribute class.
        /// </summary>
        public class crItemClass
        {
            internal double ID;
            internal long HQID;
            internal string ItemLookupCode;
            /// <summary>
            /// Dimensions and Attributes start at 1 and are kept in 1..3 by RsToObj and RsToObj2.
            /// </summary>
            internal int Dimensions = 1;
            internal double AttribID;
            internal long AttribHQID;
            internal string AttribLookupCode;
            internal int Attributes = 1;
            internal int AttribDim;
            internal int AttribDDB;
            internal string Description;
            internal bool UseComponentPrice;
            internal ClassType ClassType;
            internal double DepartmentID;
            internal double CategoryID;
            internal double SupplierID;
            internal string SubDescription1;
            internal string SubDescription2;
            internal string SubDescription3;
            /// <summary>
            /// Indexes 0 to 2 map to Title1..Title3 and Attribute1..Attribute3; any other index
            /// throws.
            /// </summary>
            internal string[] sTitle = new string[3];
            internal string[] sAttrib = new string[3];

            // Tools Method------------------------------

            // -------------------------------Titles--------------------------------------
            internal string Get_Title(int Index)
            {
                return sTitle[Index];
            }

            internal void Set_Title(int Index, string vNewValue)
            {
                sTitle[Index] = vNewValue;
            }

            // -------------------------------Attribs--------------------------------------
            internal string Get_sAttrib(int Index)
            {
                return sAttrib[Index];
            }

            internal void Set_sAttrib(int Index, string vNewValue)
            {
                sAttrib[Index] = vNewValue;
            }

            // Main Method------------------------------
            public void Copy(crItemClass oItemClass, int iMode = 0)
            {
                // Mode 0 also copies ID and ItemLookupCode; any other mode copies only
                // description, dimensions, titles, type, price flag and department, category and
                // supplier.
                if (iMode == 0)
                {
                    ID = oItemClass.ID;
                    ItemLookupCode = oItemClass.ItemLookupCode;
                }

                Description = oItemClass.Description;
                Dimensions = oItemClass.Dimensions;
                Set_Title(0, oItemClass.Get_Title(0));
                Set_Title(1, oItemClass.Get_Title(1));
                Set_Title(2, oItemClass.Get_Title(2));
                ClassType = oItemClass.ClassType;
                UseComponentPrice = oItemClass.UseComponentPrice;
                DepartmentID = oItemClass.DepartmentID;
                CategoryID = oItemClass.CategoryID;
                SupplierID = oItemClass.SupplierID;
            }

            /// <summary>
            /// Makes oItemClass the attribute side of this class: its ID and code become AttribID
            /// and AttribLookupCode, its dimension count becomes Attributes, its titles the
            /// attribute names, and AttrDim sets both AttribDim and AttribDDB.
            /// </summary>
            public void Copy1(crItemClass oItemClass, int AttrDim)
            {
                AttribID = oItemClass.ID;
                AttribLookupCode = oItemClass.ItemLookupCode;
                Attributes = oItemClass.Dimensions;
                Set_sAttrib(0, oItemClass.Get_Title(0)); // Pointless but still do it.
                Set_sAttrib(1, oItemClass.Get_Title(1));
                Set_sAttrib(2, oItemClass.Get_Title(2));
                AttribDim = AttrDim;
                AttribDDB = AttrDim;
            }

            /// <summary>
            /// Copies the attribute side from another class; mode 0 also copies its AttribID, code
            /// and AttribDDB, and this class's own ID is never touched.
            /// </summary>
            public void Copy2(crItemClass oItemClass, int iMode = 0)
            {
                // Leave ID
                if (iMode == 0)
                {
                    AttribID = oItemClass.ID;
                    AttribLookupCode = oItemClass.ItemLookupCode;
                    AttribDDB = oItemClass.AttribDDB;
                }

                AttribDim = oItemClass.AttribDim;
                Attributes = oItemClass.Attributes;
                Set_sAttrib(0, oItemClass.Get_sAttrib(0));
                Set_sAttrib(1, oItemClass.Get_sAttrib(1));
                Set_sAttrib(2, oItemClass.Get_sAttrib(2));
            }

            /// <summary>
            /// Fills the class side from a row; with DP, ClassType and UseComponentPrice are not
            /// read and keep their prior values. Dimensions ends clamped to 1..3, so 0 becomes 1
            /// and 5 becomes 3.
            /// </summary>
            internal void RsToObj(DataRow oRs, bool DP)
            {
                ID = Convert.ToDouble(Convert.ToString(oRs["ID"]));
                ItemLookupCode = Convert.ToString(oRs["ItemLookupCode"]);
                Description = Convert.ToString(oRs["Description"]);
                Dimensions = Convert.ToInt32(Convert.ToString(oRs["Dimensions"]));
                Set_Title(0, Convert.ToString(oRs["Title1"]));
                Set_Title(1, Convert.ToString(oRs["Title2"]));
                Set_Title(2, Convert.ToString(oRs["Title3"]));
                if (!DP)
                {
                    ClassType = (ClassType) Convert.ToInt16(oRs["ClassType"]);
                    UseComponentPrice = Convert.ToBoolean(oRs["UseComponentPrice"]);
                }

                DepartmentID = Convert.ToDouble(Convert.ToString(oRs["DepartmentID"]));
                CategoryID = Convert.ToDouble(Convert.ToString(oRs["CategoryID"]));
                SupplierID = Convert.ToDouble(Convert.ToString(oRs["SupplierID"]));
                if (Dimensions < 1)
                    Dimensions = 1;
                if (Dimensions > 3)
                    Dimensions = 3; //Range from 1 to 3
            }

            /// <summary>
            /// Writes the class side back to a row; with DP, type and price flag are not written,
            /// and with IsRms department, category, supplier and HQID are added.
            /// </summary>
            internal void ObjToRs(DataRow oRs, bool IsRms, bool DP)
            {
                oRs["ItemLookupCode"] = ItemLookupCode;
                oRs["Description"] = Description;
                oRs["Dimensions"] = Dimensions;
                oRs["Title1"] = Get_Title(0);
                oRs["Title2"] = Get_Title(1);
                oRs["Title3"] = Get_Title(2);
                if (!DP)
                {
                    oRs["ClassType"] = ClassType;
                    oRs["UseComponentPrice"] = UseComponentPrice;
                }

                //RMS----------------------------------
                if (IsRms)
                {
                    oRs["DepartmentID"] = DepartmentID;
                    oRs["CategoryID"] = CategoryID;
                    oRs["SupplierID"] = SupplierID;
                    oRs["HQID"] = HQID;
                }
            }

            /// <summary>
            /// Writes the attribute side as a class row: AttribLookupCode as the code, Attributes
            /// as the dimension count and the sAttrib names as titles.
            /// </summary>
            internal void ObjToRs1(DataRow oRs, bool IsRms, bool DP)
            {
                oRs["ItemLookupCode"] = AttribLookupCode;
                oRs["Description"] = Description;
                oRs["Dimensions"] = Attributes;
                oRs["Title1"] = Get_sAttrib(0);
                oRs["Title2"] = Get_sAttrib(1);
                oRs["Title3"] = Get_sAttrib(2);
                if (!DP)
                {
                    oRs["ClassType"] = ClassType;
                    oRs["UseComponentPrice"] = UseComponentPrice;
                }

                //RMS----------------------------------
                if (IsRms)
                    oRs["HQID"] = AttribHQID;
            }

            /// <summary>
            /// Reads the attribute side; AttribDim becomes 0 when negative or above Dimensions, so
            /// AttribDim 3 with Dimensions 2 becomes 0. Attributes is clamped to 1..3 and AttribDDB
            /// mirrors the final AttribDim.
            /// </summary>
            internal void RsToObj2(DataRow oRs)
            {
                AttribLookupCode = System.Convert.ToString(oRs["AttribLookupCode"]);
                AttribDim = System.Convert.ToInt32(oRs["AttribDim"]);
                Attributes = System.Convert.ToInt32(oRs["Attributes"]);
                Set_sAttrib(0, System.Convert.ToString(oRs["Attribute1"]));
                Set_sAttrib(1, System.Convert.ToString(oRs["Attribute2"]));
                Set_sAttrib(2, System.Convert.ToString(oRs["Attribute3"]));
                if (AttribDim < 0)
                    AttribDim = 0;
                if (AttribDim > Dimensions)
                    AttribDim = 0;
                if (Attributes < 1)
                    Attributes = 1;
                if (Attributes > 3)
                    Attributes = 3;
                AttribDDB = AttribDim;
            }

            /// <summary>
            /// Writes the attribute fields back as they are, without clamping.
            /// </summary>
            internal void ObjToRs2(DataRow oRs)
            {
                oRs["AttribLookupCode"] = AttribLookupCode;
                oRs["AttribDim"] = AttribDim;
                oRs["Attributes"] = Attributes;
                oRs["Attribute1"] = Get_sAttrib(0);
                oRs["Attribute2"] = Get_sAttrib(1);
                oRs["Attribute3"] = Get_sAttrib(2);
            }
        }

        /// <summary>
        /// Field holder for one supplier link of an item.
        /// </summary>
        internal class crItemSupplier
        {
            internal double ItemID;
            internal double SupplierID;
            internal decimal Cost;
            internal decimal TaxRate;
            internal string ReorderNumber;
            internal double MasterPackQuantity;
        }

        /// <summary>
        /// Item record filled from a data row by MapRsToObj, with quantities kept for the
        /// availability figure.
        /// </summary>
        internal class crItem
        {
            // Item Types
            public enum QSItemTypeEnum
            {
                /// <summary>
                /// Numeric values are set explicitly and are read from the ItemType column by cast
                /// in MapRsToObj.
                /// </summary>
                itemtypeStandard    = 0,
                itemtypeSerialized  = 1,
                itemtypeMatrix      = 2,
                itemtypeKit         = 3,
                itemtypeLotMatrix   = 4,
                itemtypeGasoline    = 5, // other
                itemtypeWeighed     = 6,
                itemtypeNonInventory= 7,
                itemtypeAssembly    = 8,
                itemtypeVoucher     = 9,    // Other
            }

            internal double ID;
            internal long HQID;
            internal QSItemTypeEnum ItemType;
            internal string ItemLookupCode;
            internal string Description;
            internal double DepartmentID;
            internal double CategoryID;
            internal string SubDescription1;
            internal string SubDescription2;
            internal string SubDescription3;
            internal double Weight;
            internal string BinLocation;
            internal int BarcodeFormat;
            internal string ExtendedDescription;
            internal string Notes;
            internal string PictureName;
            internal double Quantity;
            internal double Committed;
            internal double QtyOnOrder;
            internal decimal Price;
            internal decimal PriceA;
            internal decimal PriceB;
            internal decimal PriceC;
            internal decimal Cost;
            internal decimal ReplacementCost;
            internal double TaxID;
            internal double ReorderPoint;
            internal double RestockLevel;
            internal bool Inactive;
            internal bool ItemNotDiscountable;
            internal double SupplierID;
            internal double TagAlongItem;
            internal double TagAlongQuantity;
            internal double ParentItem;
            internal double ParentQuantity;
            internal object LastReceived;
            internal decimal LastCost;

            /// <summary>
            /// Quantity minus committed, e.g. 10 on hand with 3 committed gives 7; the result is
            /// not clamped and can go below zero.
            /// </summary>
            internal double Get_QtyAvailable()
            {
                // This property is ReadOnly.								
                return Quantity - Committed;
            }

            /// <summary>
            /// Every column is read by name, so a missing column throws, as does DBNull in a
            /// numeric or boolean column. With DP, Inactive is stored inverted from the column
            /// value.
            /// </summary>
            public void MapRsToObj(DataRow oRs, bool DP)
            {
                ID = Convert.ToDouble(oRs["ID"]);
                ItemType = (QSItemTypeEnum) Convert.ToInt32(oRs["ItemType"]);
                ItemLookupCode = Convert.ToString(oRs["ItemLookupCode"]) ?? "";
                Description = Convert.ToString(oRs["Description"]) ?? "";
                DepartmentID = Convert.ToDouble(oRs["DepartmentID"]);
                CategoryID = Convert.ToDouble(oRs["CategoryID"]);
                SubDescription1 = Convert.ToString(oRs["SubDescription1"]) ?? "";
                SubDescription2 = Convert.ToString(oRs["SubDescription2"]) ?? "";
                SubDescription3 = Convert.ToString(oRs["SubDescription3"]) ?? "";
                Weight = Convert.ToDouble(oRs["Weight"]);
                BinLocation = Convert.ToString(oRs["BinLocation"]) ?? "";
                BarcodeFormat = Convert.ToInt16(oRs["BarcodeFormat"]);
                ExtendedDescription = Convert.ToString(oRs["ExtendedDescription"]) ?? "";
                Notes = Convert.ToString(oRs["Notes"]) ?? "";
                PictureName = Convert.ToString(oRs["PictureName"]) ?? "";
                Quantity = Convert.ToDouble(oRs["Quantity"]);
                Committed = Convert.ToDouble(oRs["QuantityCommitted"]);
                Price = Convert.ToDecimal(oRs["Price"]);
                PriceA = Convert.ToDecimal(oRs["PriceA"]);
                PriceB = Convert.ToDecimal(oRs["PriceB"]);
                PriceC = Convert.ToDecimal(oRs["PriceC"]);
                Cost = Convert.ToDecimal(oRs["Cost"]);
                ReplacementCost = Convert.ToDecimal(oRs["ReplacementCost"]);
                TaxID = Convert.ToDouble(oRs["TaxID"]);
                ReorderPoint = Convert.ToDouble(oRs["ReorderPoint"]);
                RestockLevel = Convert.ToDouble(oRs["RestockLevel"]);
                ItemNotDiscountable = Convert.ToBoolean(oRs["ItemNotDiscountable"]);
                SupplierID = Convert.ToDouble(oRs["SupplierID"]);
                TagAlongItem = Convert.ToDouble(oRs["TagAlongItem"]);
                TagAlongQuantity = Convert.ToDouble(oRs["TagAlongQuantity"]);
                ParentItem = Convert.ToDouble(oRs["ParentItem"]);
                ParentQuantity = Convert.ToDouble(oRs["ParentQuantity"]);
                // LastReceived keeps the raw column value, which may be DBNull.
                LastReceived = oRs["LastReceived"];
                LastCost = Convert.ToDecimal(oRs["LastCost"]);
                if (DP)
                    Inactive = !Convert.ToBoolean(oRs["Inactive"]);
                else
                    Inactive = Convert.ToBoolean(oRs["Inactive"]);
            }
        }
        public class crItemMatrix
        {
        }
    }
}
