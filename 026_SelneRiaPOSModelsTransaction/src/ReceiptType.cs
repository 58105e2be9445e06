namespace SelneRia.POS.Models.Transaction
{
    /// <summary>The register's receipt printers by number: 1 prints on paper, 2 by e-mail.</summary>
    public enum ReceiptType
    {
        NonThermal = 1,
        Email = 2
    }
}
