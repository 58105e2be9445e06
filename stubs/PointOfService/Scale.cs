// Stand-in for Microsoft.PointOfService (POS for .NET): a simulated scale. The weight on its platter, in
// kilograms, is the value of the environment variable POINTOFSERVICE_SCALE_WEIGHT (unset: nothing on
// it). A read gives that weight; an empty platter gives zero where zero weights are valid, and otherwise
// times out as a scale does that waits for goods.
using System;
using System.Globalization;
using System.Threading;

namespace Microsoft.PointOfService
{
    public enum WeightUnit
    {
        Gram,
        Kilogram,
        Ounce,
        Pound
    }

    public class Scale : PosCommon
    {
        public Scale(DeviceInfo device) : base(device)
        {
        }

        public bool AsyncMode { get; set; }

        public bool ZeroValid { get; set; }

        public WeightUnit WeightUnit => WeightUnit.Kilogram;

        /// <summary>
        /// The empty platter weighs zero, a valid reading only where ZeroValid is set. In async mode
        /// the reading (in thousandths of the unit) or the timeout comes as a data or error event,
        /// and the call itself returns zero.
        /// </summary>
        public decimal ReadWeight(int timeout)
        {
            CheckEnabled();
            string platter = Environment.GetEnvironmentVariable("POINTOFSERVICE_SCALE_WEIGHT");
            decimal weight = string.IsNullOrEmpty(platter) ? 0m : decimal.Parse(platter, CultureInfo.InvariantCulture);
            if (AsyncMode)
            {
                if (weight != 0m || ZeroValid)
                    QueueEvent(new DataEventArgs((int)(weight * 1000)));
                else
                    QueueEvent(new DeviceErrorEventArgs(ErrorCode.Timeout, 0));
                return 0m;
            }

            if (weight == 0m && !ZeroValid)
            {
                Thread.Sleep(timeout);
                throw new PosControlException("No stable weight within " + timeout + " ms.", ErrorCode.Timeout);
            }
            return weight;
        }
    }
}
