/*
 * Builds and reads back an order-number mask made of two-character codes such as C1, SN or DA.
 * MaskTable must run after InitializeAsync has stored the view. It fills a four-column DataTable
 * in two passes: first the codes of the saved mask, marked selected, then the codes still left in
 * the strMaskFields pool, marked unselected. It then hands the table to the view. DisplayMaskLabel
 * turns the grid's selected rows back into a mask string, and DisplayExampleLabel renders a sample
 * order number from a mask.
 */
using MELDADEX.APP.Common;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Data.OrderSetting;
using MELDADEX.Central.Manager.ViewModels;
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using MELDADEX.RMS.AR.BO;

namespace MELDADEX.Central.Manager.UiControllers
{
    public class MaskOrderDetailController : BaseDetailController<DetailContext>, IParentGridManipulator
    {
        private IMaskOrderViewModel _view;
        private IDataProvider _data;
        private IMeldadexLogger _logger;
        private ISyncGuidGenerator _syncGuidGenerator;
        private IInventoryOrderSettingQueries _queries;
        private IInventoryOrderSettingCommand _commands;
        /// <summary>
        /// Rebuilt from scratch by each MaskTable call and then shared with the view;
        /// LoadGridWithString writes its rows straight into this field.
        /// </summary>
        private DataTable _dtMask;

