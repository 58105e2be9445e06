using System;

namespace SelneRia.POS.Core.Shared.Helpers
{
    public static class POSValueHelper
    {
        ///<summary>
        /// http://www.blackbeltcoder.com/Articles/strings/rounding-to-the-nearest-defined-interval
        /// Rounds valueToRound up or down to nearest roundto. For example, roundto = .10
        /// values ending in 4 cents or less are rounded down, and values ending in 5 or
        /// more are rounded up. If valueToRound is exactly halfway between two values,
        /// it is rounded up
        ///</summary>
        ///<param name="valueToRound">original value</param>
        ///<param name="roundto">the nearest value to round</param>
        ///<returns>rounded value</returns>
        public static decimal RoundToNearest(decimal valueToRound, decimal roundto)
        {
            // A roundto of 0 would divide by zero, so the value is returned unchanged.
            if (roundto == 0) { return valueToRound; }
            // 1.25 to 0.10 gives 12.5, which rounds to 13, giving 1.30. Halves round away from
            // zero, so -1.25 gives -1.30.
            return Math.Round(valueToRound / roundto, MidpointRounding.AwayFromZero) * roundto;
        }
    }
}
