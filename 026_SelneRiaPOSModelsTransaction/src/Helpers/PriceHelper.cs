using System;

namespace SelneRia.POS.Models.Transaction.Helpers
{
    /// <summary>
    /// Price arithmetic of the sale lines, at the currency's number of decimals.
    /// </summary>
    public static class PriceHelper
    {
        public static decimal Round(decimal price)
        {
            return Math.Round(price, GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// The unit price that gives extendedPrice for quantity; with no quantity the extended
        /// price itself.
        /// </summary>
        public static decimal CalculatePriceByQuantityAndExtendedPrice(double quantity, decimal extendedPrice)
        {
            return quantity == 0 ? extendedPrice : extendedPrice / (decimal)quantity;
        }
    }
}
