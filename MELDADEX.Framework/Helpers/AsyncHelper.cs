using System;
using System.Threading.Tasks;

namespace MELDADEX.Framework.Helpers
{
    /// <summary>
    /// Runs asynchronous work from synchronous code: on the thread pool, so that the caller's
    /// synchronization context cannot deadlock it, waiting for the result.
    /// </summary>
    public static class AsyncHelper
    {
        public static T RunSync<T>(Func<Task<T>> work)
        {
            return Task.Run(work).GetAwaiter().GetResult();
        }

        public static void RunSync(Func<Task> work)
        {
            Task.Run(work).GetAwaiter().GetResult();
        }

        public static void DelaySync(int milliseconds)
        {
            Task.Delay(milliseconds).GetAwaiter().GetResult();
        }
    }
}
