namespace SelneRia.POS.Core.Shared.Helpers
{
    /// <summary>
    /// The register's two receipt printers, by number.
    /// </summary>
    public enum Printer
    {
        One = 1,
        Two = 2,
    }
}
