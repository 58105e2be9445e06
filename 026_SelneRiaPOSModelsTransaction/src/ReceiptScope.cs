namespace SelneRia.POS.Models.Transaction
{
    /// <summary>The journal a receipt is saved under (no order history).</summary>
    public enum ReceiptScope
    {
        CustomerReceipt = 0
    }
}
