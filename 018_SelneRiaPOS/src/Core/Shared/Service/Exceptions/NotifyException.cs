/*
 * Exception with the same AskForSendReport flag. Here the message-only constructor leaves the flag
 * false, while the form taking an inner exception sets it true.
 */
using System;


namespace SelneRia.POS.Core.Shared.Service.Exceptions
{
    public class NotifyException : Exception
    {
        #region Ctor
        public NotifyException(string message)
            : base(message)
        {
        }

        public NotifyException(string message, Exception ex)
            : base(message, ex)
        {
            AskForSendReport = true;
        }

        public NotifyException(string message, Exception ex, bool askForSendReport)
            : base(message, ex)
        {
            AskForSendReport = askForSendReport;
        }
        #endregion Ctor

        public bool AskForSendReport { get; set; }
    }
}
