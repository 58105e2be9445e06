/*
 * Backs the count-date dialog for one count. CountTime starts at the moment the dialog model is
 * built. OK writes that time into every row of the count and closes with true, while Cancel closes
 * with null and leaves the rows as they were.
 */
using MELDADEX.Store.Core.EntityFramework.Extensions;
using SelneRia.POS.Core.Shared.Commands;
using System;
using System.Windows.Input;

namespace MELDADEX.Store.PhysicalInventoryWpfDemo.ViewModels.PhysicalInventory
{
    /// <summary>
    /// The count-date window of a count: OK gives every row of the count the chosen count time.
    /// </summary>
    public class CountDateViewModel : SelneRia.POS.Core.Shared.BaseClasses.BaseViewModel
    {
        /// <summary>
        /// This is the count whose rows OK overwrites. It is fixed at construction, so each dialog
        /// applies to one count only.
        /// </summary>
        private readonly PhysicalInventoryCountViewModel physicalInventoryCountViewModel;
        private RelayCommand okCommand;
        private RelayCommand cancelCommand;

        public event EventHandler<object> RequestClose;

        public CountDateViewModel(PhysicalInventoryCountViewModel physicalInventoryCountViewModel)
        {
            this.physicalInventoryCountViewModel = physicalInventoryCountViewModel;
        }

        /// <summary>
        /// The value is taken from DateTime.Now when the view model is built, so it includes the
        /// time of day, unlike the Today date used when creating a count.
        /// </summary>
        public DateTime CountTime { get; set; } = DateTime.Now;

        public ICommand OkCommand => okCommand ?? (okCommand = new RelayCommand(ExecuteOkCommand));

        public ICommand CancelCommand => cancelCommand ?? (cancelCommand = new RelayCommand(p => RequestClose?.Invoke(this, null)));

        /// <summary>
        /// Each, from the EntityFramework extensions, sets CountTime on every row, including rows
        /// that already had their own time. An empty count changes nothing but still closes with
        /// true.
        /// </summary>
        private void ExecuteOkCommand(object parameter)
        {
            physicalInventoryCountViewModel.PhysicalInventoryCountCollection.Each(x => x.CountTime = CountTime);
            RequestClose?.Invoke(this, true);
        }
    }
}
