/*
 * Receipt parameter for a sales rep, filled from an ISalesRep when Build runs OnGetParameterValue,
 * which hands the rep to the Map helper.
 */
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Device.NewReceiptPrinter.Helpers;
using SelneRia.POS.Device.NewReceiptPrinter.Framework.Models.ReceiptData.Parameter;

namespace SelneRia.POS.Device.NewReceiptPrinter.Models.ReceiptData.Parameter
{
    public class EntrySalesrep : ParameterBase
    {
        readonly ISalesRep salesRep;

        public EntrySalesrep(ISalesRep _salesRep)
        {
            this.salesRep = _salesRep;
        }
        /// <summary>
        /// Leaves salesRep null, so Build does nothing and the string properties stay as the caller
        /// assigned them.
        /// </summary>
        public EntrySalesrep()
        {
        }

        /// <summary>
        /// Rates and percentages are kept as strings rather than numbers.
        /// </summary>
        [ParameterValue]
        public string FixedRate { get; set; }

        [ParameterValue]
        public string Name { get; set; }

        [ParameterValue]
        public string PercentOfProfit { get; set; }

        [ParameterValue]
        public string PercentOfSale { get; set; }

        [ParameterValue]
        public string Number { get; set; }

        protected override void OnGetParameterValue()
        {
            if (null != salesRep)
            {
                this.Map(salesRep);
            }
        }
    }
}
