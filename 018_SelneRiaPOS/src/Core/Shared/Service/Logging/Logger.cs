/*
 * Static front for logging. Each call goes to the ILogger registered with ServiceProvider, may be
 * shown through IExceptionGUI when that is registered, and may be sent to Exceptionless when
 * RHSettings.OnlineErrorReporting is on. When no ILogger is registered, the Write methods and
 * Fatal throw the exception, or a new Exception built from the message, back to the caller.
 * Init_ExceptionlessClient hooks the default client. Its filter and the separate, lazily built
 * feature-usage client both attach store, register and cashier details read through Transaction.
 * The diagnostic helpers build multi-line reports and log them without a popup.
 */
namespace SelneRia.POS.Core.Shared.Service.Logging
{
    #region Namespaces
    using System;
    using global::Exceptionless;

    using Model;
    using Services;
    using Helpers;
    using System.Diagnostics;
    using Contracts.Models;
    using RequestModels;

    #endregion

    public class Logger
    {
        #region Private Members

        /// <summary>
        /// Second client, used only for feature-usage events. It stays null until
        /// SubmitExceptionlessForTrackingPOSFeature first needs it.
        /// </summary>
        static ExceptionlessClient exceptionlessClientForTrackingPOSFeature;

        /// <summary>
        /// Cache behind the Transaction property. It is public, so it can also be set directly, and
        /// once it holds a value no further lookup is made.
        /// </summary>
        public static ITransaction transaction = null;
        #endregion Private Members

        #region Methods
         /// <summary>
         /// Does nothing unless online error reporting is on at the time of the call. When it is,
         /// this sets the key, registers the default client through the WPF extensions and adds the
         /// filter below.
         /// </summary>
         public static void Init_ExceptionlessClient()
        {

            if (RHSettings.OnlineErrorReporting)
            {
                ExceptionlessClient.Default.Configuration.ApiKey = "YOUR_EXCEPTIONLESS_API_KEY";
                ExceptionlessWpfExtensions.Register(ExceptionlessClient.Default, false);
                ExceptionlessClient.Default.SubmittingEvent += OnSubmittingEvent;
            }
            
        }
         /// <summary>
         /// Runs before each event of the default client is sent; setting e.Cancel drops the event.
         /// </summary>
         private static void OnSubmittingEvent(object sender, EventSubmittingEventArgs e)
         {
             // Ignore not found and 401 errors.
             if (!e.IsUnhandledError)
                 return;

             // Only unhandled errors get past the check above. Other events are sent as they are,
             // without ExtendedData.
             if (e.Event.IsNotFound())
             {
                 e.Cancel = true;
                 return;
             }

             // An unhandled error event that carries no error data is sent unchanged.
             Exceptionless.Models.Data.Error error = e.Event.GetError();
             if (error == null)
                 return;

             // Errors with code "401", or of type HttpRequestValidationException, are dropped just
             // like not-found events.
             if (error.Code == "401" || error.Type == "System.Web.HttpRequestValidationException")
             {
                 e.Cancel = true;
                 return;
             }


             // Transaction, its Configuration and its Register are read without null checks, so
             // they must be available here. Only Cashier is tested, and "0" is used when it is
             // absent.
             ExtendedLogDataModel extendedError = new ExtendedLogDataModel()
             {

                 StoreName = Logger.Transaction.Configuration.StoreName,
                 StoreId = Logger.Transaction.Configuration.StoreID,
                 CustomerNumber = Transaction.License_CustomerNumber,
                 RegisterNumber = Transaction.Configuration.Register.Number,
                 DatabaseName = RHSettingsBase.DatabaseName,
                 CashierNumber = Transaction.Cashier != null ? Transaction.Cashier.Number : "0",

             };

             // Stored under the "ExtendedData" key and serialised to a depth of two levels.
             e.Event.AddObject(extendedError, "ExtendedData", 2);

         }
         /// <summary>
         /// Looked up from ServiceProvider on each read until an ITransaction is registered, then
         /// cached in transaction. Before that it returns null.
         /// </summary>
         public static ITransaction Transaction
         {
             get
             {
                 if (transaction == null)
                     if (ServiceProvider.Instance.IsRegistered(typeof(ITransaction)))
                         transaction = (ITransaction)ServiceProvider.Instance.GetService(typeof(ITransaction));

                 return transaction;
             }
         }

