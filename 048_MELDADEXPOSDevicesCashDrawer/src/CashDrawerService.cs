/*
 * Manages up to two OPOS cash drawers through Microsoft.PointOfService for the register. The
 * constructor fetches the configuration, transaction model and transaction view model from the
 * shared service provider and subscribes to the application-start event. That handler finds each
 * enabled drawer by name, then opens, claims and enables it. Only if at least one drawer succeeds
 * does it subscribe to the tender-completed and open-drawer events. Opening a drawer sets an
 * in-memory opened flag and, when waiting for close is configured, starts a one-second timer for
 * that drawer. Either a status update reporting the drawer closed or the timer running out clears
 * the flag and reports the close to the transaction model with the drawer number, 1 or 2.
 */
namespace MELDADEX.POS.Devices.CashDrawer
{
    using Microsoft.PointOfService;
    using SelneRia.POS.Contracts;
    using SelneRia.POS.Core;
    using SelneRia.POS.Core.BaseDialogs;
    using SelneRia.POS.Core.Shared.Contracts.Extensions;
    using SelneRia.POS.Core.Shared.Contracts.Models;
    using SelneRia.POS.Core.Shared.Contracts.ViewModels;
    using SelneRia.POS.Core.Shared.Enumerations;
    using SelneRia.POS.Core.Shared.MetaData;
    using SelneRia.POS.Core.Shared.Service.Logging;
    using SelneRia.POS.Core.Shared.Services;
    using SelneRia.POS.Resources;
    using System;
    using System.ComponentModel.Composition;
    using System.Linq;
    using System.Windows;
    using System.Windows.Threading;

    [Export(typeof(IDeviceCashDrawer))]
    [ExtensionMetadata("CashDrawerService", "CashDrawerService", "SelneRia", "3FF96352-1213-41EB-8CE7-7B3A520CC110", 1, 0, 0)]
    public class CashDrawerService : IDeviceCashDrawer
    {
        /// <summary>
        /// Process-wide service registry; the constructor resolves all three dependencies from it.
        /// </summary>
        private ServiceProvider _serviceProvider = ServiceProvider.Instance;
        private PosExplorer _posExplorer;        
        private CashDrawer _cashdrawer1;
        private CashDrawer _cashdrawer2;

        private IConfiguration _configuration;
        private ITransaction _transactionModel;
        private ITransactionViewModel _transactionViewModel;

        /// <summary>
        /// Claim timeout in milliseconds, so each drawer waits up to 10 seconds for exclusive
        /// access.
        /// </summary>
        private readonly int TIMEOUT = 10000;
        private DispatcherTimer _cashdrawer1StartTimer;
        private DispatcherTimer _cashdrawer2StartTimer;

        /// <summary>
        /// Set when this class sends an open command or a status update reports the drawer open.
        /// The IsOpened properties combine these flags with the device's own DrawerOpened state.
        /// </summary>
        private bool _cashDrawer1IsOpened;
        private bool _cashDrawer2IsOpened;

        /// <summary>
        /// Counts one-second timer ticks since the drawer was opened. It returns to 0 only when the
        /// timeout expires or a close status update arrives.
        /// </summary>
        private int _cashDrawer1TimeoutInterval;        
        private int _cashDrawer2TimeoutInterval;

        /// <summary>
        /// Throws if any of the three services is not registered, so the event subscription at the
        /// end is never reached in that case. Drawers are not touched here; they are set up only
        /// when the start-application event fires.
        /// </summary>
        public CashDrawerService()
        {
            _configuration = null;
            if (_serviceProvider.IsRegistered(typeof(IConfiguration)))
            {
                _configuration = (IConfiguration)_serviceProvider.GetService(typeof(IConfiguration));
            }
            else
            {
                throw new Exception("Configuration unavailable");
            }

            if (_serviceProvider.IsRegistered(typeof(ITransaction)))
            {
                _transactionModel = (ITransaction)_serviceProvider.GetService(typeof(ITransaction));
            }
            else
            {
                throw new Exception("Transaction unavailable");
            }

            if (_serviceProvider.IsRegistered(typeof(ITransactionViewModel)))
            {
                _transactionViewModel = (ITransactionViewModel)_serviceProvider.GetService(typeof(ITransactionViewModel));
            }
            else
            {
                throw new Exception("TransactionViewModel unavailable");
            }

            this._transactionModel.TransactionEvent_InvokeStartApplication +=
                new TransactionEventInvokeStartApplicationHandler(this.TransactionEvent_InvokeStartApplication);
        }
        

