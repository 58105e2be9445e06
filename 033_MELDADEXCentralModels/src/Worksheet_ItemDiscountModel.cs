/*
 * Holds one item's quantity discount IDs within a worksheet, plus lookup text and a
 * StoreAvailability flag, as plain properties.
 */
namespace MELDADEX.Central.Models
{
    public class Worksheet_ItemDiscountModel : WorksheetModel, IWorksheetContentStateStoreAvailabilityModel
    {
        #region Common properties
        public int WorksheetID { get; set; }
        
        public int ItemID { get; set; }
        
        public int QuantityDiscountID { get; set; }
        
        /// <summary>
        /// The existing and new discount IDs sit side by side in the same row.
        /// </summary>
        public int NewQuantityDiscountID { get; set; }
        #endregion

        #region Additional properties
        public string ItemLookupCode { get; set; }
        
        public string Description { get; set; }

        public bool StoreAvailability { get; set; }
        #endregion
    }
}
