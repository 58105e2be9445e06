using SelneRia.POS.Core.Shared.MetaData;

namespace SelneRia.POS.Core.Shared.Contracts.Extensions
{
    /// <summary>
    /// An add-on that the POS loads from its extension folder; the transaction lists the loaded
    /// ones in its extension registry.
    /// </summary>
    [InterfaceMetadata("ICustomExtension", "Custom extension", "6F1E2C7A-3B59-4E0D-9A8C-2D41B7E5C013", true, false, "Extension")]
    public interface ICustomExtension
    {
    }
}
