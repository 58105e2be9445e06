/*
 * Supplies the group choices for a new count. The list of five group options is built with the
 * first, All_Items, selected. The department, category and supplier lists are read from the
 * database through MainFactory.Instance's ItemService and wrapped in extended models for the view.
 * All of this happens from the constructor, so a new instance always arrives loaded.
 */
using MELDADEX.Store.Core.EntityFramework.Models;
using MELDADEX.Store.PhysicalInventoryWpfDemo.Base;
using MELDADEX.Store.PhysicalInventoryWpfDemo.Enums;
using MELDADEX.Store.PhysicalInventoryWpfDemo.Models;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace MELDADEX.Store.PhysicalInventoryWpfDemo.ViewModels
{
    /// <summary>
    /// The items of a new count chosen by group: all items, or those of the departments, categories or
    /// suppliers checked.
    /// </summary>
    public class GroupSelectionViewModel : BaseViewModel<KeyValuePair<GroupSelectionOption, string>>
    {
        /// <summary>
        /// Loading from the constructor means every new GroupSelectionViewModel runs three SQL
        /// queries at once, including the one made for each new-count dialog.
        /// </summary>
        public GroupSelectionViewModel()
        {
            PopulateAllEntity();
        }

        public ObservableCollection<DepartmentExtendedModel> DepartmentExtendedModelCollection { get; private set; }

        public ObservableCollection<CategoryExtendedModel> CategoryExtendedModelCollection { get; private set; }

        public ObservableCollection<SupplierExtendedModel> SupplierExtendedModelCollection { get; private set; }

        /// <summary>
        /// Calling this again replaces the option list, resets the selection to All_Items and swaps
        /// in new collection objects rather than refilling the old ones. Views bound to the earlier
        /// collections stop seeing changes.
        /// </summary>
        public override void PopulateAllEntity()
        {
            EntityList = new ObservableCollection<KeyValuePair<GroupSelectionOption, string>>
            {
                new KeyValuePair<GroupSelectionOption, string>(GroupSelectionOption.All_Items, "All items"),
                new KeyValuePair<GroupSelectionOption, string>(GroupSelectionOption.Selected_Departments_Item, "Items of the selected departments"),
                new KeyValuePair<GroupSelectionOption, string>(GroupSelectionOption.Selected_Category_Item, "Items of the selected categories"),
                new KeyValuePair<GroupSelectionOption, string>(GroupSelectionOption.Selected_Supplier_Item, "Items of the selected suppliers"),
                new KeyValuePair<GroupSelectionOption, string>(GroupSelectionOption.Selected_Primary_Supplier_Item, "Items whose primary supplier is selected")
            };
            // This preselects All_Items, which is the entry placed first in the list above.
            SelectedItem = EntityList.First();

            // The service comes from the static MainFactory.Instance, so it is the same
            // StoreEntityFramework used elsewhere through that factory.
            var items = MainFactory.Instance.StoreEntityFramework.ItemService;
            // Each query passes null as its second argument and sorts by name in SQL, so the lists
            // appear alphabetical without sorting on the client. Every row is wrapped one-for-one
            // in an extended model. An empty table gives an empty collection, not null.
            DepartmentExtendedModelCollection = new ObservableCollection<DepartmentExtendedModel>(
                items.QueryBy<DepartmentModel>("SELECT * FROM Department ORDER BY Name", null).Select(x => new DepartmentExtendedModel(x)));
            CategoryExtendedModelCollection = new ObservableCollection<CategoryExtendedModel>(
                items.QueryBy<CategoryModel>("SELECT * FROM Category ORDER BY Name", null).Select(x => new CategoryExtendedModel(x)));
            SupplierExtendedModelCollection = new ObservableCollection<SupplierExtendedModel>(
                items.QueryBy<SupplierModel>("SELECT * FROM Supplier ORDER BY SupplierName", null).Select(x => new SupplierExtendedModel(x)));
        }
    }
}
