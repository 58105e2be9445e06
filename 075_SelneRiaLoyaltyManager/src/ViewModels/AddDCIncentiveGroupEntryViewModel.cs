/*
 * Dialog for adding departments or categories to an incentive group, with multiple selection on.
 * It shows a default view over all departments and converts each selected item into an
 * IncentiveGroupEntryModel keyed by department or category code.
 */
using System.ComponentModel;
using System.Windows.Data;
using SelneRia.CustomExtension.Framework.Data;
using SelneRia.Loyalty.Common;
using SelneRia.Loyalty.Common.Models;
using SelneRia.Loyalty.Common.PosModels;
using SelneRia.Loyalty.Manager.Views;

namespace SelneRia.Loyalty.Manager.ViewModels
{
    public class AddDCIncentiveGroupEntryViewModel : ManagerEditorDialogViewModelBase<IncentiveGroupEntryModel>
    {
        public AddDCIncentiveGroupEntryViewModel()
            : this(new AddDCIncentiveGroupEntryView())
        {
        }

        public AddDCIncentiveGroupEntryViewModel(AddDCIncentiveGroupEntryView view)
            : base(view)
        {
            SupportMultipleSelection = true;
        }

        #region Properties

        private ICollectionView departments;
        public ICollectionView Departments
        {
            get
            {
                if (departments == null)
                {
                    departments = CollectionViewSource.GetDefaultView(LoyaltyTransactionModel.GetCollection<DepartmentModel>());
                }

                return departments;
            }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// ItemLookupCode is cleared first. A department then sets only DepartmentCode. A category
        /// sets CategoryCode plus its Parent's code as DepartmentCode, so a category with code C
        /// under department D gives CategoryCode C and DepartmentCode D. Any other item returns
        /// null.
        /// </summary>
        protected override IncentiveGroupEntryModel BuildModel(object selectedItem)
        {
            var model = base.BuildModel(selectedItem);

            model.ItemLookupCode = string.Empty;

            var department = selectedItem as DepartmentModel;
            if (department != null)
            {
                model.DepartmentCode = department.Code;
            }
            else
            {
                var category = selectedItem as CategoryModel;
                if (category == null)
                    return null;

                model.CategoryCode = category.Code;
                model.DepartmentCode = category.Parent.Code;
            }

            return model;
        }

        #endregion
    }
}
