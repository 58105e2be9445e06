/*
 * Connects a barcode scanner through the POS for .NET library once the application reports that it
 * has launched, and turns each decoded scan into an item or customer lookup on the current
 * transaction. The constructor takes the transaction, its view model and the configuration from
 * the shared service provider and subscribes to the launch event. The launch handler finds, opens,
 * claims and enables the configured scanner and attaches its event handlers. The data handler
 * reads the label, passes it to the transaction, then re-arms data events.
 */
using Microsoft.PointOfService;
using SelneRia.POS.Contracts;
using SelneRia.POS.Core.BaseDialogs;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.Contracts.Extensions;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Contracts.ViewModels;
using SelneRia.POS.Core.Shared.Contracts.Views;
using SelneRia.POS.Core.Shared.MetaData;
using SelneRia.POS.Core.Shared.Services;
using SelneRia.POS.Resources;
using System;
using System.ComponentModel.Composition;
using System.Globalization;
using System.Linq;
using System.Windows;

namespace SelneRia.POS.Device.Scanner
{
	/// <summary>
	/// Exported through MEF as an IDevice so that a composition container can discover and create
	/// it.
	/// </summary>
	[Export(typeof(IDevice))]
	[ExtensionMetadata("ScannerService", "ScannerService", "SelneRia", "2571B6B3-3DE6-40B1-AA11-76E41D3ABD63", 1, 0, 0)]
    public class ScannerService : IDevice
    {
        private ITransaction Transaction;
        private ITransactionViewModel TransactionViewModel;
        private IConfiguration Configuration;

        /// <summary>
        /// These stay at their defaults until the launch handler runs with scanning enabled.
        /// </summary>
        private string scannerName;
        private int scannerTimeout;
        /// <summary>
        /// Set only after a matching device instance is created; the data handler reads ScanData,
        /// ScanDataLabel and ScanDataType from it.
        /// </summary>
        private Microsoft.PointOfService.Scanner scanner;

		public string DeviceName { get; set; }
		public bool IsEnabled { get; set; }

        private ServiceProvider _serviceProvider = ServiceProvider.Instance;

        /// <summary>
        /// Each dependency is fetched only if it is registered, so any of the three fields can stay
        /// null; the subscription below dereferences Transaction, so ITransaction must be
        /// registered before this type is created.
        /// </summary>
        public ScannerService()
        {
            if (_serviceProvider.IsRegistered(typeof(ITransaction)))
            {
                Transaction = (ITransaction)_serviceProvider.GetService(typeof(ITransaction));
            }

            if (_serviceProvider.IsRegistered(typeof(ITransactionViewModel)))
            {
                TransactionViewModel = (ITransactionViewModel)_serviceProvider.GetService(typeof(ITransactionViewModel));
            }

            if (_serviceProvider.IsRegistered(typeof(IConfiguration)))
            {
                Configuration = (IConfiguration)_serviceProvider.GetService(typeof(IConfiguration));
            }

            Transaction.TransactionEvent_AppLaunched += Transaction_TransactionEvent_AppLaunched;
        }

