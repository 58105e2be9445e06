/*
 * Holds the tender details that Tender.OnGetParameterValue fills from the resolved tender, each
 * exposed to the receipt as a ParameterValue.
 */
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Receipt.Framework.Models.ReceiptData.Parameter;


namespace SelneRia.POS.Receipt.Models.ReceiptData.Parameter
{
    internal class TenderDescriptor : ParameterBase
    {
        [ParameterValue]
        public bool RequireSig { get; set; }
        [ParameterValue(EnumPrefix = "tender")]
        public AdditionalDetailType TenderType { get; set; }
        [ParameterValue]
        public string Description { get; set; }
        [ParameterValue]
        public string ExchangeRate { get; set; }
        [ParameterValue]
        public string VoucherNumber { get; set; }
        /// <summary>
        /// Tender fills this only for voucher tenders whose voucher item is found.
        /// </summary>
        [ParameterValue]
        public string TenderItemLookupCode { get; set; }

        public TenderDescriptor()
        {
        }
    }
}
