using System.ComponentModel;

namespace MELDADEX.APP.DB
{
    /// <summary>
    /// The background worker that a long database write reports its progress to and is cancelled through.
    /// </summary>
    public class DatabaseWorker
    {
        public DatabaseWorker(BackgroundWorker worker)
        {
            Worker = worker;
        }

        public BackgroundWorker Worker { get; }
    }
}
