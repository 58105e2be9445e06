/*
 * Connects an OPOS weighing scale to the point-of-sale transaction and writes its readings into
 * Transaction.Weight. The constructor takes the transaction, its view model and the configuration
 * from the shared service provider and waits for the app-launched event. Only then is the scale
 * found, opened, claimed and enabled. In async mode a background loop keeps requesting weights,
 * and Scale_DataEvent stores each one together with a unit label. Otherwise the scale is read on
 * demand when the transaction raises a read request, and the stored weight is reset after a weight
 * item is added. Most setup failures are logged or shown in a message box rather than thrown.
 */
using SelneRia.POS.Core.Shared.Contracts.Extensions;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Contracts.ViewModels;
using SelneRia.POS.Core.Shared.Contracts.Views;
using SelneRia.POS.Core.Shared.MetaData;
using SelneRia.POS.Core.Shared.Service.Logging;
using SelneRia.POS.Core.BaseDialogs;
using SelneRia.POS.Core.Shared.Services;
using Microsoft.PointOfService;
using SelneRia.POS.Resources;
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

namespace SelneRia.POS.Device.WeightScale
{
    /// <summary>
    /// Exported through MEF as an IDevice so the host can discover it by its metadata.
    /// </summary>
    [Export(typeof(IDevice))]
    [ExtensionMetadata("WeightScaleService", "WeightScaleService", "SelneRia", "5A4F0A4E-5197-4068-AAC8-ACEE38DD82A4", 1, 0, 0)]
    public class WeightScaleService : IDevice
    {
        ServiceProvider _serviceProvider = ServiceProvider.Instance;

        DispatcherTimer ticker = new DispatcherTimer();

        ITransaction Transaction;
        ITransactionViewModel TransactionViewModel;
        IConfiguration Configuration;

        bool _deviceError = false;

        string scaleName;
        /// <summary>
        /// Timeout in milliseconds, never below 1000. It is used for the claim, for each
        /// synchronous or async read, and as the polling interval.
        /// </summary>
        int scaleTimeout;

        /// <summary>
        /// Assigned only after a matching device has been found and created; the read and data
        /// handlers dereference it.
        /// </summary>
        private Scale scale;

        public string DeviceName { get; set; }
        public bool IsEnabled { get; set; }

        /// <summary>
        /// Each service is fetched only if it is registered, otherwise its field stays null. The
        /// subscription below needs ITransaction to be registered, since it dereferences
        /// Transaction.
        /// </summary>
        public WeightScaleService()
        {
            if (_serviceProvider.IsRegistered(typeof(ITransaction)))
                Transaction = (ITransaction)_serviceProvider.GetService(typeof(ITransaction));

            if (_serviceProvider.IsRegistered(typeof(ITransactionViewModel)))
                TransactionViewModel = (ITransactionViewModel)_serviceProvider.GetService(typeof(ITransactionViewModel));

            if (_serviceProvider.IsRegistered(typeof(IConfiguration)))
                Configuration = (IConfiguration)_serviceProvider.GetService(typeof(IConfiguration));

            Transaction.TransactionEvent_AppLaunched += Transaction_TransactionEvent_AppLaunched;
        }

