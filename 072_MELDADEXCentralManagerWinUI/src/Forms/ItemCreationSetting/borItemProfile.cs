/*
 * Holds one item-creation profile's settings and loads profiles, tax rows and title rows from the
 * database through ItemProfileFactory. One instance acts as a loader. Load opens a connection and
 * fetches one profile or all of them. It then turns each row into a fresh borItemProfile, which
 * AssignItemProfile appends to ItemProfiles and leaves in _Current. The profile fields are plain
 * get/set properties with no checks, and Validate's rule covers only Code. Load and LoadItemTax
 * report failures through Dialog.HandleError and return normally, while Title lets exceptions
 * reach its caller.
 */
#region using directives

using MELDADEX.APP.Resources;
using MELDADEX.RMSPOP.Forms.CommonEvents;
using MELDADEX.Central.Manager.WinUI.Helper;
using MELDADEX.Central.Manager.WinUI.ViewManagers;
using Dialog = MELDADEX.Central.Manager.WinUI.ViewManagers.Dialog;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

#endregion using directives

namespace MELDADEX.Central.Manager.WinUI.Forms.ItemCreationSetting
{
    /// <summary>
    /// Serves both as a single profile record and, in the instance that calls Load, as the holder
    /// of every profile read; each child built per row gets its own empty list from the
    /// constructor.
    /// </summary>
    public class borItemProfile
    {
        /// <summary>
        /// AssignItemProfile sets this to the profile built from the latest row, so after Load it
        /// holds the last row's profile; it keeps its earlier value when Load reads no rows or
        /// fails before the first row.
        /// </summary>
        public borItemProfile _Current;
        /// <summary>
        /// Load replaces this with a new list each time, so a list obtained earlier through
        /// ItemProfiles is not cleared but stops receiving rows.
        /// </summary>
        private List<borItemProfile> _itemProfiles;
        public borItemProfile()
        {
            // Starting with an empty list means ItemProfiles returns an empty list, not null,
            // before the first Load.
            _itemProfiles = new List<borItemProfile>();
        }

        public List<borItemProfile> ItemProfiles
        {
            get { return _itemProfiles; }
            set
            {
                // The next Load replaces whatever list is set here with a new one.
                _itemProfiles = value;
            }
        }

        public ValidatonResultHandler ValidationResult;

        /// <summary>
        /// AssignItemProfile does not fill this, so it stays null on loaded profiles unless a
        /// caller sets it.
        /// </summary>
        private string _Key;
        public String Key
        {
            get
            {
                return _Key;
            }
            set
            {
                _Key = value;
            }
        }

        private int _ID;
        public int ID
        {
            get { return _ID; }
            set
            {
                _ID = value;
            }
        }

        private string _Code;
        public string Code
        {
            get { return _Code; }
            set {  _Code = value;
            }
        }

        private string _Description;
        public string Description
        {
            get { return _Description; }
            set {  _Description = value;
            }
        }

        private bool _UserFields;
        public bool UserFields
        {
            get { return _UserFields; }
            set {  _UserFields = value;
            }
        }

        private bool _UseAttributes;
        
        public bool UseAttributes
        {
            get { return _UseAttributes; }
            set {  _UseAttributes = value;
            }
        }

        /// <summary>
        /// Read with Convert.ToInt16, so the column value must lie in -32768..32767 or the
        /// conversion throws and the row fails to load.
        /// </summary>
        private short _CreateMode;
        public short CreateMode
        {
            get { return _CreateMode; }
            set {  _CreateMode = value;
            }
        }
        
        private bool _SeqNoInMatrix;
        public bool SeqNoInMatrix
        {
            get { return _SeqNoInMatrix; }
            set {  _SeqNoInMatrix = value;
            }
        }

        private int _CreateQty;
        public int CreateQty
        {
            get { return _CreateQty; }
            set {  _CreateQty = value;
            }
        }
        
        
        /// <summary>
        /// Each of the three matrix title IDs goes through Convert.ToInt32, so a database null in
        /// any of them throws and stops the load at that row.
        /// </summary>
        private int _MatrixTitleID1;
        public int MatrixTitleID1
        {
            get { return _MatrixTitleID1; }
            set {  _MatrixTitleID1 = value;
            }
        }

        private int _MatrixTitleID2;
        public int MatrixTitleID2
        {
            get { return _MatrixTitleID2; }
            set {  _MatrixTitleID2 = value;
            }
        }
        
        private int _MatrixTitleID3;
        public int MatrixTitleID3
        {
            get { return _MatrixTitleID3; }
            set {  _MatrixTitleID3 = value;
            }
        }

        /// <summary>
        /// This and the other mask and formula strings are read with Convert.ToString, which turns
        /// a database null into an empty string, so on loaded profiles they are never null.
        /// </summary>
        private string _ItemLookupCodeMask;
        public string ItemLookupCodeMask
        {
            get { return _ItemLookupCodeMask; }
            set {  _ItemLookupCodeMask = value;
            }
        }

        private string _DescriptionMask;
        public string DescriptionMask
        {
            get { return _DescriptionMask; }
            set {  _DescriptionMask = value;
            }
        }

