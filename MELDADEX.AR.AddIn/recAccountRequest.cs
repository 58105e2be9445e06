using System;

namespace MELDADEX.AR.AddIn
{
    /// <summary>
    /// A request to post an account transaction: the customer, the document and its amounts, the
    /// cashier, batch and tender, the reference, and the GUID of the batch it was made for.
    /// </summary>
    [Serializable]
    public class recAccountRequest
    {
        public int CustomerID { get; set; }
        public int OrderID { get; set; }
        public int DocumentType { get; set; }
        public int DocumentID { get; set; }
        public decimal Amount { get; set; }
        public decimal Balance { get; set; }
        public int BatchNumber { get; set; }
        public int CashierID { get; set; }
        public int TenderID { get; set; }
        public int ReceivableID { get; set; }
        public string Reference { get; set; }
        public DateTime? PostingDate { get; set; }
        public string GUID { get; set; }
    }
}
