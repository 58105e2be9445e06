using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace SelneRia.POS.Models.Transaction.TransactionEvents
{
    /// <summary>
    /// Raises the transaction's events: each subscriber of the delegate is called in turn with the
    /// given arguments, and an exception thrown by a subscriber reaches the caller unwrapped.
    /// </summary>
    public static class EventExtension
    {
        public static void RaiseEvent(this Delegate handler, params object[] args)
        {
            if (handler == null)
            {
                return;
            }

            foreach (var subscriber in handler.GetInvocationList())
            {
                try
                {
                    subscriber.DynamicInvoke(args);
                }
                catch (TargetInvocationException ex) when (ex.InnerException != null)
                {
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                }
            }
        }

        /// <summary>
        /// Returns true when a subscriber cancelled (set Cancel on the CancelEventArgs among the
        /// arguments).
        /// </summary>
        public static bool RaiseCancelableEvent(this Delegate handler, params object[] args)
        {
            RaiseEvent(handler, args);
            var cancelEventArgs = args.OfType<CancelEventArgs>().FirstOrDefault();
            return cancelEventArgs != null && cancelEventArgs.Cancel;
        }
    }
}
