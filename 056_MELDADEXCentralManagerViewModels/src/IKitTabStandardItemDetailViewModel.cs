/*
 * Declares the kit tab contract on top of IBaseToolbarViewModel and IBaseViewModel. It has an
 * observable KitItems collection, a get-only selected component with a read-write selected id, and
 * RefreshData.
 */
using System.Collections.ObjectModel;

namespace MELDADEX.Central.Manager.ViewModels
{
    public interface IKitTabStandardItemDetailViewModel : IBaseToolbarViewModel, IBaseViewModel
    {
        KitTabViewModel SelectedKitComponent { get; }
        int SelectedKitComponentID { get; set; }
        /// <summary>
        /// ObservableCollection raises notifications when items are added or removed. Replacing the
        /// whole collection through the setter is seen only if the implementer reports it.
        /// </summary>
        ObservableCollection<KitTabViewModel> KitItems { get; set; }
        void RefreshData();
    }
}
