using System;

namespace MELDADEX.Framework.Logger
{
    public interface IRMHLogger
    {
        void Info(string message);

        void Error(string message);

        void Error(Exception exception);

        /// <summary>
        /// An event between two parties (hubs, stores): who it comes from, whom it concerns, what
        /// happened.
        /// </summary>
        void Event(object from, object to, string message);
    }
}
