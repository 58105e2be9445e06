using System.Collections.ObjectModel;
using MELDADEX.Central.Models;

namespace MELDADEX.Central.Manager.ViewModels
{
    /// <summary>
    /// A shipping carrier's service context: the service edited and the carrier's services.
    /// </summary>
    public class ShippingServiceDetailContext : DetailContext
    {
        public ShippingServiceModel Model { get; set; }
        public ObservableCollection<ShippingServiceModel> Models { get; set; } = new ObservableCollection<ShippingServiceModel>();
    }
}
