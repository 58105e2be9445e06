namespace MELDADEX.Store.Core.EntityFramework.Models
{
    /// <summary>
    /// A row of dbo.AR_PaymentTerms: when an invoice on the term falls due (DateDueType, with the
    /// closing day of the month and the days of grace it counts from).
    /// </summary>
    public class ARPaymentTermExtendModel
    {
        public int ID { get; set; }
        public string Description { get; set; }
        public int DateDueType { get; set; }
        public int ClosingDayOfMonth { get; set; }
        public int GracePeriod { get; set; }
    }
}
