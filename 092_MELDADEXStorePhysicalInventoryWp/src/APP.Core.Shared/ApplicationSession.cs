using MELDADEX.APP.Core.Shared.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MELDADEX.APP.Core.Shared
{
    /// <summary>
    /// The program's session: it tells the other programs and extensions, through its events, which item
    /// quantities and stock movements a program has saved.
    /// </summary>
    public class ApplicationSession
    {
        /// <summary>
        /// Item quantities saved (the items, the fields written, the store).
        /// </summary>
        public event Action<IList<IItemQuantity>, Dictionary<string, bool>, int> ItemQuantitiesSaved;

        /// <summary>
        /// Stock movements saved.
        /// </summary>
        public event Action<IInventoryTransferLog[]> InventoryTransferLogEntriesSaved;

        public void RaiseEvent_OnItemQuantitySavedAfter(IItemQuantity item, Dictionary<string, bool> savedFields, int storeId)
        {
            ItemQuantitiesSaved?.Invoke(new List<IItemQuantity> { item }, savedFields, storeId);
        }

        public void RaiseEvent_OnItemQuantityListSaveAfter(IEnumerable<IItemQuantity> items, Dictionary<string, bool> savedFields, int storeId)
        {
            ItemQuantitiesSaved?.Invoke(items.ToList(), savedFields, storeId);
        }

        public void RaiseEvent_onInventoryTransferLogEntriesSaved(IInventoryTransferLog[] entries)
        {
            InventoryTransferLogEntriesSaved?.Invoke(entries);
        }
    }
}
