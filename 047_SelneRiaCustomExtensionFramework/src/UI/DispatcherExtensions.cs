/*
 * DoEvents runs a nested dispatcher loop until work queued above Background priority has been
 * processed. ExitFrame, queued at Background priority, ends that loop.
 */
using System.Windows.Threading;

namespace SelneRia.CustomExtension.Framework.UI
{
    public static class DispatcherExtensions
    {
        public static void DoEvents(this Dispatcher dispatcher)
        {
            DispatcherFrame frame = new DispatcherFrame();
            dispatcher.BeginInvoke(DispatcherPriority.Background, new DispatcherOperationCallback(ExitFrame), frame);
            Dispatcher.PushFrame(frame);
        }

        /// <summary>
        /// Clearing Continue makes PushFrame return.
        /// </summary>
        public static object ExitFrame(object f)
        {
            ((DispatcherFrame)f).Continue = false;

            return null;
        }
    }

}