         /// <summary>
         /// Order: write to the log, show the exception if a GUI service exists, then submit it
         /// online. With no ILogger the exception is rethrown to the caller and none of these steps
         /// run.
         /// </summary>
         public static void WriteException( Exception ex)
         {
             if (ServiceProvider.Instance.IsRegistered<ILogger>())
             {
                 ServiceProvider.Instance.GetService<ILogger>().Error(ex);
                   if (ServiceProvider.Instance.IsRegistered(typeof(Service.Exceptions.IExceptionGUI)))
                     ServiceProvider.Instance.GetService<Service.Exceptions.IExceptionGUI>().PopException(ex, true);

                   SubmitExceptionless(ex);
                 
                                                  

             }
             else
                           throw ex;
         }

         /// <summary>
         /// Same path as WriteException, for a text message. The message is wrapped in a new
         /// Exception for the online report.
         /// </summary>
         public static void WriteError(string message)
         {
             if (ServiceProvider.Instance.IsRegistered<ILogger>())
             {
                 ServiceProvider.Instance.GetService<ILogger>().Error(message);
                 if (ServiceProvider.Instance.IsRegistered(typeof(Service.Exceptions.IExceptionGUI)))
                     ServiceProvider.Instance.GetService<Service.Exceptions.IExceptionGUI>().PopError(message, true);


                   SubmitExceptionless(new Exception(message));

             }
             else
                 throw new Exception(message);
         }

         /// <summary>
         /// Logs and optionally submits, but never shows a popup. Passing logToExceptionless as
         /// false keeps the entry local.
         /// </summary>
         public static void WriteErrorWithoutPopError(string message, bool logToExceptionless = true)
         {
             if (ServiceProvider.Instance.IsRegistered<ILogger>())
             {
                 ServiceProvider.Instance.GetService<ILogger>().Error(message);
                 if (logToExceptionless)
                     SubmitExceptionless(new Exception(message));
             }
             else
                 throw new Exception(message);
         }

         /// <summary>
         /// Exception overload of the method above, following the same popup-free path.
         /// </summary>
         public static void WriteErrorWithoutPopError(Exception ex, bool logToExceptionless = true)
         {
             if (ServiceProvider.Instance.IsRegistered<ILogger>())
             {
                 ServiceProvider.Instance.GetService<ILogger>().Error(ex);
                 if (logToExceptionless)
                     SubmitExceptionless(ex);
             }
             else
                 throw ex;
         }

         /// <summary>
         /// Logged at Info level and shown as a message, but never submitted online.
         /// </summary>
         public static void WriteMessage(string message)
         {
             if (ServiceProvider.Instance.IsRegistered<ILogger>())
             {
                 ServiceProvider.Instance.GetService<ILogger>().Info(message);
                 if (ServiceProvider.Instance.IsRegistered(typeof(Service.Exceptions.IExceptionGUI)))
                     ServiceProvider.Instance.GetService<Service.Exceptions.IExceptionGUI>().PopMessage(message, false);

             }
             else
                 throw new Exception(message);
         }

         /// <summary>
         /// The log gets detail.ToString(), while the GUI receives the RHException itself; it is
         /// also submitted as an exception.
         /// </summary>
         public static void WriteRHException(RHException detail)
         {
             if (ServiceProvider.Instance.IsRegistered<ILogger>())
             {
                 ServiceProvider.Instance.GetService<ILogger>().Error(detail.ToString());

                 if (ServiceProvider.Instance.IsRegistered(typeof(Service.Exceptions.IExceptionGUI)))
                     ServiceProvider.Instance.GetService<Service.Exceptions.IExceptionGUI>().PopRHException(detail);
                   SubmitExceptionless(detail);

             }
             else
                 throw detail;
         }

         /// <summary>
         /// Like WriteMessage(string), except the popup also needs bPop to be true. The &amp;
         /// operator evaluates both sides, so the registration check runs even when bPop is false.
         /// </summary>
         public static void WriteMessage(string message, bool bPop)
         {
             if (ServiceProvider.Instance.IsRegistered<ILogger>())
             {
                 ServiceProvider.Instance.GetService<ILogger>().Info(message);
                 if (ServiceProvider.Instance.IsRegistered(typeof(Service.Exceptions.IExceptionGUI)) & bPop)
                     ServiceProvider.Instance.GetService<Service.Exceptions.IExceptionGUI>().PopMessage(message, false);

             }
             else
                 throw new Exception(message);
         }

