using System;
namespace MELDADEX.Central.Manager.ViewModels
{
    /// <summary>
    /// A worksheet as the worksheet lists show it.
    /// </summary>
    public class WorksheetViewModel
    {
        public DateTime EffectiveDate { get; set; }
        public int ID { get; set; }
        public string MasterRef { get; set; }
        public int Status { get; set; }
        public int StoreId { get; set; }
        public string StoreName { get; set; }
        public int Style { get; set; }
        public string Title { get; set; }
        public string WorksheetRef { get; set; }
    }
}