        /// <summary>
        /// Codes offered when the saved mask does not use them. CallLoad removes every code it
        /// loads from this field, and MaskTable resets it to the full pool before each build.
        /// </summary>
        string strMaskFields = "C1C2C3SNDATISI";
        public MaskOrderDetailController(IDataProvider data,
                                    IInventoryOrderSettingQueries queries,
                                    IInventoryOrderSettingCommand commands,
                                    IMeldadexLogger logger,
                                    ISyncGuidGenerator syncGuidGenerator               
                                    )
        {
            _data = data;
            _queries = queries;
            _commands = commands;
            _logger = logger;
            _syncGuidGenerator = syncGuidGenerator;
        }
        /// <summary>
        /// Example: mask "SN-DA" with separator "-" gives the selected rows SN and DA. The pool
        /// then shrinks to "C1C2C3TISI", which adds C1, C2, C3, TI and SI unselected, so no code
        /// appears twice.
        /// </summary>
        public void MaskTable(string strMask, string strConstant1, string strConstant2, string strConstant3, string Seperator)
        {
                _dtMask = new DataTable();
                _dtMask.Columns.Add("Mask fields", typeof(string));
                _dtMask.Columns.Add("Code", typeof(string));
                _dtMask.Columns.Add("Value", typeof(string));
                _dtMask.Columns.Add("Select", typeof(bool));

                // The reset is needed because CallLoad strips codes from this field; without it a
                // second call would lose the codes used by the previous mask.
                strMaskFields = "C1C2C3SNDATISI";
                CallLoad(_dtMask, strMask, strConstant1, strConstant2, strConstant3, true, Seperator);
                // The current pool string is passed by value, so CallLoad walks its own copy while
                // it strips the same codes from strMaskFields.
                CallLoad(_dtMask, strMaskFields, strConstant1, strConstant2, strConstant3,false, Seperator);
            // _view is set only by InitializeAsync, so a MaskTable call before it fails on a null
            // view.
            _view._dtMask = _dtMask;
        }
        /// <summary>
        /// After every occurrence of a non-blank separator is removed, the mask is read as
        /// consecutive two-character codes, so its length must be even; an odd length makes
        /// Substring(0, 2) throw on the last character. Every code read, recognised or not, is also
        /// removed from strMaskFields.
        /// </summary>
        private void CallLoad(DataTable dtMask, string strMask, string strConstant1, string strConstant2, string strConstant3, bool blnValue, string Seperator)
        {
           
            if (strMask.Length > 0)
            {
              
                if (Seperator.Trim().Length > 0)
                {
                    strMask = strMask.Replace(Seperator.ToString(), "");
                }
                while (strMask.Length > 0)
                {
                    LoadGridWithString(dtMask, strMask.Substring(0, 2), blnValue, strConstant1, strConstant2, strConstant3);
                    strMaskFields = strMaskFields.Replace(strMask.Substring(0, 2), "");
                    strMask = strMask.Remove(0, 2);
                }
            }
        }
        /// <summary>
        /// C1 to C3 carry their constant as Value and other codes an empty Value. SN is always
        /// selected, whatever blnValue says. CA, DC, IC and PR are not in the pool, so they appear
        /// only when the saved mask holds them; unknown codes add no row.
        /// </summary>
        private void LoadGridWithString(DataTable dt, string strLoad, bool blnValue, string strConstant1, string strConstant2, string strConstant3)
        {
            
            switch (strLoad)
            {
                case "C1":
                    _dtMask.Rows.Add("Constant-01", "C1", strConstant1, blnValue);
                    break;
                case "C2":
                    _dtMask.Rows.Add("Constant - 02", "C2", strConstant2, blnValue);
                    break;
                case "C3":
                    _dtMask.Rows.Add("Constant-03", "C3", strConstant3, blnValue);
                    break;
                case "SN":
                    _dtMask.Rows.Add("Sequence number", "SN", "", true);
                    break;
                case "SI":
                    _dtMask.Rows.Add("Store Id", "SI", "", blnValue);
                    break;
                case "CA":
                    _dtMask.Rows.Add("Customer account number", "CA", "", blnValue);
                    break;
                case "DA":
                    _dtMask.Rows.Add("Date [DD/MM/YY]", "DA", "", blnValue);
                    break;
                case "DC":
                    _dtMask.Rows.Add("Department code", "DC", "", blnValue);
                    break;
                case "IC":
                    _dtMask.Rows.Add("Item lookup code", "IC", "", blnValue);
                    break;
                case "PR":
                    _dtMask.Rows.Add("Price", "PR", "", blnValue);
                    break;
                case "TI":
                    _dtMask.Rows.Add("Time [HH/MM/SS]", "TI", "", blnValue);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Constants are copied, SN becomes eight zeros, and DA and TI become the current date as
        /// ddMMyy and the current time as HHmmss; other codes add nothing. For mask "C1-SN" with
        /// separator "-" and constant 1 "AB", the result is "AB-00000000".
        /// </summary>
        public string DisplayExampleLabel(string strMask, string strConstant1, string strConstant2, string strConstant3, string Seperator)
        {
            System.Text.StringBuilder blnName = new System.Text.StringBuilder();
            string str = strMask;
            if (Seperator.Trim().Length > 0)
            {
                str = str.Replace(Seperator, "");
            }
            while (str.Length > 0)
            {
                // A separator is added only once the builder holds text, so none leads the result.
                if (Seperator.Trim().Length > 0 & blnName.Length > 0)
                {
                    blnName.Append(Seperator);
                }
                switch (str.Substring(0, 2))
                {
                    case "C1":
                        blnName.Append(strConstant1);
                        break;
                    case "C2":
                        blnName.Append(strConstant2);
                        break;
                    case "C3":
                        blnName.Append(strConstant3);
                        break;
                    case "SN":
                        blnName.Append(new string(Convert.ToChar("0"), 8));
                        break;
                    case "DA":
                        blnName.Append(DateTime.Now.ToString("ddMMyy"));
                        break;
                    case "TI":
                        blnName.Append(DateTime.Now.ToString("HHmmss"));
                        break;
                    default:
                        break;
                }
                str = str.Remove(0, 2);
            }
            return blnName.ToString();
        }
        /// <summary>
        /// Joins the Code of each row whose Select cell is true, in grid order. Unlike the other
        /// methods, the separator is not trimmed here, so a space separator is still inserted.
        /// </summary>
        public string DisplayMaskLabel(Infragistics.Win.UltraWinGrid.UltraGrid grdMask, string Seperator)
        {
            System.Text.StringBuilder blnName = new System.Text.StringBuilder();
            for (int intGridRow = 0; intGridRow <= grdMask.Rows.Count - 1; intGridRow++)
            {
                if (System.Convert.ToBoolean(grdMask.Rows[intGridRow].Cells["Select"].Value))
                {
                    if (Seperator.ToString().Length > 0 & blnName.Length > 0)
                    {
                        blnName.Append(Seperator.ToString());
                    }
                    blnName.Append(grdMask.Rows[intGridRow].Cells["Code"].Value);
                }
            }
            return blnName.ToString();
        }


        /// <summary>
        /// Only stores the view; with no await inside, the task completes synchronously.
        /// </summary>
        public async Task InitializeAsync(IMaskOrderViewModel view)
        {
            _view = view;
        }

        public DetailContext GenerateDataContextForRowWithId(int rowId, bool _IsCopy)
        {
            return new DetailContext { ID = rowId, IsCopy = _IsCopy };
        }

        public Task RefreshDataAsync()
        {
            return InitializeAsync(_view);
        }

        public void SelectRecordWithID(object currentRecordId)
        {
        }
    }
}
