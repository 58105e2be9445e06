/*
 * Signature for a handler that receives one tender entry and returns nothing.
 */
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Contracts
{
    public delegate void FoodstampEventInvokeCalculatingTaxExemptHandler(ITenderEntry tenderEntry);
}