        private void Transaction_TransactionEvent_AppLaunched()
        {
            // Scanning is skipped entirely when there is no configuration, no register section, or
            // ScannerEnabled is false.
            if (Configuration != null && Configuration.Register != null && Configuration.Register.ScannerEnabled)
            {
                scannerName = Transaction.Configuration.Register.ScannerName;
                // Timeout in milliseconds passed to Claim.
                scannerTimeout = 1000;

                DeviceName = scannerName;

                try
                {
                    PosExplorer explorer = new PosExplorer();
                    // Enumerates the devices exposed by OPOS and by POS for .NET compatibility
                    // level 1 service objects.
                    DeviceCollection Scanners = explorer.GetDevices(DeviceCompatibilities.OposAndCompatibilityLevel1);
                    DeviceInfo scannerInfo = null;

                    // The first scanner whose service object name or any logical name equals the
                    // configured name, ignoring case, is used, and the search stops there; for
                    // example, a configured name of HandScanner matches a logical name
                    // handscanner.
                    foreach (DeviceInfo d in Scanners) 
                    {
                        if (d.Type.ToLower() == "scanner")
                        {
                            if (d.ServiceObjectName.ToLower() == Transaction.Configuration.Register.ScannerName.ToLower() ||
                                d.LogicalNames.Any(n => n.ToLower() == scannerName.ToLower()))
                            {
                                scannerInfo = d;
                                break;
                            }
                        }                        
                    }

                    if (scannerInfo != null)
                    {
                        // CreateInstance returns a PosCommon, which is cast to Scanner because the
                        // matched device has type scanner.
                        PosCommon pd = (PosCommon)explorer.CreateInstance(scannerInfo);

                        if (pd != null)
                        {
                            scanner = (Microsoft.PointOfService.Scanner)pd;

                            try
                            {
                                // A device must be opened before it can be claimed, and claimed
                                // before DeviceEnabled can be set. A failure here only shows a
                                // warning, and the event setup below still runs.
                                scanner.Open();
                                scanner.Claim(scannerTimeout);
                                scanner.DeviceEnabled = true;                                

                            }
                            catch
                            {
                                SelvaRel.Show("Unable to open the scanner", "Scanner is unavailable", MessageBoxButton.OK, MessageBoxImage.Warning, false);
                            }

                            // If setting the data properties or attaching the handlers throws, the
                            // user is told that the scanner is incompatible and the handler
                            // returns.
                            try
                            {
                                scanner.DataEventEnabled = true;
                                scanner.DecodeData = true;

                                scanner.StatusUpdateEvent += new StatusUpdateEventHandler(Scale_StatusUpdateEvent);
                                scanner.DataEvent += new DataEventHandler(Scale_DataEvent);
                                scanner.DirectIOEvent += new DirectIOEventHandler(Scale_DirectIOEvent);
                                scanner.ErrorEvent += new DeviceErrorEventHandler(Scale_ErrorEvent);

                            }
                            catch (Exception)
                            {
                                SelvaRel.Show(Strings.SCANNER_INCOMPATIBLE_MESSAGE, Strings.SCANNER_INCOMPATIBLE_CAP, MessageBoxButton.OK, MessageBoxImage.Warning, false);
                                return;
                            } 
                        }                        
                    }
                    else
                    {
                        // Reached when no enumerated device matched; the configured name is
                        // formatted into the message.
                        SelvaRel.Show(string.Format(Strings.SCANNER_NOTFOUND_MESSAGE, Transaction.Configuration.Register.ScannerName), Strings.GENERAL_ERROR_CAP, MessageBoxButton.OK, MessageBoxImage.Warning, false);
                    }
                }
                catch
                {
                    // Any exception from enumeration or instance creation ends up here and is
                    // shown as a general OPOS error.
                    SelvaRel.Show(Strings.OPOS_ERROR, Strings.GENERAL_ERROR_CAP, MessageBoxButton.OK, MessageBoxImage.Error, false);
                }
            }
        }

        /// <summary>
        /// A scan is processed only while a transaction view is active and the view model is not
        /// busy; otherwise the data is dropped, but events are still re-enabled below.
        /// </summary>
        private void Scale_DataEvent(object sender, DataEventArgs e)
        {
            if (Transaction.ActiveView is ITransactionView && !TransactionViewModel.IsBusy)
            {
                // Builds a text of the raw byte values, the decoded label and the symbology; for
                // example, raw bytes 49 and 50 give "Raw Data: 49 50 ".
                byte[] m_ScanData = scanner.ScanData;
                string text = "Raw Data: ";

                for (int iIndex = 0; (iIndex < m_ScanData.Length); iIndex++)
                {
                    text += m_ScanData[iIndex].ToString(CultureInfo.CurrentCulture) + " ";
                }

                text += "\r\n";
                text += "Formatted Data: ";

                m_ScanData = scanner.ScanDataLabel;

                for (int iIndex = 0; (iIndex < m_ScanData.Length); iIndex++)
                {
                    text += ((char)m_ScanData[iIndex]).ToString();
                }
                text += "\r\n";

                text += "Symbology: " + scanner.ScanDataType.ToString() + "\r\n";
                text += "\r\n";
                
                // Each byte of the decoded label is widened to a char, so the bytes 48, 49 and 50
                // give "012", which is the value the lookup receives.
                m_ScanData = scanner.ScanDataLabel;
                string UPCA = string.Empty;

                for (int iIndex = 0; (iIndex < m_ScanData.Length); iIndex++)
                {
                    UPCA += ((char)m_ScanData[iIndex]).ToString();
                }

                Transaction.Transaction_LookupItemOrCustomer(UPCA);
            }

            // DataEventEnabled becomes false once a data event is delivered, so it is set again
            // here to receive the next scan.
            scanner.DataEventEnabled = true;
        }

        /// <summary>
        /// Direct IO, error and status update events are subscribed to, but their handlers take no
        /// action.
        /// </summary>
        private void Scale_DirectIOEvent(object sender, DirectIOEventArgs e)
        {
            
        }

        private void Scale_ErrorEvent(object sender, DeviceErrorEventArgs e)
        {
            
        }

        private void Scale_StatusUpdateEvent(object sender, StatusUpdateEventArgs e)
        {
            
        }
    }
}