         /// <summary>
         /// Logged at Fatal level; otherwise handled the same way as WriteException.
         /// </summary>
         public static void Fatal(Exception ex)
         {
             if (ServiceProvider.Instance.IsRegistered<ILogger>())
             {
                 ServiceProvider.Instance.GetService<ILogger>().Fatal(ex);

                 if (ServiceProvider.Instance.IsRegistered(typeof(Service.Exceptions.IExceptionGUI)) )
                     ServiceProvider.Instance.GetService<Service.Exceptions.IExceptionGUI>().PopException(ex, true);
                 SubmitExceptionless(ex);

             }
             else
                 throw ex;
         }

         /// <summary>
         /// Prefixes the module name: for example "Sync" and "done" become "[Sync] | done". There
         /// is no popup and no online report, and without an ILogger only the message, not the
         /// module, is thrown.
         /// </summary>
         public static void WriteDebug(string moduleName, string message)
         {
             if (ServiceProvider.Instance.IsRegistered<ILogger>())
             {
                 string module = "[" + moduleName + "] | " + message;
                 ServiceProvider.Instance.GetService<ILogger>().Debug(module);


             }
             else
                 throw new Exception(message);
         }

        /// <summary>
        /// Does nothing while online reporting is off. The error paths call it after the local log
        /// entry has been written.
        /// </summary>
        public static void SubmitExceptionless(Exception ex)
        {
            if (RHSettings.OnlineErrorReporting)
            {
                ex.ToExceptionless().Submit();
                // Processes the queue right away, so the event is sent without waiting.
                ExceptionlessClient.Default.ProcessQueue();
            }
        }

        /// <summary>
        /// Builds the feature client on first use. Unlike the error paths, this does not check the
        /// OnlineErrorReporting switch.
        /// </summary>
        public static void SubmitExceptionlessForTrackingPOSFeature(string featureName)
        {
            if (exceptionlessClientForTrackingPOSFeature == null)
                Init_ExceptionlessClientForTrackingPOSFeature();

            exceptionlessClientForTrackingPOSFeature.SubmitFeatureUsage(featureName);

        }

      
        /// <summary>
        /// A client separate from the default one, with its own API key. Its filter only enriches
        /// events and never cancels them.
        /// </summary>
        public static void Init_ExceptionlessClientForTrackingPOSFeature()
        {
            exceptionlessClientForTrackingPOSFeature = new ExceptionlessClient(c =>
             {
                 c.ApiKey = "YOUR_FEATURE_USAGE_API_KEY";
             });

            exceptionlessClientForTrackingPOSFeature.Register(false);
            exceptionlessClientForTrackingPOSFeature.SubmittingEvent += OnSubmittingEventFeatureUsage;
        }
        /// <summary>
        /// Only events of type "usage" get ExtendedData, with the same Transaction preconditions as
        /// the error filter.
        /// </summary>
        private static void OnSubmittingEventFeatureUsage(object sender, EventSubmittingEventArgs e)
        {

            if (e.Event.Type.Equals("usage"))
            {
                ExtendedLogDataModel extendedError = new ExtendedLogDataModel()
                {
                    StoreName = Logger.Transaction.Configuration.StoreName,
                    StoreId = Logger.Transaction.Configuration.StoreID,
                    CustomerNumber = Transaction.License_CustomerNumber,
                    RegisterNumber = Transaction.Configuration.Register.Number,
                    DatabaseName = RHSettingsBase.DatabaseName,
                    CashierNumber = Transaction.Cashier != null ? Transaction.Cashier.Number : "0",
                };
                e.Event.AddObject(extendedError, "ExtendedData", 2);
            }
        }
         #endregion Methods

