namespace SelneRia.POS.Contracts
{
    using SelneRia.POS.Core.Shared.MetaData;

    /// <summary>
    /// The dialog controller: the till's extension loader creates it, and it answers the transaction's dialog requests.
    /// </summary>
    [InterfaceMetadata("IDashboardController", "Dashboard Controller", "6C1E3F52-2B8D-4E0A-9F73-5D2A8B4C1E90", false, false, "Extension")]
    public interface IDashboardController
    {
    }
}
