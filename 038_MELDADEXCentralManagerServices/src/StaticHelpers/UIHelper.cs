namespace MELDADEX.Central.Manager.Services.StaticHelpers
{
    using System;
    using System.Timers;

    /// <summary>
    /// Includes helpful methods for delayed execution
    /// </summary>
    public static class UIHelper
    {
        /// <summary>
        /// Causes a defined function to be executed after a timeout period.
        /// </summary>
        /// <param name="milliseconds">Amount of time in ms until timeout </param>
        /// <param name="func">Function to be executed after the timeout period</param>
        public static void SetTimeout(int milliseconds, Action func)
        {
            // System.Timers.Timer raises Elapsed on a thread-pool thread, so func runs off the UI
            // thread.
            var timer = new TimerContainingAction(milliseconds, func);

            timer.Elapsed += _onTimeout;
            timer.Start();
        }

        private static void _onTimeout(object sender, EventArgs arg)
        {
            var timer = (TimerContainingAction)sender;
            // AutoReset is true by default, so the timer is stopped before the action runs to keep
            // it from firing again.
            timer.Stop();
            timer.Action.Invoke();
            timer.Elapsed -= _onTimeout;
        }

        /// <summary>
        /// The timer carries its own action so one static handler can serve every pending timeout.
        /// </summary>
        private class TimerContainingAction : Timer
        {
            public TimerContainingAction(double milliseconds, Action action) : base(milliseconds)
            {
                this.Action = action;
            }

            public Action Action { get; private set; }
        }
    }
}
