/*
 * Returns the POSProfile for a register id; unlike the other factories, it extends neither
 * IFactory nor IReadOnlyFactory.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.MetaData;

namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    [InterfaceMetadata("IRH_POSProfileFactory", "IRH_POSProfileFactory", "3e3893e8-3510-4089-b144-f6bb443221f6", true, false, "Factory")]
    public interface POSProfileFactory
    {
        POSProfile POSProfile_GetByRegisterID(int id);
    }
}
