/*
 * Plain holder for the description, code and ReasonEnum type of an entry reason, exposed as
 * receipt values; it has no Build step and no source object.
 */
using SelneRia.POS.Core.Shared.Contracts.Models;
using System;
using SelneRia.POS.Device.NewReceiptPrinter.Framework.Models.ReceiptData.Parameter;
using SelneRia.POS.Device.NewReceiptPrinter.Models.ReceiptData.Parameter.Enums;

namespace SelneRia.POS.Device.NewReceiptPrinter.Models.ReceiptData.Parameter
{
    public class EntryReason
    {
        [ParameterValue]
        public string Description { get; set; }

        [ParameterValue]
        public string Code { get; set; }

        [ParameterValue]
        public ReasonEnum Type { get; set; }
    }
}