        /// <summary>
        /// Runs the whole device setup once, on app launch. Nothing happens unless the scale is
        /// enabled in the register configuration.
        /// </summary>
        private void Transaction_TransactionEvent_AppLaunched()
        {
            if (Configuration != null && Configuration.Register != null && Configuration.Register.ScaleEnabled)
            {
                scaleName = Transaction.Configuration.Register.ScaleName;
                // Clamps the configured timeout to at least 1000 ms, e.g. 500 becomes 1000 and
                // 3000 stays 3000.
                scaleTimeout = Transaction.Configuration.Register.ScaleTimeout < 1000 ? 1000 : (int)Transaction.Configuration.Register.ScaleTimeout;
                DeviceName = scaleName;
                try
                {
                    PosExplorer posExplorer = new PosExplorer();
                    DeviceInfo deviceInfo = null;

                    // Lists devices that report OPOS or compatibility level 1.
                    DeviceCollection deviceCollection = posExplorer.GetDevices(DeviceCompatibilities.OposAndCompatibilityLevel1);
                    foreach (DeviceInfo device in deviceCollection)
                    {
                        // Matching is case-insensitive. A scale is taken if its service object
                        // name or any of its logical names equals the configured name, and the
                        // first match wins.
                        if (device.Type.ToLower() == "scale")
                        {
                            if (device.ServiceObjectName.ToLower() == Transaction.Configuration.Register.ScaleName.ToLower() || device.LogicalNames.Any(n => n.ToLower() == scaleName.ToLower()))
                            {
                                deviceInfo = device;
                                break;
                            }
                        }
                    }

                    if (deviceInfo != null)
                    {
                        PosCommon scales = (PosCommon)posExplorer.CreateInstance(deviceInfo);
                        if (scales != null)
                        {
                            // If Open or Claim fails, the exception is logged and shown, and setup
                            // then goes on to cast and enable the device anyway.
                            try
                            {
                                scales.Open();
                                scales.Claim(scaleTimeout);
                            }
                            catch (Exception ex)
                            {
                                Logger.WriteException(ex);
                                SelvaRel.Show(string.Format("Error: {0}", ex.Message), "Error", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error, false);
                            }

                            scale = (Scale)scales;
                            scale.DeviceEnabled = true;

                            try
                            {
                                // Copying the device description is best-effort; any failure is
                                // ignored.
                                Transaction.WAM_ScaleManufactureName = scale.DeviceDescription;
                            }
                            catch { }

                            if (Transaction.IsAsyncWeightScale == true)
                            {
                                try
                                {
                                    // Lets zero readings be reported, so Scale_DataEvent can
                                    // receive a zero and clear the stored weight.
                                    scale.ZeroValid = true;
                                }
                                catch (Exception) { }
                            }

                            if (Transaction.IsAsyncWeightScale == true)
                            {
                                try
                                {
                                    // If any async setup step fails, a warning is shown and the
                                    // method returns before the polling loop starts, so no weights
                                    // arrive.
                                    scale.AsyncMode = true;
                                    scale.DataEventEnabled = true;
                                    scale.FreezeEvents = false;

                                    // DataEvent is found by reflection on the runtime type of the
                                    // created instance and attached to it.
                                    EventInfo eventInfo = scales.GetType().GetEvent("DataEvent");

                                    if (eventInfo != null)
                                    {
                                        eventInfo.AddEventHandler(scales, new DataEventHandler(Scale_DataEvent));
                                    }

                                    scale.StatusUpdateEvent += Scale_StatusUpdateEvent;
                                    scale.DirectIOEvent += Scale_DirectIOEvent;
                                    scale.ErrorEvent += Scale_ErrorEvent;
                                }
                                catch (Exception ex)
                                {
                                    SelvaRel.Show(Strings.SCALE_INCOMPATIBLE_MESSAGE + " : " + ex.Message, Strings.SCALE_INCOMPATIBLE_CAP, MessageBoxButton.OK, MessageBoxImage.Warning, false);
                                    return;
                                }

                                // Endless background loop: it sleeps scaleTimeout, then, if the
                                // scale is idle, re-enables data events and starts an async
                                // ReadWeight whose result arrives in Scale_DataEvent. Only
                                // PosControlException is caught, so those failures just wait for
                                // the next pass.
                                Task.Factory.StartNew(() =>
                                {
                                    while (true)
                                    {
                                        System.Threading.Thread.Sleep(scaleTimeout);
                                        try
                                        {
                                            if (scale.State == ControlState.Idle)
                                            {
                                                scale.DataEventEnabled = true;
                                                scale.ReadWeight(scaleTimeout);
                                            }
                                        }
                                        catch (PosControlException) { }
                                    }
                                });
                            }
                            else
                            {
                                // In synchronous mode weights are read only on request, and each
                                // added weight item clears the stored weight.
                                Transaction.TransactionEvent_ReadWeightScale += Transaction_TransactionEvent_ReadWeightScale;
                                Transaction.ItemEvent_Added += Transaction_ItemEvent_Added;
                            }
                        }
                    }
                    else
                    {
                        SelvaRel.Show(string.Format(Strings.SCALE_NOTFOUND_MESSAGE, Transaction.Configuration.Register.ScaleName), Strings.GENERAL_ERROR_CAP, MessageBoxButton.OK, MessageBoxImage.Warning, false);
                    }
                }
                catch (Exception ex)
                {
                    // Catches failures from device enumeration, instance creation and the steps
                    // after claiming, and shows them together with the OPOS error text.
                    SelvaRel.Show(Strings.OPOS_ERROR + " : " + ex.Message, Strings.GENERAL_ERROR_CAP, MessageBoxButton.OK, MessageBoxImage.Error, false);
                }
            }
        }

