namespace MELDADEX.Store.PhysicalInventoryWpfDemo.ViewModels
{
    public interface IMainViewModel
    {
        /// <summary>
        /// Current status of system. 
        /// If True mean SYSTEM IS BUSYING.
        /// If False mean SYSTEM IS FREEING.
        /// </summary>
        bool IsBusy { get; set; }

        /// <summary>
        /// Last message to show in progress bar.
        /// </summary>
        string BusyMessage { get; set; }

        /// <summary>
        /// Single call that ends the busy state instead of setting IsBusy and BusyMessage
        /// separately.
        /// </summary>
        void ResetBusy();
    }
}
