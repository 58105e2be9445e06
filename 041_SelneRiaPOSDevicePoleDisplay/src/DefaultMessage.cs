namespace SelneRia.POS.Device.PoleDisplay
{
    /// <summary>
    ///     Structure, representing default lines.
    /// </summary>
    public class DefaultMessage
    {
        public PoleLine FirstLine
        {
            get; set;
        }

        public PoleLine SecondLine
        {
            get; set;
        }
    }

    /// <summary>
    ///     Structure, representing single default line.
    /// </summary>
    public struct PoleLine
    {
        /// <summary>
        ///     Message text;
        /// </summary>
        public string Message
        {
            get; set;
        }

        /// <summary>
        ///     Message effect.
        /// </summary>
        public PoleEffects Effect
        {
            get;
            set;
        }

        /// <summary>
        ///     Delay time.
        /// </summary>
        public int Timing
        {
            // Scroll interval in 50 ms worker steps; 0 never scrolls.
            get;
            set;
        }

        /// <summary>
        ///     Is message Date/Time any combination?
        /// </summary>
        public bool IsDateTime
        {
            get;
            set;
        }

        /// <summary>
        ///     Line number on Pole Display.
        /// </summary>
        public int Row
        {
            // 0 is the top row, 1 the bottom.
            get;
            set;
        }
    }
}
