/*
 * Payment record: amount, comment and time, linked by plain int ids to a batch, cashier, store and
 * customer, with no navigation objects.
 */
namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    using BaseClasses;
    using MetaData;

    [InterfaceMetadata("IPayment", "IPayment", "4e6ee8aa-66f2-4a46-99b5-4383988578e5",
        true, false, "Model")]
    public interface IPayment : IModel
    {
        int ID { get; set; }
        int BatchNumber { get; set; }
        int CashierID { get; set; }
        int StoreID { get; set; }
        int CustomerID { get; set; }
        System.DateTime Time { get; set; }
        decimal Amount { get; set; }
        string Comment { get; set; }
    }
}