        private string _ExtendedDescriptionMask;
        public string ExtendedDescriptionMask
        {
            get { return _ExtendedDescriptionMask; }
            set {  _ExtendedDescriptionMask = value;
            }
        }
        
        private string _BinLocationMask;
        public string BinLocationMask
        {
            get { return _BinLocationMask; }
            set {  _BinLocationMask = value;
            }
        }

        private string _SubDescription1Mask;
        public string SubDescription1Mask
        {
            get { return _SubDescription1Mask; }
            set {  _SubDescription1Mask = value;
            }
        }

        private string _SubDescription2Mask;
        public string SubDescription2Mask
        {
            get { return _SubDescription2Mask; }
            set {  _SubDescription2Mask = value;
            }
        }
        
        private string _SubDescription3Mask;
        public string SubDescription3Mask
        {
            get { return _SubDescription3Mask; }
            set {  _SubDescription3Mask = value;
            }
        }


        private string _LinkedLookupCodeMask;
        public string LinkedLookupCodeMask
        {
            get { return _LinkedLookupCodeMask; }
            set {  _LinkedLookupCodeMask = value;
            }
        }

        private string _LinkedDescriptionMask;
        public string LinkedDescriptionMask
        {
            get { return _LinkedDescriptionMask; }
            set {  _LinkedDescriptionMask = value;
            }
        }

        private string _FormulaOrder;
        public string FormulaOrder
        {
            get { return _FormulaOrder; }
            set {  _FormulaOrder = value;
            }
        }

        private string _CostFormula;
        public string CostFormula
        {
            get { return _CostFormula; }
            set {  _CostFormula = value;
            }
        }
        
        private string _ReplacementCostFormula;
        public string ReplacementCostFormula
        {
            get { return _ReplacementCostFormula; }
            set {  _ReplacementCostFormula = value;
            }
        }

        private string _PriceFormula;
        public string PriceFormula
        {
            get { return _PriceFormula; }
            set {  _PriceFormula = value;
            }
        }

        private string _PriceAFormula;
        public string PriceAFormula
        {
            get { return _PriceAFormula; }
            set {  _PriceAFormula = value;
            }
        }

        private string _PriceBFormula;
        public string PriceBFormula
        {
            get { return _PriceBFormula; }
            set {  _PriceBFormula = value;
            }
        }

        private string _PriceCFormula;
        public string PriceCFormula
        {
            get { return _PriceCFormula; }
            set {  _PriceCFormula = value;
            }
        }
        
        private int _ItemTaxID;
        public int ItemTaxID
        {
            get { return _ItemTaxID; }
            set {  _ItemTaxID = value;
            }
        }

        /// <summary>
        /// Like CreateMode, converted with Convert.ToInt16 and limited to the 16-bit signed range.
        /// </summary>
        private short _ItemBarcodeFormat;
        public short ItemBarcodeFormat
        {
            get { return _ItemBarcodeFormat; }
            set {  _ItemBarcodeFormat = value;
            }
        }
        
        /// <summary>
        /// Loaded by turning the column into text and parsing it back with float.Parse under the
        /// current culture; a database null becomes an empty string, which float.Parse rejects,
        /// failing that row.
        /// </summary>
        private float _SupplierTaxRate;
        public float SupplierTaxRate
        {
            get { return _SupplierTaxRate; }
            set {  _SupplierTaxRate = value;
            }
        }



