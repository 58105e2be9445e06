using System;
using System.Windows.Interop;
using SelneRia.POS.Core.Shared.Service.Logging;

namespace SelneRia.POS.Core.Shared.Helpers
{
    public static class  ConvertValueHelper
    {
        /// <summary>
        /// Convert value from float to decimal
        /// </summary>
        /// <param name="floatValue"></param>
        /// <returns></returns>
        public static decimal FloatToDecimal(this float floatValue)
        {
            // Converted directly, up to 7 significant digits are kept, so 0.1f becomes
            // 0.1, not 0.100000001490116.
            return (decimal)floatValue;
        }
    }
}
