using System.Windows.Threading;

namespace SelneRia.POS.Core.Shared.Extensions
{
    public static class DispatcherExtensions
    {
        /// <summary>
        /// Runs the work already queued on the dispatcher above background priority, then returns.
        /// </summary>
        public static void DoEvents(this Dispatcher dispatcher)
        {
            DispatcherFrame frame = new DispatcherFrame();
            dispatcher.BeginInvoke(DispatcherPriority.Background, new DispatcherOperationCallback(ExitFrame), frame);
            Dispatcher.PushFrame(frame);
        }

        private static object ExitFrame(object frame)
        {
            ((DispatcherFrame)frame).Continue = false;
            return null;
        }
    }
}
