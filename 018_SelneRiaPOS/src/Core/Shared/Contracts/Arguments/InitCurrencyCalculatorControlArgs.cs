/*
 * Extends InitRHDialogArgument with the tender denominations and a CultureInfo for the currency
 * calculator control; both start as null.
 */
namespace SelneRia.POS.Core.Shared.Contracts.Arguments
{
    using System.Collections.Generic;
    using System.Globalization;
    using SelneRia.POS.Core.Shared.Contracts.Models;

    public class InitCurrencyCalculatorControlArgs : InitRHDialogArgument
    {
        public IEnumerable<ITenderDenominations> TenderDenominations { get; set; }

        public CultureInfo Culture { get; set; }
    }
}
