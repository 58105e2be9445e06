using System;
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace MELDADEX.Framework.Helpers
{
    /// <summary>
    /// Runs a database action again when SQL Server chose it as a deadlock victim (error 1205),
    /// up to the given number of attempts, waiting the given time between them; the action gets
    /// the attempt number (1, 2, ...).
    /// </summary>
    public static class DatabaseHelper
    {
        private const int DeadlockVictim = 1205;

        public static async Task<T> ExecuteWithDeadlockRetryAsync<T>(Func<int, Task<T>> action, int attempts, int delayMilliseconds)
        {
            for (int attempt = 1; ; attempt++)
            {
                try
                {
                    return await action(attempt);
                }
                catch (SqlException ex) when (ex.Number == DeadlockVictim && attempt < attempts)
                {
                    await Task.Delay(delayMilliseconds);
                }
            }
        }
    }
}
