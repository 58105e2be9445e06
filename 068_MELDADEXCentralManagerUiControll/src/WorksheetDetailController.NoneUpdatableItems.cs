#region USING DIRECTIVES

using MELDADEX.APP.BO;
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

using global::MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.Manager.Services.Helpers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models;
using MELDADEX.RMS.BO;
using MELDADEX.RMS.AR.BO;

#endregion

namespace MELDADEX.Central.Manager.UiControllers
{
    /// <summary>
    /// View Controller definiton : Worksheet Detail
    /// </summary>
    public partial class WorksheetDetailController
    {
        #region ASYNC METHODS

        /// <summary>
        /// Asynchronously get list of items which cannot be updatable, because the store availability do not allow the data type selected
        /// </summary>
        /// <param name="dsk">Data Source Type Currently Selected</param>
        /// <returns>String of the items which cannot be updatable</returns>
        public async Task<string> GetNoneUpdatableItemsAsync(DataSourceKind dsk)
        {
            // Contents must be loaded before the table is read.
            if (!this.ContentsLoaded) { await this.LoadContentsAsync(); }

            StringBuilder sb = new StringBuilder();

            // Deleted rows are skipped because reading their fields throws. For supplier lists, an
            // item is listed only when its source store allows it but the key store does not. For
            // other kinds, any zero key-store availability lists it.
            var rowsNoneUpdatable = this._view.Contents == null ? null :
                from dr in this._view.Contents.Tables[0].AsEnumerable()
                where dr.RowState != DataRowState.Deleted
                where (dsk == DataSourceKind.SupplierList && Convert.ToInt16(dr["SourceStoreAvailability"]) != 0 && Convert.ToInt16(dr[_colKeyStoreAvailability]) == 0) || (dsk != DataSourceKind.SupplierList && Convert.ToInt16(dr[_colKeyStoreAvailability]) == 0)
                select dr;

            // The query is deferred, so Count() and the loop below each evaluate it again. Null
            // contents or no matching rows return an empty string.
            if (rowsNoneUpdatable == null || rowsNoneUpdatable.Count() == 0) { return string.Empty; }

            var itemDescription = "description";

            // Prefer the ItemDescription column when present, otherwise fall back to description.
            if (this._view.Contents.Tables[0].Columns.Contains("ItemDescription")) { itemDescription = "ItemDescription"; }

            foreach (var dr in rowsNoneUpdatable)
            {
                // Each line reads as lookup code, a dash, then the description.
                sb.AppendFormat("{0}-{1}", Convert.ToString(dr["ItemLookupCode"]), Convert.ToString(dr[itemDescription]));
                sb.AppendLine();
            }

            return sb.ToString();
        }

        #endregion
    }
}