        #region Properties
        public string CashDrawer1Name
        {
            // Empty string when the drawer is disabled, was not found, or failed to initialise,
            // because each of these leaves the field null.
            get { return _cashdrawer1 == null ? "" : _cashdrawer1.DeviceName; }
        }

        public string CashDrawer2Name
        {
            get { return _cashdrawer2 == null ? "" : _cashdrawer2.DeviceName; }
        }

        public bool CashDrawer1IsEnabled
        {
            get { return _configuration.Register.CashDrawer1Enabled; }
        }

        public bool CashDrawer2IsEnabled
        {
            get { return _configuration.Register.CashDrawer2Enabled; }
        }

        public bool CashDrawer1IsOpened
        {
            // Always false when the drawer is disabled in configuration. Otherwise it is true if
            // either the local flag or the device reports open. The local flag can stay true until
            // a close status update or the timer expiry clears it.
            get { return CashDrawer1IsEnabled && (_cashDrawer1IsOpened || (_cashdrawer1 != null && _cashdrawer1.DrawerOpened)); }
        }

        public bool CashDrawer2IsOpened
        {
            get { return CashDrawer2IsEnabled && (_cashDrawer2IsOpened || (_cashdrawer2 != null && _cashdrawer2.DrawerOpened)); }
        }
        #endregion