        /// <summary>
        /// Builds a report with the timestamp and thread, plus, when given, the elapsed time, SQL
        /// text, parameters and a masked connection string, followed by the exception. It is logged
        /// without a popup and submitted online. If building or logging fails, a one-line fallback
        /// is logged instead; with no ILogger that fallback throws to the caller.
        /// </summary>
        public static void WriteSqlTimeoutDiagnostic(Exception ex, string commandText = null, object parameters = null, long? executionTimeMs = null, string connectionString = null)
        {
            try
            {
                var diagnosticInfo = new System.Text.StringBuilder();
                diagnosticInfo.AppendLine("[SQL TIMEOUT DIAGNOSTIC]");
                diagnosticInfo.AppendLine($"Timestamp: {DateTime.Now:yyyy-MM-dd HH:mm:ss.fff}");
                diagnosticInfo.AppendLine($"Thread ID: {System.Threading.Thread.CurrentThread.ManagedThreadId}");
                diagnosticInfo.AppendLine($"Thread Name: {System.Threading.Thread.CurrentThread.Name ?? "Unnamed"}");
                
                if (executionTimeMs.HasValue)
                {
                    diagnosticInfo.AppendLine($"Execution Time Before Timeout: {executionTimeMs.Value} ms");
                }
                
                if (!string.IsNullOrEmpty(commandText))
                {
                    diagnosticInfo.AppendLine($"SQL Command Text: {commandText}");
                }
                
                if (parameters != null)
                {
                    // The parameters object is written through its ToString().
                    diagnosticInfo.AppendLine($"SQL Parameters: {parameters}");
                }
                
                if (!string.IsNullOrEmpty(connectionString))
                {
                    // Sanitize connection string to hide sensitive info
                    var sanitizedConnString = SanitizeConnectionString(connectionString);
                    diagnosticInfo.AppendLine($"Connection String: {sanitizedConnString}");
                }
                
                // The full exception text, including the stack trace, goes last.
                diagnosticInfo.AppendLine($"Original Exception: {ex}");

                // Use the most appropriate logging method
                WriteErrorWithoutPopError($"[SQL TIMEOUT LOGGING] {diagnosticInfo}");
            }
            catch (Exception logEx)
            {
                // Fallback if there are issues with logging
                WriteErrorWithoutPopError($"[SQL TIMEOUT] Failed to write diagnostic info: {logEx.Message}. Original exception: {ex}");
            }
        }

        /// <summary>
        /// Logs how long an operation took. Above 100 ms it is written as an error that stays
        /// local; otherwise it is written as a debug line under the module "Performance".
        /// </summary>
        public static void WritePerformanceDiagnostic(string operationName, long elapsedMs, string additionalContext = null)
        {
            try
            {
                var diagnosticInfo = new System.Text.StringBuilder();
                diagnosticInfo.AppendLine($"[PERFORMANCE DIAGNOSTIC] {operationName}");
                diagnosticInfo.AppendLine($"Timestamp: {DateTime.Now:yyyy-MM-dd HH:mm:ss.fff}");
                diagnosticInfo.AppendLine($"Elapsed Time: {elapsedMs} ms");
                diagnosticInfo.AppendLine($"Thread ID: {System.Threading.Thread.CurrentThread.ManagedThreadId}");
                
                if (!string.IsNullOrEmpty(additionalContext))
                {
                    diagnosticInfo.AppendLine($"Additional Context: {additionalContext}");
                }

                // Log to file for any performance issues > 100ms to identify slow operations
                if (elapsedMs > 100)
                {
                    // For example, 150 ms lands here as a warning, while exactly 100 ms goes to
                    // WriteDebug.
                    WriteErrorWithoutPopError($"[PERFORMANCE WARNING] {diagnosticInfo}", logToExceptionless: false);
                }
                else
                {
                    WriteDebug("Performance", diagnosticInfo.ToString());
                }
            }
            catch (Exception ex)
            {
                WriteErrorWithoutPopError($"[PERFORMANCE DIAGNOSTIC] Failed to write performance info: {ex.Message}", logToExceptionless: false);
            }
        }

        /// <summary>
        /// Masks the value after each password= or pwd= key up to the next semicolon, ignoring case
        /// and any spaces around '='. For example, "Server=s;Pwd = abc;" becomes
        /// "Server=s;Pwd=***HIDDEN***;", keeping the key as written. Null or empty input is
        /// returned as it is.
        /// </summary>
        private static string SanitizeConnectionString(string connectionString)
        {
            if (string.IsNullOrEmpty(connectionString))
                return connectionString;

            try
            {
                // Replace sensitive information with placeholders
                return System.Text.RegularExpressions.Regex.Replace(
                    connectionString,
                    @"(password|pwd)\s*=\s*[^;]*", 
                    "$1=***HIDDEN***",
                    System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            }
            catch
            {
                // If sanitization fails, return a generic message
                return "***FAILED_TO_SANITIZE***";
            }
        }

       
    }

    
}
