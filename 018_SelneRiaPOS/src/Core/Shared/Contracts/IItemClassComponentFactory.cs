/*
 * Factory for item class components; besides the inherited save, create and lookup members, it
 * returns the components that belong to one item class ID.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.MetaData;
using System.Collections.Generic;

namespace SelneRia.POS.Core.Shared.Contracts
{
    [InterfaceMetadata("IItemClassComponentFactory", "IItemClassComponentFactory", "7C941ABB-B64C-4BB9-804D-986CA688830B", true, false, "Factory")]
    public interface IItemClassComponentFactory : IFactory<IItemClassComponent>
    {
        IEnumerable<IItemClassComponent> GetComponentsByItemClassID(int itemClassId);
    }
}
