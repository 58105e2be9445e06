using MELDADEX.Central.Models;

namespace MELDADEX.Central.Manager.Interfaces.Data.ShippingCarriers
{
    /// <summary>
    /// Writes shipping carriers (the ShippingCarrier table).
    /// </summary>
    public interface IShippingCarrierCommand : ICommands<ShippingCarrierModel>
    {
    }
}
