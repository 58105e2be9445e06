// Stand-in for the legacy AR record of a store customer to import: the customer (Customer.AutoID,
// its store), what the post does with it and the account it goes to.
using MELDADEX.APP.BO;

namespace MELDADEX.RMS.AR.BO
{
    public class borRmsCustImport
    {
        public int AutoID { get; set; }
        public int ID { get; set; }
        public int StoreID { get; set; }
        public string AccountNumber { get; set; }
        public RmsCustImportAction Action { get; set; }
        public string AccountCode { get; set; }
        public bool ImportBalance { get; set; }
        public decimal AccountBalance { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Company { get; set; }
        public string PhoneNumber { get; set; }
        public string EMail { get; set; }

        /// <summary>
        /// Links the customer to an existing account.
        /// </summary>
        public void SetAccount(borAccountBase account)
        {
            AccountCode = account.Number;
            Action = RmsCustImportAction.Edit;
        }
    }
}
