using System.Collections.Generic;
namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A tender type (the Tender table).
    /// </summary>
    public class TenderModel : SynchronizableModel
    {
        public int CurrencyID { get; set; }
        public int ID { get; set; }
        public List<TenderDenominationsModel> tenderDenomination { get; set; }
    }
}
