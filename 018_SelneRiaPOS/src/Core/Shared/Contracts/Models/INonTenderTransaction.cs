/*
 * Describes a store transaction that carries no tender: when and by which cashier it was recorded,
 * in which store and batch, its transaction type, a free comment and a reason code id.
 */
namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    using BaseClasses;
    using Enumerations;
    using MetaData;

    [InterfaceMetadata("INonTenderTransaction",
                       "INonTenderTransaction",
                       "C62C8FA7-AC38-4142-AFB9-52BDE8D8A7B5",
                       true,
                       false,
                       "Model")]
    public interface INonTenderTransaction : IModel
    {
        int ID { get; set; }
        int StoreID { get; set; }
        TransactionType TransactionType { get; set; }
        int BatchNumber { get; set; }
        System.DateTime Time { get; set; }
        int CashierID { get; set; }
        string Comment { get; set; }
        int ReasonCodeID { get; set; }
    }
}
