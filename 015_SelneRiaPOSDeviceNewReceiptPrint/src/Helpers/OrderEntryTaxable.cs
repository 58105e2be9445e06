namespace SelneRia.POS.Device.NewReceiptPrinter.Helpers
{
    /// <summary>
    /// The values of an order entry's Taxable flag.
    /// </summary>
    public static class OrderEntryTaxable
    {
        public const int Taxable = 1;
    }
}