        #region Private Methods
        private void TransactionEvent_InvokeStartApplication()
        {
            // A disabled drawer is never looked up, so its field stays null and every later method
            // skips it.
            if (_configuration.Register.CashDrawer1Enabled)
                _cashdrawer1 = GetCashDrawerInstance(_configuration.Register.CashDrawer1Name);
            if (_configuration.Register.CashDrawer2Enabled)
                _cashdrawer2 = GetCashDrawerInstance(_configuration.Register.CashDrawer2Name);


            if (_cashdrawer1 != null)
            {
                try
                {                    
                    // Follows the OPOS order: the device must be opened, then claimed, then
                    // enabled. Any failure in these steps nulls the field and shows an error, so
                    // the drawer is treated as unavailable from then on.
                    _cashdrawer1.Open();
                    _cashdrawer1.Claim(this.TIMEOUT);
                    // The local flag is left false here either way. If the drawer is already open
                    // at startup, CashDrawer1IsOpened still reports true through the device's
                    // DrawerOpened.
                    if (_cashdrawer1.DrawerOpened)
                    {
                        _cashDrawer1IsOpened = false;
                    }

                    _cashdrawer1.DeviceEnabled = true;                    
                    _cashdrawer1.StatusUpdateEvent +=  new StatusUpdateEventHandler(_cashdrawer1_StatusUpdateEvent);                    
                }
                catch
                {
                    _cashdrawer1 = null;
                    SelvaRel.Show(string.Format("Cash drawer 1: '{0}' unavailable", _configuration.Register.CashDrawer1Name), Strings.GENERAL_ERROR_CAP, MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }

            if (_cashdrawer2 != null)
            {
                try
                {
                    _cashdrawer2.Open();
                    _cashdrawer2.Claim(this.TIMEOUT);
                    if (_cashdrawer2.DrawerOpened)
                    {
                        _cashDrawer2IsOpened = false;
                    }
                    
                    _cashdrawer2.DeviceEnabled = true;
                    _cashdrawer2.StatusUpdateEvent += new StatusUpdateEventHandler(_cashdrawer2_StatusUpdateEvent);                   
                }
                catch
                {
                    _cashdrawer2 = null;
                    SelvaRel.Show(string.Format("Cash drawer 2: '{0}' unavailable", _configuration.Register.CashDrawer2Name), Strings.GENERAL_ERROR_CAP, MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }

            // If both drawers failed, none of these handlers is attached, so tenders and
            // open-drawer requests never reach this class.
            if (_cashdrawer1 != null || _cashdrawer2 != null) // if one of the cash drawers is available hook up to tender and drawer events
            {
                this._transactionModel.TenderEvent_Completed += new TenderEventCompletedHandler(TenderEvent_Completed);

                this._transactionModel.DeviceEvent_OpenCashDrawer += new DeviceEventOpenCashDrawerHandler(DeviceEvent_OpenCashDrawer);
                this._transactionModel.DeviceEvent_OpenCashDrawer_ByCashierConfig += new DeviceEventOpenCashDrawerByCashierConfigHandler(DeviceEvent_OpenCashDrawer_ByCashierConfig);
            }
        }
                        
        /// <summary>
        /// When the status update reports the drawer open, it only sets the flag. When it reports
        /// closed, it clears the flag, notifies the transaction model with drawer number 1, and
        /// stops any running wait timer, resetting its counter so the next open starts counting
        /// from zero.
        /// </summary>
        private void _cashdrawer1_StatusUpdateEvent(object sender, StatusUpdateEventArgs e)
        {
            if (_cashdrawer1.DrawerOpened)
            {
                _cashDrawer1IsOpened = true;
                return;
            }

            _cashDrawer1IsOpened = false;
            _transactionModel.OnCashDrawerEventClosed(1);
            if (_cashdrawer1StartTimer != null && _cashdrawer1StartTimer.IsEnabled)
            {
                _cashDrawer1TimeoutInterval = 0;
                _cashdrawer1StartTimer.Stop();
            }
        }

        private void _cashdrawer2_StatusUpdateEvent(object sender, StatusUpdateEventArgs e)
        {
            if (_cashdrawer2.DrawerOpened)
            {
                _cashDrawer2IsOpened = true;
                return;
            }

            _cashDrawer2IsOpened = false;
            _transactionModel.OnCashDrawerEventClosed(2);
            if (_cashdrawer2StartTimer != null && _cashdrawer2StartTimer.IsEnabled)
            {
                _cashDrawer2TimeoutInterval = 0;
                _cashdrawer2StartTimer.Stop();
            }
        }

        /// <summary>
        /// Opens every available drawer regardless of which drawer the cashier is assigned. Each
        /// drawer has its own try block, so a failure on drawer 1 does not stop drawer 2. Errors
        /// are only logged, and the method always returns true. Neither the local flags nor the
        /// timers are touched.
        /// </summary>
        private bool DeviceEvent_OpenCashDrawer()
        {           
            try
            {
                if (_cashdrawer1 != null)
                {
                    _cashdrawer1.OpenDrawer();
                }
            }
            catch (PosControlException ex)
            {
                Logger.WriteErrorWithoutPopError(string.Format("Cash drawer 1 force open failed: {0} (ErrorCode: {1}, Extended: {2})",
                    ex.Message, ex.ErrorCode, ex.ErrorCodeExtended));
            }
            catch (Exception ex)
            {
                Logger.WriteErrorWithoutPopError("Cash drawer 1 force open failed: " + ex.ToString());
            }
            try
            {
                if (_cashdrawer2 != null)
                {
                    _cashdrawer2.OpenDrawer();
                }
            }
            catch (PosControlException ex)
            {
                Logger.WriteErrorWithoutPopError(
                    string.Format("Cash drawer 2 force open failed: {0} (ErrorCode: {1}, Extended: {2})", 
                    ex.Message, ex.ErrorCode, ex.ErrorCodeExtended));
            }
            catch (Exception ex)
            {
                Logger.WriteErrorWithoutPopError("Cash drawer 2 force open failed: " + ex.ToString());
            }
            return true;
        }

        /// <summary>
        /// Returns true whatever happened, since OpenCashDrawer_ByCashierConfig catches and logs
        /// its own device errors.
        /// </summary>
        private bool DeviceEvent_OpenCashDrawer_ByCashierConfig()
        {
            OpenCashDrawer_ByCashierConfig();

            return true;
        }

        private void TenderEvent_Completed(ITenderEntry tender, EventArgs e)
        {
            try
            {
                if (_transactionModel != null && _transactionModel.TenderEntryCollection != null)
                {
                    // Opens the drawer only if some tender entry has a non-zero amount and a
                    // tender not marked DoNotPopCashDrawer, and the transaction type is neither
                    // OpenDrawer nor NegativeAdjustment. Example: one card entry with
                    // DoNotPopCashDrawer set plus a zero-amount cash entry gives no qualifying
                    // entry, so nothing opens.
                    if (_transactionModel.TenderEntryCollection.Where(a => a.Amount != 0).ToList().Where(tenderEntry => tenderEntry.Tender != null && tenderEntry.Tender.DoNotPopCashDrawer == false).Any() &&
                        _transactionModel.Transaction_TransactionType != TransactionType.OpenDrawer && _transactionModel.Transaction_TransactionType != TransactionType.NegativeAdjustment)
                    {
                        //Added check so that cash drawer does not open on dropping a safe in/ payout
                        OpenCashDrawer_ByCashierConfig();
                    }
                    

                }
            }
            catch (Exception ex)
            {
                // The exception is logged without a popup and not rethrown, so tender completion
                // continues.
                Logger.WriteErrorWithoutPopError("TenderEvent_Completed failed: "+ ex.ToString());
            }
        }

        #endregion

        /// <summary>
        /// Chooses a drawer from the cashier's CashDrawerNumber. With 0 or 1, drawer 1 opens if it
        /// is available. With 2, drawer 2 opens. If drawer 1 is unavailable, drawer 2 opens for any
        /// number. Example: cashier 0 with only drawer 2 available opens drawer 2, while cashier 3
        /// with both available opens neither.
        /// </summary>
        public void OpenCashDrawer_ByCashierConfig()
        {
            int cashier_cashdrawer = _transactionModel.Cashier.CashDrawerNumber;

            if (_cashdrawer1 != null)
            {
                if (cashier_cashdrawer == 0 || cashier_cashdrawer == 1)
                {
                    try
                    {
                        _cashdrawer1.OpenDrawer();
                        _cashDrawer1IsOpened = true;
                        // The timer is used only when waiting for close is enabled and the timeout
                        // is positive. Otherwise the flag stays true until a close status update
                        // arrives.
                        if (_configuration.Register.CashDrawer1WaitForClose && _configuration.Register.CashDrawer1OpenTimeout > 0)
                        {
                            // The timer is created once and reused. Its tick handler is attached
                            // only at creation, so repeated opens do not stack handlers. A restart
                            // keeps the current tick counter.
                            if (_cashdrawer1StartTimer == null)
                            {
                                _cashdrawer1StartTimer = new DispatcherTimer();
                                // One tick per second, so CashDrawer1OpenTimeout is counted in
                                // seconds.
                                _cashdrawer1StartTimer.Interval = TimeSpan.FromSeconds(1);
                                _cashdrawer1StartTimer.Tick += _cashdrawer1StartTimer_Tick;
                                _cashdrawer1StartTimer.Start();
                            }
                            else
                            {
                                if (_cashdrawer1StartTimer.IsEnabled)
                                    _cashdrawer1StartTimer.Stop();
                                _cashdrawer1StartTimer.Start();
                            }
                        }

                    }
                    catch (PosControlException ex)
                    {
                        Logger.WriteErrorWithoutPopError(string.Format("Cash drawer 1 OpenDrawer failed: {0} (ErrorCode: {1}, Extended: {2})",
                                  ex.Message, ex.ErrorCode, ex.ErrorCodeExtended));
                    }
                    catch (Exception ex)
                    {
                        Logger.WriteErrorWithoutPopError("Cash drawer 1 OpenDrawer failed: " + ex.ToString());
                    }
                }

            }
            // Drawer 2 opens when the cashier is assigned to it, or as the fallback whenever
            // drawer 1 is unavailable.
            if ((_cashdrawer2 != null && cashier_cashdrawer == 2) || (_cashdrawer1 == null && _cashdrawer2 != null))
            {

                try
                {
                    _cashdrawer2.OpenDrawer();
                    _cashDrawer2IsOpened = true;
                    if (_configuration.Register.CashDrawer2WaitForClose && _configuration.Register.CashDrawer2OpenTimeout > 0)
                    {
                        if (_cashdrawer2StartTimer == null)
                        {
                            _cashdrawer2StartTimer = new DispatcherTimer();
                            _cashdrawer2StartTimer.Interval = TimeSpan.FromSeconds(1);
                            _cashdrawer2StartTimer.Tick += _cashdrawer2StartTimer_Tick;
                            _cashdrawer2StartTimer.Start();
                        }
                        else
                        {
                            if (_cashdrawer2StartTimer.IsEnabled)
                                _cashdrawer2StartTimer.Stop();
                            _cashdrawer2StartTimer.Start();
                        }
                    }
                }
                catch (PosControlException ex)
                {
                    Logger.WriteErrorWithoutPopError(
                        string.Format("Cash drawer 2 OpenDrawer failed: {0} (ErrorCode: {1}, Extended: {2})",
                        ex.Message, ex.ErrorCode, ex.ErrorCodeExtended));
                }
                catch (Exception ex)
                {
                    Logger.WriteErrorWithoutPopError("Cash drawer 2 OpenDrawer failed: " + ex.ToString());
                }
            }
        }

        /// <summary>
        /// Each tick adds one second, and expiry needs the count to exceed the timeout. With a
        /// timeout of 5, the close is reported on the sixth tick, about 6 seconds after opening.
        /// The flag is cleared and the close reported whether or not the device has actually
        /// closed.
        /// </summary>
        private void _cashdrawer1StartTimer_Tick(object sender, EventArgs e)
        {
            _cashDrawer1TimeoutInterval++;

            if (_cashDrawer1TimeoutInterval > _configuration.Register.CashDrawer1OpenTimeout)
            {
                _cashDrawer1IsOpened = false;
                _transactionModel.OnCashDrawerEventClosed(1);
                _cashdrawer1StartTimer.Stop();
                _cashDrawer1TimeoutInterval = 0;
            }
        }

        /// <summary>
        /// Same counting as drawer 1, using drawer 2's timeout and reporting drawer number 2.
        /// </summary>
        private void _cashdrawer2StartTimer_Tick(object sender, EventArgs e)
        {
            _cashDrawer2TimeoutInterval++;

            if (_cashDrawer2TimeoutInterval > _configuration.Register.CashDrawer2OpenTimeout)
            {
                _cashDrawer2IsOpened = false;
                _transactionModel.OnCashDrawerEventClosed(2);
                _cashdrawer2StartTimer.Stop();
                _cashDrawer2TimeoutInterval = 0;
            }
        }

        /// <summary>
        /// Creates the PosExplorer on first use and reuses it afterwards. Returns the first device
        /// of type cashdrawer whose service object name or any logical name matches the given name,
        /// ignoring case. If no device matches, it shows a message and returns null. Any exception
        /// during lookup or creation shows an OPOS error and also returns null.
        /// </summary>
        private CashDrawer GetCashDrawerInstance(string cashDrawerName)
        {
            try
            {
                if (_posExplorer == null)
                {
                    _posExplorer = new PosExplorer();
                }

                DeviceCollection devices = _posExplorer.GetDevices(DeviceCompatibilities.OposAndCompatibilityLevel1);
                DeviceInfo deviceInfo = null;
                foreach (DeviceInfo device in devices)
                {
                    // Type and name comparisons use ToLower on both sides, so casing in the
                    // configuration does not matter.
                    if (device.Type.ToLower() == "cashdrawer")
                    {
                        if (device.ServiceObjectName.ToLower() == cashDrawerName.ToLower() || device.LogicalNames.Any(n => n.ToLower() == cashDrawerName.ToLower()))
                        {
                            deviceInfo = device;
                            break;
                        }
                    }
                }

                if (deviceInfo != null)
                {
                    // CreateInstance returns the device as PosCommon, and it is cast to CashDrawer
                    // because only cashdrawer-type devices reach this point.
                    PosCommon posCommon = (PosCommon)_posExplorer.CreateInstance(deviceInfo);
                    if (posCommon != null)
                    {
                        return (CashDrawer)posCommon;
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    SelvaRel.Show(string.Format("Cash drawer {0} not found.", cashDrawerName));
                    return null;
                }
            }
            catch
            {
                SelvaRel.Show(Strings.OPOS_ERROR, Strings.GENERAL_ERROR_CAP, MessageBoxButton.OK, MessageBoxImage.Hand);
                return null;
            }
        }


    }
}
