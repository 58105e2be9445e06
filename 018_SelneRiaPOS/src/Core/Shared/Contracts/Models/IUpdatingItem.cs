/*
 * Pairs an IItem and an int ID with three double quantities. Unlike the other models it extends
 * neither IModel nor INotifyPropertyChanged, so the contract promises no change events.
 */
using SelneRia.POS.Core.Shared.MetaData;

namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    [InterfaceMetadata("IUpdatingItem", "IUpdatingItem", "53c95c7d-8ad8-4884-a43c-3920c2456037", true, false, "Model")]
    public interface IUpdatingItem
    {
        double Quantity { get; set; }
        double QuantityCommitted { get; set; }
        double BuydownQuantity { get; set; }
        int ID { get; set; }
        IItem Item { get; set; }
    }
}
