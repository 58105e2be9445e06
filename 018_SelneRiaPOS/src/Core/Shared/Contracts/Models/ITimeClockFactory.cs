/*
 * Extends IFactory for time clock records with a lookup of the records for one cashier ID,
 * returned as IEnumerable.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.MetaData;
using System.Collections.Generic;

namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    [InterfaceMetadata(
     "ITimeClockFactory",
     "ITimeClockFactory",
     "3e3893e8-3510-4089-b144-f6bb443221f6",
     true,
     false,
     "Factory")]
    public interface ITimeClockFactory : IFactory<ITimeClock>
    {
        IEnumerable<ITimeClock> GetCollectionByCashierID(int cashierID);
    }
}
