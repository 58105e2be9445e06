/*
 * Pairs a department record with a checkbox flag, so a list of departments can be ticked in the
 * UI.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using MELDADEX.Store.Core.EntityFramework.Models;

namespace MELDADEX.Store.PhysicalInventoryWpfDemo.Models
{
    public class DepartmentExtendedModel : BaseModel
    {
        public DepartmentExtendedModel(DepartmentModel departmentModel)
        {
            DepartmentModel = departmentModel;
        }
        /// <summary>
        /// Assigned only in the constructor, so the wrapped department cannot be replaced
        /// afterwards.
        /// </summary>
        public DepartmentModel DepartmentModel { get; private set; }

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
