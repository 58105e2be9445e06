/*
 * Describes one transfer order line with quantities, costs, tax and stock details. Only UnitAmount
 * and Extended are computed. Both apply LineDiscRate as a percentage and round to the current
 * thread culture's currency decimal digits. The class does not derive from SynchronizableModel and
 * raises no notifications.
 */
using System;
using System.Threading;
using MELDADEX.Central.Models.Enums;

namespace MELDADEX.Central.Models.TransferOrders
{
    public class TransferOrderEntryModel
    {
        public int ID { get; set; }

        public int LineNumber { get; set; }

        public string Department { get; set; }

        public string Category { get; set; }

        public OrderLineType LineType { get; set; }

        public string Code { get; set; }

        public OrderEntryType EntryType { get; set; }

        public int EntryID { get; set; }

        public string OrderNumber { get; set; }

        public string Description { get; set; }

        public int UOMID { get; set; }

        public string UOMName { get; set; }

        public double Quantity { get; set; }

        public double QtyReceived { get; set; }

        public double QtyToReceive { get; set; }

        public decimal UnitCost { get; set; }

        public decimal UnitAmount
        {
            // With 2 currency digits, UnitCost 10.00 and LineDiscRate 15 give 10 - 1.5 = 8.50.
            // Decimal Math.Round sends halves to even, so 8.125 becomes 8.12.
            get { return Math.Round((UnitCost - (UnitCost)*LineDiscRate/100), Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalDigits); }
        }

        public decimal LineDiscRate { get; set; }

        public bool BIDPrice { get; set; }

        public int ItemTaxID { get; set; }

        public string TaxCode { get; set; }

        public int ItemType { get; set; }

        public decimal Price { get; set; }

        public decimal Extended
        {
            // Quantity is a double cast to decimal before multiplying, and a NaN or out-of-range
            // double makes that cast throw. Quantity 3, UnitCost 10.00 and LineDiscRate 15 give 30
            // - 4.5 = 25.50.
            get { return Math.Round(((decimal)Quantity*UnitCost)-((decimal)Quantity*UnitCost)*LineDiscRate/100, Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalDigits); }
        }

        public decimal ItemQtyOnHand { get; set; }

        public decimal ItemQtyCommitted { get; set; }

        public decimal TaxRate { get; set; }
    }
}