        /// <summary>
        /// Passes all the IDs to SelectTitle in one call and returns its DataSet; exceptions are
        /// rethrown instead of shown, and the using block still disposes the connection on the way
        /// out.
        /// </summary>
        public DataSet Title(int[] TitleID)
        {

            DataSet ds = new DataSet();
            using (SqlConnection conn = new SqlConnection(Global.ConnectionString))
            {
                conn.Open();
                try
                {
                    ds = ItemProfileFactory.Instance.SelectTitle(conn, TitleID);
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                
            }
            return ds;
        }

        

        

		#region "Methods"

        
      
        /// <summary>
        /// An ID of 0 fetches the whole profile list instead of one profile. Every row is
        /// assigned, so ItemProfiles holds one entry per row read.
        /// </summary>
        public void Load(int ID)
        {
            // The using block disposes the connection on every path, including when the catch
            // shows an error.
            using (SqlConnection conn = new SqlConnection(Global.ConnectionString))
            {
                conn.Open();
                try
                {
                    // Reset before the query so rows from an earlier Load never mix with new ones;
                    // if a later row fails, the list keeps only the rows assigned before it.
                    _itemProfiles = new List<borItemProfile>();
  
                    DataSet dsItemProfile;
                    if (ID != 0)
                    {
                        dsItemProfile = ItemProfileFactory.Instance.SelectItemProfile(conn, ID);
                    }
                    else
                    {
                        dsItemProfile = ItemProfileFactory.Instance.GetItemProfileList(conn);
                    }
                    // The DataSet is already filled in memory, so the connection is not needed
                    // while rows are converted; disposing the closed connection at the end of
                    // using has no further effect.
                    conn.Close();

                    // Only the first table is read; an ID that matches nothing yields no rows and
                    // leaves ItemProfiles empty.
                    foreach (DataRow dr in dsItemProfile.Tables[0].Rows)
                    {
                       AssignItemProfile(dr);
                    }
                }
                catch (Exception ex)
                {
                    // Only the message reaches the user and Load returns normally, so a caller
                    // sees just what ItemProfiles holds at that point.
                    Dialog.HandleError(ex.Message);
                }
            }
        }

        /// <summary>
        /// Returns the table from SelectItemTax. On a query error it shows the message and returns
        /// the empty DataTable created first. A failure in Open happens before the try and reaches
        /// the caller.
        /// </summary>
        public DataTable LoadItemTax()
        {
            DataTable dTable = new DataTable();

            SqlConnection conn = new SqlConnection(Global.ConnectionString);
            conn.Open();
            try
            {
                dTable = ItemProfileFactory.Instance.SelectItemTax(conn);
            }
            catch (Exception ex)
            {
                conn.Close();
                Dialog.HandleError(ex.Message);
            }
            conn.Close();
            return dTable;
        }

        #region Private Methods

        /// <summary>
        /// Builds one profile from a row, records it in _Current and appends it to _itemProfiles.
        /// Column names must match exactly. A missing column or a failed conversion throws out to
        /// Load's catch, and rows already added stay in the list.
        /// </summary>
        private borItemProfile AssignItemProfile(DataRow dr)
        {
            // A new object per row keeps list entries independent; reusing one instance would
            // leave every entry pointing at the same values.
            _Current = new borItemProfile();
            _Current.ID = Convert.ToInt32(dr["ID"]);
            _Current.Code = Convert.ToString(dr["Code"]);
            _Current.Description = Convert.ToString(dr["Description"]);
            // Convert.ToBoolean accepts a bit or numeric value (0 is false, any other number true)
            // or the text True/False.
            _Current.UserFields = Convert.ToBoolean(dr["UserFields"]);
            _Current.CreateMode = Convert.ToInt16(dr["CreateMode"]);
            _Current.UseAttributes = Convert.ToBoolean(dr["UseAttributes"]);
            _Current.SeqNoInMatrix = Convert.ToBoolean(dr["SeqNoInMatrix"]);
            _Current.CreateQty = Convert.ToInt32(dr["CreateQty"]);
            _Current.MatrixTitleID1 = Convert.ToInt32(dr["MatrixTitleID1"]);
            _Current.MatrixTitleID2 = Convert.ToInt32(dr["MatrixTitleID2"]);
            _Current.MatrixTitleID3 = Convert.ToInt32(dr["MatrixTitleID3"]);
            _Current.ItemLookupCodeMask = Convert.ToString(dr["ItemLookupCodeMask"]);
            _Current.DescriptionMask = Convert.ToString(dr["DescriptionMask"]);
            _Current.ExtendedDescriptionMask = Convert.ToString(dr["ExtendedDescriptionMask"]);
            _Current.BinLocationMask = Convert.ToString(dr["BinLocationMask"]);
            _Current.SubDescription1Mask = Convert.ToString(dr["SubDescription1Mask"]);
            _Current.SubDescription2Mask = Convert.ToString(dr["SubDescription2Mask"]);
            _Current.SubDescription3Mask = Convert.ToString(dr["SubDescription3Mask"]);
            _Current.LinkedLookupCodeMask = Convert.ToString(dr["LinkedLookupCodeMask"]);
            _Current.LinkedDescriptionMask = Convert.ToString(dr["LinkedDescriptionMask"]);
            _Current.CostFormula = Convert.ToString(dr["CostFormula"]);
            _Current.ReplacementCostFormula = Convert.ToString(dr["ReplacementCostFormula"]);
            _Current.PriceFormula = Convert.ToString(dr["PriceFormula"]);
            _Current.PriceAFormula = Convert.ToString(dr["PriceAFormula"]);
            _Current.PriceBFormula = Convert.ToString(dr["PriceBFormula"]);
            _Current.PriceCFormula = Convert.ToString(dr["PriceCFormula"]);
            _Current.FormulaOrder = Convert.ToString(dr["FormulaOrder"]);
            _Current.ItemTaxID = Convert.ToInt32(dr["ItemTaxID"]);
            _Current.ItemBarcodeFormat = Convert.ToInt16(dr["ItemBarcodeFormat"]);
            _Current.SupplierTaxRate = float.Parse(dr["SupplierTaxRate"].ToString());

            _itemProfiles.Add(_Current);
            return _Current;
        }
        #endregion Private Methods


        #endregion "Methods"

        #region Validation
        /// <summary>
        /// Checks only that Code is non-null and non-empty, so a code of spaces passes; on failure
        /// the specify-code message is shown and false is returned.
        /// </summary>
        public bool Validate()
        {
            if (String.IsNullOrEmpty(this.Code))
            {
                Dialog.HandleValidation(AppResource.LBL_SPECIFY_CODE);
                return false;
            }
            return true;
        }
        #endregion Validation
    }
}
