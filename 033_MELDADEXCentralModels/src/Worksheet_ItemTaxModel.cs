/*
 * Holds one item's tax ID within a worksheet as plain properties, with a StoreAvailability flag.
 * Unlike the other worksheet rows here, it also carries its own ID.
 */
namespace MELDADEX.Central.Models
{
    public class Worksheet_ItemTaxModel : WorksheetModel, IWorksheetContentStateStoreAvailabilityModel
    {
        #region Common properties

        public int ID { get; set; }

        public int WorksheetID { get; set; }
        
        public int ItemID { get; set; }

        public int TaxID { get; set; }
        #endregion

        #region Additional properties

        public bool StoreAvailability { get; set; }
        #endregion
    }
}
