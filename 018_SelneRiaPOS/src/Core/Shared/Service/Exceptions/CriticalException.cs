/*
 * Exception for critical failures that carries an AskForSendReport flag. Both shorter constructors
 * set the flag to true, and only the three-argument form lets the caller pass false.
 */
using System;

namespace SelneRia.POS.Core.Shared.Service.Exceptions
{
    public class CriticalException : Exception
    {
        #region Ctor
        public CriticalException(string message)
            : base(message)
        {
            AskForSendReport = true;
        }

        public CriticalException(string message, Exception ex)
            : base(message, ex)
        {
            AskForSendReport = true;
        }

        public CriticalException(string message, Exception ex, bool askForSendReport)
            : base(message, ex)
        {
            AskForSendReport = askForSendReport;
        }
        #endregion Ctor

        public bool AskForSendReport { get; set; }
    }
}
