/*
 * Runs asynchronous delegates synchronously by starting them on the default thread-pool scheduler
 * and blocking until they finish. Because the delegate starts on the thread pool, its awaits do
 * not resume on the caller's synchronization context, which would otherwise deadlock while the
 * caller blocks.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces
{
    public static class ScriptAsyncHelper
    {
        private static readonly TaskFactory MyTaskFactory = new TaskFactory(CancellationToken.None,
            TaskCreationOptions.None, TaskContinuationOptions.None, TaskScheduler.Default);

        public static void RunSync(Func<Task> func)
        {
            // Unwrap turns the Task<Task> from StartNew into the inner task, so the block waits
            // for the whole delegate. GetResult then rethrows the first exception unwrapped rather
            // than as an AggregateException.
            MyTaskFactory.StartNew(func).Unwrap().GetAwaiter().GetResult();
        }

        public static TResult RunSync<TResult>(Func<Task<TResult>> func)
        {
            return MyTaskFactory.StartNew(func).Unwrap().GetAwaiter().GetResult();
        }
    }
}
