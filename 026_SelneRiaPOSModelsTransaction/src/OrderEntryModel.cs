/*
 * Holds one line of an order: the item, its prices and cost, quantities, tax entries, reason codes
 * and links to the item, sales rep and transaction item. It is a property bag with no logic except
 * ExtendedDescription. That property has no field of its own and goes through the base class's
 * extended-property store under the key "ExtendedDescription".
 */
namespace SelneRia.POS.Models.Transaction
{
    using SelneRia.POS.Core.Shared.BaseClasses;
    using SelneRia.POS.Core.Shared.Contracts.Models;
    using SelneRia.POS.Core.Shared.Enumerations;
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel.DataAnnotations;

    public class OrderEntryModel : BaseExtendableModel<IOrderEntryExt>, IOrderEntry
    {
        public decimal Cost { get; set; }

        public int StoreID { get; set; }

        /// <summary>
        /// [Key] marks ID as the entity key for data-annotation consumers.
        /// </summary>
        [Key]
        public int ID { get; set; }

        public int OrderID { get; set; }

        public int ItemID { get; set; }

        public decimal FullPrice { get; set; }

        public decimal BasePrice { get; set; }

        public PriceSource PriceSource { get; set; }

        public decimal Price { get; set; }

        public double QuantityOnOrder { get; set; }

        public int SalesRepID { get; set; }

        /// <summary>
        /// Taxable is an int here, while OrderModel uses a bool.
        /// </summary>
        public int Taxable { get; set; }

        public int DetailID { get; set; }

        public string Description { get; set; }

        public double QuantityRTD { get; set; }

        public DateTime LastUpdated { get; set; }

        public string Comment { get; set; }

        public int DiscountReasonCodeID { get; set; }

        public int ReturnReasonCodeID { get; set; }

        public int TaxChangeReasonCodeID { get; set; }

        public DateTime? TransactionTime { get; set; }

        public bool IsAddMoney { get; set; }

        public int VoucherID { get; set; }

        /// <summary>
        /// Nothing here keeps these reference objects in step with their matching ID properties, so
        /// a caller must set both.
        /// </summary>
        public IReasonCode DiscountReasonCode { get; set; }

        public IReasonCode ReturnReasonCode { get; set; }

        public IReasonCode TaxChangeReason { get; set; }

        public ISalesRep SalesRep { get; set; }

        public IItem Item { get; set; }

        /// <summary>
        /// With no initializer, this collection is null until something assigns it.
        /// </summary>
        public ObservableCollection<ITaxEntry> TaxEntryCollection { get; set; }

        public bool IsRecallWorkOrder { get; set; }

        public ITransactionItem TransactionItem { get; set; }

        public string ExtendedDescription
        {
            // The getter and setter must use the same key string, or they would read and write
            // different entries.
            get => GetExtendedProperty("ExtendedDescription");
            set => SetExtendedProperty("ExtendedDescription", value);
        }
    }
}