        /// <summary>
        /// The incoming weight is replaced by a blocking ReadWeight of up to scaleTimeout. Nothing
        /// happens unless the active view is the transaction, item lookup or price entry view and
        /// the view model is not busy.
        /// </summary>
        private void Transaction_TransactionEvent_ReadWeightScale(double weight)
        {
            if (Transaction.ActiveView is ITransactionView || Transaction.ActiveView is IItemLookupControl || Transaction.ActiveView is IEnterItemPriceControl)
            {
                if (TransactionViewModel.IsBusy == false)
                {
                    try
                    {
                        weight = (double)scale.ReadWeight(scaleTimeout);
                    }
                    catch (PosControlException exc)
                    {
                        // For this extended code, and for a timeout, the user is warned and Weight
                        // is set to -1 in place of a reading. Any other PosControlException falls
                        // through, and the passed-in weight is stored.
                        if (exc.ErrorCode == ErrorCode.Extended && exc.ErrorCodeExtended == 203)
                        {
                            SelvaRel.Show(Strings.WEIGHTSCALE_WEIGHT_NOT_CHANGED, Strings.WEIGHTSCALE_CHECK_SCALE, MessageBoxButton.OK, MessageBoxImage.Warning, false);
                            Transaction.Weight = -1;
                            return;
                        }
                        else if (exc.ErrorCode == ErrorCode.Timeout)
                        {
                            SelvaRel.Show(Strings.WEIGHTSCALE_TIMEOUT, Strings.WEIGHTSCALE_CHECK_SCALE, MessageBoxButton.OK, MessageBoxImage.Warning, false);
                            Transaction.Weight = -1;
                            return;
                        }
                    }

                    Transaction.Weight = weight;
                }
            }
        }

        /// <summary>
        /// After a weight item is added on the transaction view, any non-zero stored weight is
        /// reset to 0, so a reading taken for that item is not kept in Transaction.Weight.
        /// </summary>
        private void Transaction_ItemEvent_Added(ITransactionItem item, EventArgs e)
        {
            if (Transaction.ActiveView is ITransactionView && TransactionViewModel.IsBusy == false && item.IsWeightItem)
            {
                if (Transaction.Weight != 0.0)
                {
                    Transaction.Weight = 0.0;
                }
            }
        }

        private void Scale_DataEvent(object sender, DataEventArgs e)
        {
            double weight = 0;
            // The scale reports weight in thousandths of its unit through Status, e.g. Status 1250
            // becomes 1.25.
            weight = e.Status * 0.001;
            scale.ClearInput();

            if (Transaction.ActiveView is ITransactionView && TransactionViewModel.IsBusy == false)
            {
                // A non-zero reading outside a return is stored as automatic with its unit. A zero
                // reading or a return clears the weight, the unit and the automatic flag. Readings
                // that arrive while another view is active or the view model is busy are dropped.
                if (weight != 0.0 && !Transaction.Transaction_IsReturn)
                {
                    Transaction.Weight = weight;
                    Transaction.IsWeightAutomatic = true;
                    // For an unlisted unit the previous WeightUnit label is left unchanged.
                    switch (scale.WeightUnit)
                    {
                        case WeightUnit.Gram:
                            Transaction.WeightUnit = Strings.WEIGHTUNIT_GRAMM;
                            break;
                        case WeightUnit.Kilogram:
                            Transaction.WeightUnit = Strings.WEIGHTUNIT_KILOGRAMM;
                            break;
                        case WeightUnit.Ounce:
                            Transaction.WeightUnit = Strings.WEIGHTUNIT_OUNCE;
                            break;
                        case WeightUnit.Pound:
                            Transaction.WeightUnit = Strings.WEIGHTUNIT_POUND;
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    Transaction.IsWeightAutomatic = false;
                    Transaction.WeightUnit = string.Empty;
                    Transaction.Weight = 0.0;
                }
            }
            // OPOS turns DataEventEnabled off after delivering each data event, so it is switched
            // back on here to receive the next reading.
            scale.DataEventEnabled = true;
        }

        /// <summary>
        /// This handler and the two below are subscribed in async mode but take no action.
        /// </summary>
        private void Scale_DirectIOEvent(object sender, DirectIOEventArgs e)
        {

        }

        private void Scale_StatusUpdateEvent(object sender, StatusUpdateEventArgs e)
        {

        }

        private void Scale_ErrorEvent(object sender, DeviceErrorEventArgs e)
        {

        }
    }
}
