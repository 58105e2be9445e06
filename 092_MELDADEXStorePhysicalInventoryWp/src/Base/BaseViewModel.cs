using System.Collections.ObjectModel;

namespace MELDADEX.Store.PhysicalInventoryWpfDemo.Base
{
    /// <summary>
    /// A view model over a list of T (EntityList) with one selected entry (SelectedItem). It is a POS
    /// view model, so that it can stand as a tab of the sheet.
    /// </summary>
    public abstract class BaseViewModel<T> : SelneRia.POS.Core.Shared.BaseClasses.BaseViewModel
    {
        private T selectedItem;
        private ObservableCollection<T> entityList = new ObservableCollection<T>();

        public T SelectedItem
        {
            get => selectedItem;
            set
            {
                selectedItem = value;
                NotifyPropertyChanged(nameof(SelectedItem));
            }
        }

        public ObservableCollection<T> EntityList
        {
            get => entityList;
            set
            {
                entityList = value;
                NotifyPropertyChanged(nameof(EntityList));
            }
        }

        /// <summary>
        /// Loads the list; the base empties it, and each view model fills it from its data.
        /// </summary>
        public virtual void PopulateAllEntity()
        {
            EntityList = new ObservableCollection<T>();
        }
    }
}
