/*
 * Reads item creation wizard settings into fields. The constructor stores the query service and
 * starts SetICW_Config. That method fetches every row with ID 1000 or above in one query, then for
 * each known ID looks up the matching row and copies its Value column into one field through
 * GetValue. Plain rows hold one text or number each, while rows 1070 and 1072 pack several flags
 * as a digit string read one character per flag. Blocks run in ID order, and the CalcSeqNoInMatrix
 * rule is applied after each pass over row 1070, so it overrides HandleAttributes from the same
 * row.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.Central.Models;
using System.Data;

namespace MELDADEX.Central.Manager.UiControllers
{
    /// <summary>
    /// Holds item creation wizard settings read from MELDADEX_ICW_Config rows with ID 1000 or
    /// above. Any field whose row is absent keeps its initializer value.
    /// </summary>
    public class ICW_ConfigController
    {
        /// <summary>
        /// Defaults for the first two lookup code masks, replaced by rows 1001 and 1002; the other
        /// masks stay null unless their rows exist.
        /// </summary>
        internal string ItemLookupCodeMask1 = "%N{5}";
        internal string ItemLookupCodeMask2 = "%P%K{2}";
        internal string ItemLookupCodeMask3;
        internal string DescriptionMask1;
        internal string DescriptionMask2;
        internal string DescriptionMask3;
        internal string ExtendedDescriptionMask1;
        internal string ExtendedDescriptionMask2;
        internal string ExtendedDescriptionMask3;
        internal string BinLocationMask1;
        internal string BinLocationMask2;
        internal string BinLocationMask3;
        internal string SubDescription1Mask1;
        internal string SubDescription1Mask2;
        internal string SubDescription1Mask3;
        internal string SubDescription2Mask1;
        internal string SubDescription2Mask2;
        internal string SubDescription2Mask3;
        internal string SubDescription3Mask1;
        internal string SubDescription3Mask2;
        internal string SubDescription3Mask3;
        internal string LinkedLookupCodeMask1;
        internal string LinkedLookupCodeMask2;
        internal string LinkedLookupCodeMask3;
        internal string LinkedDescriptionMask1;
        internal string LinkedDescriptionMask2;
        internal string LinkedDescriptionMask3;
        internal string ItemAttributeMask;
        /// <summary>
        /// Default formula order, replaced by row 1040 when that row is present.
        /// </summary>
        internal string FormulaOrder = "C;RC;P;PA;PB;PC";
        internal string CostFormula;
        internal string ReplacementCostFormula;
        internal string PriceFormula;
        internal string PriceAFormula;
        internal string PriceBFormula;
        internal string PriceCFormula;
        /// <summary>
        /// Defaults to true, so even when row 1070 is absent the checks after its parsing force
        /// HandleAttributes to false.
        /// </summary>
        internal bool CalcSeqNoInMatrix = true;
        /// <summary>
        /// ItemTaxID, ItemBarcodeFormat and SupplierTaxRate come from rows 1080, 1081 and 1082.
        /// </summary>
        internal long ItemTaxID;
        internal int ItemBarcodeFormat;
        internal double SupplierTaxRate;
        internal bool HandleAttributes;
        /// <summary>
        /// Third character of row 1070; public, unlike the other loaded settings.
        /// </summary>
        public bool HandleItemAlias = false;
        /// <summary>
        /// From row 1000, read through the double path of GetValue.
        /// </summary>
        internal double ItemLookupCodeLength;
        /// <summary>
        /// Fifth character of row 1070, read only by the second pass; a single digit, so 0 to 9.
        /// </summary>
        internal long ItemLookupCodeMode;
        internal bool CostInSupplierCurrency;
        internal int HQCreateWkshMode;
        internal long DatabaseID;
        internal string PriceRound;
        internal bool TLBot;
        internal bool QAAll;
        internal bool LandM;
        internal bool SumCol;
        internal bool SumRow;
        /// <summary>
        /// Nine flags unpacked from row 1072 in the order declared here, Description first and
        /// BinLocation last.
        /// </summary>
        internal bool Description_Mandatory;
        internal bool ExtDescription_Mandatory;
        internal bool Department_Mandatory;
        internal bool Category_Mandatory;
        internal bool subDesc1_Mandatory;
        internal bool subDesc2_Mandatory;
        internal bool subDesc3_Mandatory;
        internal bool Weight_Mandatory;
        internal bool BinLocation_Mandatory;
        private bool AltCN;
        private bool HQLink;
        private bool POSMode;
        private bool V2RMS;
        private long LangID;
        private string PicturePath;
        private MELDADEX.Central.Models.ICW_ConfigModel _oItem;
        private MELDADEX.Central.Manager.Interfaces.Data.IItemCreationWizardQueries _ICWQueries;
        public ICW_ConfigController(MELDADEX.Central.Manager.Interfaces.Data.IItemCreationWizardQueries ICWQueries)
        {
            _ICWQueries = ICWQueries;
            // The returned task is not awaited, so the fields may still hold their initializer
            // values when the constructor returns. Code that needs the loaded values must await
            // SetICW_Config itself.
            SetICW_Config();
        }
        /// <summary>
        /// Blocks run in the order shown, and a later block can overwrite a field set by an earlier
        /// one, as the second pass over row 1070 does. A malformed value throws out of this method
        /// and leaves all later fields untouched.
        /// </summary>
        public async Task SetICW_Config()
        {
            var query = "SELECT * From MELDADEX_ICW_Config WHERE ID >= 1000";
            // Only the first table of the returned set is used; every lookup below filters this
            // one table in memory.
            var data = (await _ICWQueries.GetICW_Config(query)).ToDataSet().Tables[0];

            if (data != null)
            {
                // Each block runs the same filter twice: once to test that the row exists, once to
                // read it. An absent row skips its field entirely, so the field keeps its default.
                if (data.Select("ID = '1000'").Length > 0)
                {
                    // Row 1000 goes through the double path of GetValue, so its Value must be
                    // numeric text.
                    this.ItemLookupCodeLength = this.GetValue<double>(data.Select("ID = '1000'"), typeof(double));
                }
                if (data.Select("ID = '1001'").Length > 0)
                {
                    // For string rows a null Value becomes an empty string, which still replaces
                    // the initializer default.
                    this.ItemLookupCodeMask1 = this.GetValue<string>(data.Select("ID = '1001'"), typeof(string));
                }
                if (data.Select("ID = '1002'").Length > 0)
                {
                    this.ItemLookupCodeMask2 = this.GetValue<string>(data.Select("ID = '1002'"), typeof(string));
                }
                if (data.Select("ID = '1003'").Length > 0)
                {
                    this.ItemLookupCodeMask3 = this.GetValue<string>(data.Select("ID = '1003'"), typeof(string));
                }
                if (data.Select("ID = '1006'").Length > 0)
                {
                    this.DescriptionMask1 = this.GetValue<string>(data.Select("ID = '1006'"), typeof(string));
                }
                if (data.Select("ID = '1007'").Length > 0)
                {
                    this.DescriptionMask2 = this.GetValue<string>(data.Select("ID = '1007'"), typeof(string));
                }
                if (data.Select("ID = '1008'").Length > 0)
                {
                    this.DescriptionMask3 = this.GetValue<string>(data.Select("ID = '1008'"), typeof(string));
                }
                if (data.Select("ID = '1011'").Length > 0)
                {
                    this.ExtendedDescriptionMask1 = this.GetValue<string>(data.Select("ID = '1011'"), typeof(string));
                }
                if (data.Select("ID = '1012'").Length > 0)
                {
                    this.ExtendedDescriptionMask2 = this.GetValue<string>(data.Select("ID = '1012'"), typeof(string));
                }
                if (data.Select("ID = '1013'").Length > 0)
                {
                    this.ExtendedDescriptionMask3 = this.GetValue<string>(data.Select("ID = '1013'"), typeof(string));
                }
                if (data.Select("ID = '1016'").Length > 0)
                {
                    this.BinLocationMask1 = this.GetValue<string>(data.Select("ID = '1016'"), typeof(string));
                }
                if (data.Select("ID = '1017'").Length > 0)
                {
                    this.BinLocationMask2 = this.GetValue<string>(data.Select("ID = '1017'"), typeof(string));
                }
                if (data.Select("ID = '1018'").Length > 0)
                {
                    this.BinLocationMask3 = this.GetValue<string>(data.Select("ID = '1018'"), typeof(string));
                }
                if (data.Select("ID = '1021'").Length > 0)
                {
                    this.SubDescription1Mask1 = this.GetValue<string>(data.Select("ID = '1021'"), typeof(string));
                }
                if (data.Select("ID = '1022'").Length > 0)
                {
                    this.SubDescription1Mask2 = this.GetValue<string>(data.Select("ID = '1022'"), typeof(string));
                }
                if (data.Select("ID = '1023'").Length > 0)
                {
                    this.SubDescription1Mask3 = this.GetValue<string>(data.Select("ID = '1023'"), typeof(string));
                }
                if (data.Select("ID = '1024'").Length > 0)
                {
                    this.SubDescription2Mask1 = this.GetValue<string>(data.Select("ID = '1024'"), typeof(string));
                }
                if (data.Select("ID = '1025'").Length > 0)
                {
                    this.SubDescription2Mask2 = this.GetValue<string>(data.Select("ID = '1025'"), typeof(string));
                }
                if (data.Select("ID = '1026'").Length > 0)
                {
                    this.SubDescription2Mask3 = this.GetValue<string>(data.Select("ID = '1026'"), typeof(string));
                }
                if (data.Select("ID = '1027'").Length > 0)
                {
                    this.SubDescription3Mask1 = this.GetValue<string>(data.Select("ID = '1027'"), typeof(string));
                }
                if (data.Select("ID = '1028'").Length > 0)
                {
                    this.SubDescription3Mask2 = this.GetValue<string>(data.Select("ID = '1028'"), typeof(string));
                }
                if (data.Select("ID = '1029'").Length > 0)
                {
                    this.SubDescription3Mask3 = this.GetValue<string>(data.Select("ID = '1029'"), typeof(string));
                }
                if (data.Select("ID = '1031'").Length > 0)
                {
                    this.LinkedLookupCodeMask1 = this.GetValue<string>(data.Select("ID = '1031'"), typeof(string));
                }
                if (data.Select("ID = '1032'").Length > 0)
                {
                    this.LinkedLookupCodeMask2 = this.GetValue<string>(data.Select("ID = '1032'"), typeof(string));
                }
                if (data.Select("ID = '1033'").Length > 0)
                {
                    this.LinkedLookupCodeMask3 = this.GetValue<string>(data.Select("ID = '1033'"), typeof(string));
                }
                if (data.Select("ID = '1036'").Length > 0)
                {
                    this.LinkedDescriptionMask1 = this.GetValue<string>(data.Select("ID = '1036'"), typeof(string));
                }
                if (data.Select("ID = '1037'").Length > 0)
                {
                    this.LinkedDescriptionMask2 = this.GetValue<string>(data.Select("ID = '1037'"), typeof(string));
                }
                if (data.Select("ID = '1038'").Length > 0)
                {
                    this.LinkedDescriptionMask3 = this.GetValue<string>(data.Select("ID = '1038'"), typeof(string));
                }
                if (data.Select("ID = '1039'").Length > 0)
                {
                    this.ItemAttributeMask = this.GetValue<string>(data.Select("ID = '1039'"), typeof(string));
                }
                if (data.Select("ID = '1040'").Length > 0)
                {
                    this.FormulaOrder = this.GetValue<string>(data.Select("ID = '1040'"), typeof(string));
                }
                if (data.Select("ID = '1041'").Length > 0)
                {
                    this.CostFormula = this.GetValue<string>(data.Select("ID = '1041'"), typeof(string));
                }
                if (data.Select("ID = '1042'").Length > 0)
                {
                    this.ReplacementCostFormula = this.GetValue<string>(data.Select("ID = '1042'"), typeof(string));
                }
                if (data.Select("ID = '1043'").Length > 0)
                {
                    this.PriceFormula = this.GetValue<string>(data.Select("ID = '1043'"), typeof(string));
                }
                if (data.Select("ID = '1044'").Length > 0)
                {
                    this.PriceAFormula = this.GetValue<string>(data.Select("ID = '1044'"), typeof(string));
                }
                if (data.Select("ID = '1045'").Length > 0)
                {
                    this.PriceBFormula = this.GetValue<string>(data.Select("ID = '1045'"), typeof(string));
                }
                if (data.Select("ID = '1046'").Length > 0)
                {
                    this.PriceCFormula = this.GetValue<string>(data.Select("ID = '1046'"), typeof(string));
                }
                // Position counter into the digit string; it is shared with the second pass and
                // with row 1072, so it is reset before each.
                int counter = 0;
                if (data.Select("ID = '1070'").Length > 0)
                {
                    var tmpValue = this.GetValue<string>(data.Select("ID = '1070'"), typeof(string));
                    // Each character is one flag by position. Positions past the last handled one
                    // are counted but skipped, and a shorter string leaves later flags unchanged.
                    foreach (char c in tmpValue)
                    {
                        if (counter == 0)
                        {
                            // The character is parsed as a single digit, so '0' gives false, any
                            // other digit gives true, and a non-digit throws FormatException.
                            // Example: "1010" sets CalcSeqNoInMatrix true, HandleAttributes false,
                            // HandleItemAlias true and CostInSupplierCurrency false.
                            this.CalcSeqNoInMatrix = Convert.ToBoolean(Int32.Parse(c.ToString()));
                        }
                        else if (counter == 1)
                        {
                            this.HandleAttributes = Convert.ToBoolean(Int32.Parse(c.ToString()));
                        }
                        else if (counter == 2)
                        {
                            this.HandleItemAlias = Convert.ToBoolean(Int32.Parse(c.ToString()));
                        }
                        else if (counter == 3)
                        {
                            this.CostInSupplierCurrency = Convert.ToBoolean(Int32.Parse(c.ToString()));
                        }
                        counter = counter + 1;
                    }
                }
                // CalcSeqNoInMatrix takes precedence: when it is true, HandleAttributes is false
                // whatever row 1070 says. Example: "11" ends with HandleAttributes false.
                if (this.CalcSeqNoInMatrix == true)
                {
                    this.HandleAttributes = false;
                }
                counter = 0;
                // Second pass over row 1070 sets the same four flags again and also reads the
                // fifth character into ItemLookupCodeMode.
                if (data.Select("ID = '1070'").Length > 0)
                {
                    var tmpValue = this.GetValue<string>(data.Select("ID = '1070'"), typeof(string));
                    foreach (char c in tmpValue)
                    {
                        if (counter == 0)
                        {
                            this.CalcSeqNoInMatrix = Convert.ToBoolean(Int32.Parse(c.ToString()));
                        }
                        else if (counter == 1)
                        {
                            this.HandleAttributes = Convert.ToBoolean(Int32.Parse(c.ToString()));
                        }
                        else if (counter == 2)
                        {
                            this.HandleItemAlias = Convert.ToBoolean(Int32.Parse(c.ToString()));
                        }
                        else if (counter == 3)
                        {
                            this.CostInSupplierCurrency = Convert.ToBoolean(Int32.Parse(c.ToString()));
                        }
                        else if (counter == 4)
                        {
                            // The fifth character is stored as a number, not a flag; "10102" sets
                            // ItemLookupCodeMode to 2.
                            this.ItemLookupCodeMode = Int32.Parse(c.ToString());
                        }
                        counter = counter + 1;
                    }
                }
                // Applied again because the second pass may have set HandleAttributes back to
                // true.
                if (this.CalcSeqNoInMatrix == true)
                {
                    this.HandleAttributes = false;
                }
                // Row 1072 unpacks up to nine mandatory-field flags by position with the same
                // digit rule as row 1070. Example: "110000001" marks Description, ExtDescription
                // and BinLocation as mandatory and leaves the rest false.
                if (data.Select("ID = '1072'").Length > 0)
                {
                    var tmpValue = this.GetValue<string>(data.Select("ID = '1072'"), typeof(string));
                    counter = 0;
                    foreach (char c in tmpValue)
                    {
                        if (counter == 0)
                        {
                            this.Description_Mandatory = Convert.ToBoolean(Int32.Parse(c.ToString()));
                        }
                        else if (counter == 1)
                        {
                            this.ExtDescription_Mandatory = Convert.ToBoolean(Int32.Parse(c.ToString()));
                        }
                        else if (counter == 2)
                        {
                            this.Department_Mandatory = Convert.ToBoolean(Int32.Parse(c.ToString()));
                        }
                        else if (counter == 3)
                        {
                            this.Category_Mandatory = Convert.ToBoolean(Int32.Parse(c.ToString()));
                        }
                        else if (counter == 4)
                        {
                            this.subDesc1_Mandatory = Convert.ToBoolean(Int32.Parse(c.ToString()));
                        }
                        else if (counter == 5)
                        {
                            this.subDesc2_Mandatory = Convert.ToBoolean(Int32.Parse(c.ToString()));
                        }
                        else if (counter == 6)
                        {
                            this.subDesc3_Mandatory = Convert.ToBoolean(Int32.Parse(c.ToString()));
                        }
                        else if (counter == 7)
                        {
                            this.Weight_Mandatory = Convert.ToBoolean(Int32.Parse(c.ToString()));
                        }
                        else if (counter == 8)
                        {
                            this.BinLocation_Mandatory = Convert.ToBoolean(Int32.Parse(c.ToString()));
                        }
                        counter = counter + 1;
                    }
                }
                if (data.Select("ID = '1080'").Length > 0)
                {
                    // Row 1080 is read as text and converted with Convert.ToInt32, so it must be
                    // integer text within the int range; an empty Value throws FormatException.
                    this.ItemTaxID = Convert.ToInt32(this.GetValue<string>(data.Select("ID = '1080'"), typeof(string)));
                }
                if (data.Select("ID = '1081'").Length > 0)
                {
                    // Convert.ToInt16 limits row 1081 to -32768 through 32767; a larger number
                    // throws OverflowException.
                    this.ItemBarcodeFormat = Convert.ToInt16(this.GetValue<string>(data.Select("ID = '1081'"), typeof(string)));
                }
                if (data.Select("ID = '1082'").Length > 0)
                {
                    // Row 1082 uses the double path, so it follows the same parsing rules as row
                    // 1000.
                    this.SupplierTaxRate = (this.GetValue<double>(data.Select("ID = '1082'"), typeof(double)));
                }
            }
        }
        /// <summary>
        /// Converts the Value column of the matched rows to T. The type argument selects the
        /// conversion and must match T. When several rows match, the last one wins.
        /// </summary>
        private T GetValue<T>(DataRow[] result, Type type)
        {
            // Starts as a boxed int 0, which is returned only when no row matched; every caller
            // checks for a match first.
            object value = 0;
            foreach (DataRow dataRow in result)
            {
                if (type == typeof(double))
                {
                    // Goes through text, so a null Value becomes an empty string and throws
                    // FormatException; parsing uses the current culture's number format.
                    value = Convert.ToDouble(Convert.ToString(dataRow["Value"]));
                }
                else if (type == typeof(string))
                {
                    value = Convert.ToString(dataRow["Value"]);
                }
            }
            // The dynamic cast converts the boxed double or string to T at run time; a mismatch
            // between type and T throws there.
            return (T)((dynamic)value);
        }
    }
}
