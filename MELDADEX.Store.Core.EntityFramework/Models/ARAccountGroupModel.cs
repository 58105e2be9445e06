namespace MELDADEX.Store.Core.EntityFramework.Models
{
    /// <summary>
    /// A row of dbo.AR_AccountGroup: the defaults a new account of the group takes.
    /// </summary>
    public class ARAccountGroupModel
    {
        public int ID { get; set; }
        public decimal CreditLimit { get; set; }
        public int PayTermsID { get; set; }
        public int FinChargeID { get; set; }
        public int ManagerID { get; set; }
        public byte ApplicationMethod { get; set; }
        public int StatementType { get; set; }
    }
}
