/*
 * Extends IFactory for tender totals with a fetch by ID, a fetch by batch number and tender ID
 * together, and a collection for one batch. It also adds two UpdateOpenOrClose overloads that
 * return a bool.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.MetaData;
using System.Collections.Generic;

namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    [InterfaceMetadata(
        "ITenderTotalsFactory",
        "v",
        "3e3893e8-3510-4089-b144-f6bb443221f6",
        true,
        false,
        "Factory")]
    public interface ITenderTotalsFactory : IFactory<ITenderTotals>
    {
        ITenderTotals GetFullByID(int id);

        ITenderTotals GetByBatchNumberAndTenderId(int batchNumber, int tenderID);

        IEnumerable<ITenderTotals> GetCollectionByBatchNumber(int batchNumber);

        /// <summary>
        /// isOpen defaults to true, so a caller that leaves it out gets true. The other overload
        /// takes an ITenderEntry in place of the tender ID and value.
        /// </summary>
        bool UpdateOpenOrClose(int batchNumber, int tenderID, decimal value, bool isOpen = true);

        bool UpdateOpenOrClose(int batchNumber, ITenderEntry tenderEntry, bool isOpen = true);
    }
}
