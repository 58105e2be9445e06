/*
 * Holds one item's block-sales settings within a worksheet as plain properties. They are split
 * into common fields and additional lookup fields. The class derives from WorksheetModel and
 * implements IWorksheetContentStateStoreAvailabilityModel.
 */
using System;

namespace MELDADEX.Central.Models
{
    public class Worksheet_ItemBlockSalesModel: WorksheetModel, IWorksheetContentStateStoreAvailabilityModel
    {
        #region Common properties

        public int WorksheetID { get; set; }

        public int ItemID { get; set; }

        public Int32 BlockSalesType { get; set; }

        public string BlockSalesReason { get; set; }

        public Int32 BlockSalesScheduleID { get; set; }

        /// <summary>
        /// Both block dates are nullable, so either bound may be left unset.
        /// </summary>
        public DateTime? BlockSalesBeforeDate { get; set; }

        public DateTime? BlockSalesAfterDate { get; set; }

        #endregion

        #region Additional properties

        public string ItemLookupCode { get; set; }

        public string Description { get; set; }

        public bool StoreAvailability { get; set; }

        #endregion
    }
}
