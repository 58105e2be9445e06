/*
 * Declares IInventoryTransferLogFactory, an IFactory of IInventoryTransferLog with no added
 * members, tagged with InterfaceMetadata as a Factory.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.MetaData;

namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    [InterfaceMetadata(
        "IInventoryTransferLogFactory",
        "IInventoryTransferLogFactory",
        "3e3893e8-3510-4089-b144-f6bb443221f6",
        true,
        false,
        "Factory")]
    public interface IInventoryTransferLogFactory : IFactory<IInventoryTransferLog>
    {
    }
}
