/*
 * Pairs a category record with a checkbox flag, so a list of categories can be ticked in the UI.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using MELDADEX.Store.Core.EntityFramework.Models;

namespace MELDADEX.Store.PhysicalInventoryWpfDemo.Models
{
    public class CategoryExtendedModel : BaseModel
    {
        public CategoryExtendedModel(CategoryModel categoryModel)
        {
            CategoryModel = categoryModel;
        }
        /// <summary>
        /// Assigned only in the constructor, so the wrapped category cannot be swapped afterwards.
        /// </summary>
        public CategoryModel CategoryModel { get; private set; }

        private bool isChecked;
        public bool IsChecked
        {
            get { return isChecked; }
            set
            {
                isChecked = value;
                // Notification is raised on every assignment, even when the value is unchanged.
                NotifyPropertyChanged("IsChecked");
            }
        }
    }
}
