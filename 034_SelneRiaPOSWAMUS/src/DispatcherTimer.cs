namespace SelneRia.POS.WAM.US
{
    using System;

    using Action = System.Action;
    using TimeSpan = System.TimeSpan;

    /// <summary>
    /// Holds the Dispatcher timer
    /// </summary>
    internal class DispatcherTimer
    {
        #region Public Properties

        /// <summary>
        /// Gets the interval.
        /// </summary>
        /// <value>
        /// The interval.
        /// </value>
        public TimeSpan Interval { get; internal set; }

        /// <summary>
        /// Gets the tick.
        /// </summary>
        /// <value>
        /// The tick.
        /// </value>
        public Action<object, EventArgs> Tick { get; internal set; }
        #endregion
    }
}
