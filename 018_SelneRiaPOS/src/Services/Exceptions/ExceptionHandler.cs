/*
 * Sorts exceptions by type: a NotifyException is logged as an error and shown, a CriticalException
 * is logged as fatal, shown and then shuts the application down, and any other exception is only
 * logged unless the caller flags it fatal. Messages reach the user only through the
 * ShowErrorMessage event, so with no subscriber nothing is displayed.
 */
using System;
using System.Windows;
using SelneRia.POS.Core.Shared.Service.Common;
using SelneRia.POS.Core.Shared.Service.Exceptions;
using SelneRia.POS.Core.Shared.Services;
using SelneRia.POS.Core.Shared.Service.Logging;

namespace Services.Exceptions
{
    public class ExceptionHandler : IExceptionHandler, IService
    {
        #region Event Declarations
        public delegate void ErrorPresenter(string message, Exception ex, bool askSendReport);

        public event ErrorPresenter ShowErrorMessage;
        #endregion

        #region Private Fields
        private ILogger _logger;
        private IApplicationController _application;
        #endregion

        #region Constructors
        public ExceptionHandler(ILogger logger, IApplicationController application)
        {
            _logger = logger;
            _application = application;
        }
        #endregion

        #region Methods

        public void ProcessException(Exception ex)
        {
            // Non-fatal by default, so unrecognized exceptions are only logged.
            ProcessException(ex, false);
        }

        public void ProcessException(Exception ex, bool fatal)
        {
            // The type checks come before the fatal flag, so a NotifyException takes this branch
            // even when fatal is true.
            if (ex is NotifyException) // If Exception Handled.
            {
                _logger.Error(ex);
                OnShowErrorMessage(ex.Message, ex, ((NotifyException)ex).AskForSendReport);
            }
            else if (ex is CriticalException)
            {
                _logger.Fatal(ex);
                OnShowErrorMessage(ex.Message, ex, ((CriticalException)ex).AskForSendReport);
                // Shutdown is requested only after the message handlers have returned.
                _application.ShutDownApplication();
            }
            else if (fatal)
            {
                // Fatal exceptions of other types shut the application down without showing any
                // message.
                _logger.Fatal(ex);
                _application.ShutDownApplication();
            }
            else
            {
                _logger.Error(ex);
            }
        }

        public static void ErrorMessage(Exception ex)
        {
        }

        public void OnShowErrorMessage(string message, Exception ex, bool askSendReport)
        {
            if (ShowErrorMessage != null)
            {
                ShowErrorMessage(message, ex, askSendReport);
            }
            else
            {
                // With no subscriber the message is only defaulted to ex.Message and then dropped.
                if (string.IsNullOrEmpty(message))
                {
                    message = ex.Message;
                }
            }
        }
        #endregion

    }
}
