using MELDADEX.Store.PhysicalInventoryWpfDemo.Factories;
using MELDADEX.Store.PhysicalInventoryWpfDemo.Models;
using System;
using System.Linq;

namespace MELDADEX.Store.PhysicalInventoryWpfDemo.ViewModels.PhysicalInventory
{
    public partial class ItemQuickScanViewModel
    {
        /// <summary>
        /// Counts the scanned item: the item picked in the look-up, or else the one whose code or alias
        /// is the text. Its row of the count gets the quantity added (a new row when it has none) and the
        /// time of the scan; then the window is ready for the next scan. A code that finds no item leaves
        /// the count as it is.
        /// </summary>
        private void ExecuteAcceptCommand(object parameter)
        {
            var item = SelectedItem ?? ItemFactory.Instance.GetItemsByExactSearch(SearchValue, true).Select(x => x.Item).FirstOrDefault();
            if (item == null)
            {
                return;
            }
            var count = physicalInventoryCountViewModel.PhysicalInventoryCountCollection.FirstOrDefault(x => x.Item.Id == item.Id);
            if (count == null)
            {
                count = new PhysicalInventoryCountModel(item);
                physicalInventoryCountViewModel.PhysicalInventoryCountCollection.Add(count);
                physicalInventoryCountViewModel.EntryCount = physicalInventoryCountViewModel.PhysicalInventoryCountCollection.Count;
            }
            count.QuantityCounted += Quantity ?? 0;
            count.CountTime = DateTime.Now;
            ClearInputValues();
        }
    }
}
