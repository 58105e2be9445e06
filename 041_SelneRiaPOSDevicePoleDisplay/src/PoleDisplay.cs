/*
 * Drives a two-row POS for .NET LineDisplay. ConnectToPoleDevice finds, opens, claims and enables
 * the device. The Show methods then write fixed text for sale items, totals, tender and change, or
 * a closed register. Every write to the device is made under a lock on the LineDisplay object,
 * because a thread-pool worker may be drawing scrolling text and clocks for the default message at
 * the same time. ShowDefaultMessage starts that worker, and Clear stops it through _threadEvent;
 * the sale, total, tender and closed-register methods call Clear first. Dispose stops the worker,
 * blanks the rows, then releases and closes the device.
 */
using Microsoft.PointOfService;
using SelneRia.POS.Core.BaseDialogs;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.Service.Exceptions;
using SelneRia.POS.Core.Shared.Service.Logging;
using SelneRia.POS.Core.Text;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;

namespace SelneRia.POS.Device.PoleDisplay
{
    public class PoleDisplay : IDisposable
    {
        // fields block

        #region Fields

        private const string _moneyFormat = "{0:C}";
        /// <summary>
        /// Set to true just before the worker is queued. The worker's finally block sets it back to
        /// false, and so does Clear after it has waited the worker out. ShowDefaultMessage checks
        /// it so that a second worker is not queued while one runs.
        /// </summary>
        private bool _isThreadStarted; // flag to indicate Last Sale Item showing in separate thread
        /// <summary>
        /// Stop handshake with the worker. It is set when the worker is queued and again when it
        /// ends. Clear resets it to ask the worker to stop, then blocks until the worker's exit
        /// sets it again.
        /// </summary>
        private EventWaitHandle _threadEvent = new EventWaitHandle(false, EventResetMode.ManualReset);
        private PosExplorer _posExplorer;
        /// <summary>
        /// Null until a matching device is found and opened; each public Show method and Dispose
        /// return early on null. The same instance is the lock object for every device write.
        /// </summary>
        private LineDisplay _lineDisplay;
        /// <summary>
        /// Set to false only by ShowRegisterClosed and nothing sets it back, so after the register
        /// closes the worker loop exits and any worker queued later ends without drawing.
        /// </summary>
        private bool _isPOSRunning = true;

        /// <summary>
        /// The low-level device name passed in.
        /// </summary>
        private string _deviceName;

        #endregion Fields

        // properties block

        #region Properties

        /// <summary>
        ///     Number of line characters for line display
        /// </summary>
        private int Width
        {
            // Taken from the device's Columns when connecting and 0 before that; padding, trimming
            // and the scroll window are sized by it.
            get;
            set;
        }

        /// <summary>
        /// Gets a value indicating whether this instance is connected.
        /// </summary>
        public bool IsConnected { get; set; }

        #endregion Properties

        /// <summary>
        /// Only devices of OPOS and compatibility level 1 are looked up; the first match is opened,
        /// claimed with a 1000 ms timeout and enabled.
        /// </summary>
        public void ConnectToPoleDevice(string deviceName)
        {
            try
            {
                _deviceName = deviceName;
                // connect to Pole Display
                _posExplorer = new PosExplorer();

                // Get POS devices that are compatible with POS for .NET v1.12 and prior.
                DeviceCollection installedDevices = _posExplorer.GetDevices(DeviceCompatibilities.OposAndCompatibilityLevel1);

                DeviceInfo poleDevice = null;
                foreach (DeviceInfo d in installedDevices)
                {
                    // A device matches when its type is linedisplay and either its service object
                    // name or any of its logical names equals deviceName, all compared
                    // case-insensitively.
                    if (d.Type.ToLower() == "linedisplay" &&
                        (d.ServiceObjectName.ToLower() == deviceName.ToLower() ||
                        d.LogicalNames.Any(n => n.ToLower() == deviceName.ToLower())))
                    {
                        poleDevice = d;      // found our match
                        break;
                    }
                }

                // With no match only a message is shown and IsConnected is left as it was, which
                // is false on a new instance.
                if (poleDevice != (DeviceInfo)null)
                {
                    PosCommon poleDisplay = (PosCommon)_posExplorer.CreateInstance(poleDevice);

                    // Open, Claim and enabling go in this order, as the POS for .NET device model
                    // requires before text is accepted; a PosControlException from any of them
                    // goes to the catch below.
                    poleDisplay.Open();
                    poleDisplay.Claim(1000);
                    poleDisplay.DeviceEnabled = true;

                    _lineDisplay = (LineDisplay)poleDisplay;

                    try
                    {
                        // Code page 1252 is chosen only when the device lists it, and any failure
                        // here is ignored so connecting still completes.
                        if (_lineDisplay.CharacterSetList.Any() && _lineDisplay.CharacterSetList.Contains(1252))
                        {
                            _lineDisplay.CharacterSet = 1252;
                        }
                    }
                    catch
                    {
                        // ignore this as it fails on some printers (epson TM-L90)
                    }

                    // Width is set once here, and IsConnected turns true only after open, claim
                    // and enable have all succeeded.
                    Width = _lineDisplay.Columns;
                    IsConnected = true;
                }
                else
                {
                    SelvaRel.Show(SharedConstants.POLEDISPLAY_ACTION_UNABLECONNECTPOLEDISPLAY_MESSAGE + " : " + deviceName + "(not found)", SharedConstants.GLOBAL_RMHPOS_TITLE, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                }
            }
            catch (NotifyException e)
            {
                SelvaRel.Show(SharedConstants.POLEDISPLAY_ACTION_UNABLECONNECTPOLEDISPLAY_MESSAGE + " : " + e.Message, SharedConstants.GLOBAL_RMHPOS_TITLE, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                IsConnected = false;
            }
            catch (PosControlException pe)
            {
               // Only Claimed and Illegal errors prompt the user: No shuts the application down,
               // Yes carries on without the display. Other PosControlException codes end here with
               // no message, and IsConnected is not changed in this branch.
               if (pe.ErrorCode == ErrorCode.Claimed ||
                    pe.ErrorCode == ErrorCode.Illegal)
               {
                  MessageBoxResult MResult = SelvaRel.Show(SharedConstants.POLEDISPLAY_ACTION_WARNING917_MESSAGE + " : " + pe.Message, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.YesNo, MessageBoxImage.Asterisk);
                  if (MResult == MessageBoxResult.No)
                  {
                     Application.Current.Shutdown();
                  }
               }
            }
            catch (Exception e)
            {
                // Any other failure marks the display disconnected and offers the same
                // continue-or-shut-down choice.
                IsConnected = false;
                MessageBoxResult MResult = SelvaRel.Show(SharedConstants.POLEDISPLAY_ACTION_WARNING915_MESSAGE + " : " + e.Message, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.YesNo, MessageBoxImage.Asterisk);
                {
                    if (MResult == MessageBoxResult.No)
                    {
                        Application.Current.Shutdown();
                    }
                }
            }
        }

        /// <summary>
        /// Chooses between bin location and description for sale-item text; false until
        /// SetUpPoleDisplay sets it.
        /// </summary>
        private bool _showBinLocationInPoleDisplay;

        public void SetUpPoleDisplay(bool showBinLocationInPoleDisplay)
        {
            _showBinLocationInPoleDisplay = showBinLocationInPoleDisplay;
        }

        // methods block

        #region Methods

        private void Clear()
        {
            // Clears both rows, then stops a running default-message worker. Reset makes the
            // worker's next WaitOne(0) check fail, and WaitOne here blocks until the worker's
            // finally block sets the event again. That takes up to one 50 ms sleep plus the
            // drawing step in progress.
            try
            {
                if (_lineDisplay == null)
                {
                    return;
                }

                lock (_lineDisplay)
                {
                    _lineDisplay.ClearText();
                }

                // The stop is skipped while the device reports Busy, which leaves the worker
                // running and _isThreadStarted true.
                if (_isThreadStarted && _lineDisplay.State != ControlState.Busy)
                {
                    // Signal the main thread to stop
                    _threadEvent.Reset();
                    _threadEvent.WaitOne();

                    _isThreadStarted = false;
                }
            }
            catch (Exception exp) //device is offline or disabled
            {
                // Errors from the device are shown in a message box and not rethrown.
                SelvaRel.Show(String.Format(SharedConstants.DEVICE_DEVICENOTAVAILABLE_MESSAGE + " : " + exp.Message, _deviceName), SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }

        /// <summary>
        /// Overwrites both rows with Width spaces instead of calling ClearText, and does not stop
        /// the worker.
        /// </summary>
        public void ShowEmpty()
        {
            if (_lineDisplay == null)
            {
                return;
            }

            // fill line with spaces to clear
            lock (_lineDisplay)
            {
                _lineDisplay.DisplayTextAt(0, 0, GetFullLine(""));
                _lineDisplay.DisplayTextAt(1, 0, GetFullLine(""));
            }
        }

        /// <summary>
        ///     Default message to display.
        /// </summary>
        public void ShowDefaultMessage(DefaultMessage message)
        {
            if (_lineDisplay == null)
            {
                return;
            }

            // Both rows are blanked first so a static line shorter than Width leaves no old text
            // behind; scrolling and date/time lines are left to the worker.
            ShowEmpty();
            ShowStaticLine(message.FirstLine);
            ShowStaticLine(message.SecondLine);
            // A worker that is already running keeps drawing the message it was started with; a
            // different message passed now only changes the static rows.
            if (IsAnyDynamicLine(message) && !_isThreadStarted)
            {
                StartDefaultMessagesThread(message);
            }
        }

        private bool IsAnyDynamicLine(DefaultMessage message)
        {
            // A line counts as dynamic when it scrolls or shows date/time, whatever its effect is.
            return message.FirstLine.Effect == PoleEffects.Scroll ||
                   message.SecondLine.Effect == PoleEffects.Scroll ||
                   message.FirstLine.IsDateTime ||
                   message.SecondLine.IsDateTime;
        }

        /// <summary>
        ///     Perform the POS Sales function.
        /// </summary>
        /// <param name="item">the sale item</param>
        public void ShowSaleItem(Core.Shared.Contracts.Models.ITransactionItem item)
        {
            // Clear runs before the null check because it handles a null device itself, and it
            // stops the worker before the item is drawn.
            Clear();
            if (_lineDisplay == null)
            {
                return;
            }

            // Quantity 1 or -1 on a non-weight item uses the single-item layout. Any other
            // non-zero quantity, and every weighed item with non-zero quantity, uses the quantity
            // layout. Quantity 0 leaves the display blank after Clear.
            if (Math.Abs(item.Quantity) == 1 && item.Item.ItemType != Core.Shared.Enumerations.ItemType.Weight)
            {
                ShowSingleItem(item);
            }
            else if (item.Quantity != 0)
            {
                ShowMultiItem(item);
            }
        }

        public void ShowTotal(string amount)
        {
            Clear();
            if (_lineDisplay == null)
            {
                return;
            }

            // The label goes on the left and the amount on the right, padded to Width, and row 1
            // is blanked.
            string line1 = PlaceBySides(SharedConstants.POLEDISPLAY_ACTION_TOTAL_MESAGE, amount, Width);
            lock (_lineDisplay)
            {
                _lineDisplay.DisplayTextAt(0, 0, ReplaceSpecialCurrencyFormat(line1));
                _lineDisplay.DisplayTextAt(1, 0, GetFullLine(""));
            }
        }

        public void ShowRegisterClosed()
        {
            Clear();
            // The worker loop tests this flag on every pass, so once it is false no
            // default-message worker draws again.
            _isPOSRunning = false;
            if (_lineDisplay == null)
            {
                return;
            }
            string line1 = PlaceBySides(SharedConstants.POLEDISPLAY_ACTION_REGISTERCLOSED_MESSAGE, "", Width);
            lock (_lineDisplay)
            {
                _lineDisplay.DisplayTextAt(0, 0, line1);
                _lineDisplay.DisplayTextAt(1, 0, GetFullLine(""));
            }
        }

        public void ShowTenderedAndChange(string tendered, string change)
        {
            Clear();
            if (_lineDisplay == null)
            {
                return;
            }

            // Both rows use the same label-left, amount-right layout and the currency replacement.
            string line1 = PlaceBySides(SharedConstants.POLEDISPLAY_ACTION_TENDERED_MESSAGE, tendered, Width);
            string line2 = PlaceBySides(SharedConstants.POLEDISPLAY_ACTION_CHANGE_MESSAGE, change, Width);

            lock (_lineDisplay)
            {
                _lineDisplay.DisplayTextAt(0, 0, ReplaceSpecialCurrencyFormat(line1));
                _lineDisplay.DisplayTextAt(1, 0, ReplaceSpecialCurrencyFormat(line2));
            }
        }

        private string GetDescriptionOrBinLocation(Core.Shared.Contracts.Models.ITransactionItem item)
        {
            // Bin location is used only when the option is on and the item has a non-blank bin
            // location; otherwise the original description is shown.
            if (_showBinLocationInPoleDisplay && !string.IsNullOrWhiteSpace(item.BinLocation))
            {
                return item.BinLocation;
            }

            return item.OriginalDescription;
        }

        /// <summary>
        ///     Show single item in two lines:
        ///     Item description
        ///     Item price
        /// </summary>
        private void ShowSingleItem(Core.Shared.Contracts.Models.ITransactionItem item)
        {
            // The price uses the current culture's currency format and is right-aligned to Width
            // on row 1. Row 0 is written without padding, relying on the ClearText already done by
            // Clear.
            string line2 = RenderHelper.AlightRight(string.Format(_moneyFormat, item.ExtendedPrice), Width);

            lock (_lineDisplay)
            {
                _lineDisplay.DisplayTextAt(0, 0, ReplaceSpecialCurrencyFormat(GetDescriptionOrBinLocation(item)));
                _lineDisplay.DisplayTextAt(1, 0, ReplaceSpecialCurrencyFormat(line2));
            }
        }

        /// <summary>
        ///     Show multiple items in two lines:
        ///--------------------20---------------------
        ///     Item description          qty qty UOM
        ///     Price/Uom                     ExtPrice
        /// </summary>
        /// <param name="item"></param>
        private void ShowMultiItem(Core.Shared.Contracts.Models.ITransactionItem item)
        {
            int width = _lineDisplay.Columns;

            // Extended price is recomputed as EffectivePrice times Quantity. Example: a weighed
            // item at 2.40 per kg with Quantity 1.5 and DecimalPoint 2. Row 0 ends in "1.50kg",
            // and row 1 shows the unit price with "/kg" on the left and 3.60 on the right, in the
            // current culture's currency format.
            decimal extendedPrice = item.EffectivePrice * (decimal)item.Quantity;
            string quantityText = string.Empty;
            string priceText = string.Format(_moneyFormat, item.EffectivePrice);

            if (item.Item.ItemType == Core.Shared.Enumerations.ItemType.Weight)
            {
                quantityText = item.Quantity == 0 ? "" : item.Quantity.ToString($"N{item.Item.DecimalPoint}");
                string UOM = string.IsNullOrWhiteSpace(item.UnitOfMeasure) ? "" : item.UnitOfMeasure;
                if (!string.IsNullOrWhiteSpace(UOM))
                {
                    quantityText = quantityText + UOM;
                    priceText = priceText + "/" + UOM;
                }
            }
            else
            {
                // Non-weight quantities are shown as whole numbers with group separators, for
                // example 3 or -2.
                quantityText = item.Quantity.ToString("N0"); 
            }
            
            string line1 = PlaceBySides(GetDescriptionOrBinLocation(item), quantityText, width);
            string line2 = PlaceBySides(priceText, string.Format(_moneyFormat, extendedPrice), width);

            lock (_lineDisplay)
            {
                // The text is cleared again inside the lock, right before the two rows are drawn.
                _lineDisplay.ClearText();
                _lineDisplay.DisplayTextAt(0, 0, ReplaceSpecialCurrencyFormat(line1));
                _lineDisplay.DisplayTextAt(1, 0, ReplaceSpecialCurrencyFormat(line2));
            }
        }

        /// <summary>
        ///     Builds a text line that has left and right alighned parts.
        /// </summary>
        private string PlaceBySides(string left, string right, int width)
        {
            // Parts shorter than width in total get spaces between them. Example: left "TOTAL" and
            // right "$12.50" with width 20 make 11 characters, so 9 spaces go between. At or above
            // width, the left part is passed to Reduce with width minus the right length minus
            // one, then joined with a single space.
            int length = left.Length + right.Length;
            if (length < width)
            {
                return left + new string(' ', width - length) + right;
            }

            left = left.Reduce(width - right.Length - 1);
            return left + " " + right;
        }

        /// <summary>
        ///     Fillfull the line with spaces to clear the devices screen.
        /// </summary>
        private string GetFullLine(string text)
        {
            // Text at least Width long goes through Reduce; shorter text is padded with spaces to
            // exactly Width, so GetFullLine("") is a blank row.
            if (text.Length >= Width)
            {
                return text.Reduce(Width);
            }

            text += new string(' ', Width - text.Length);
            return text;
        }

        private string ReplaceSpecialCurrencyFormat(string text)
        {
            // Every dong sign is replaced by the letter đ before the text reaches the device.
            return text.Replace("₫", "đ");
        }

        /// <summary>
        ///     Showing line:
        ///     Static
        ///     Blink
        /// </summary>
        private void ShowStaticLine(PoleLine line)
        {
            // second condition avoids static date/time
            if (line.IsDateTime)
            {
                // Date/time lines are skipped because the worker redraws them from the clock.
                return;
            }

            // Static and Blink are drawn the same way here, once; Scroll lines are left to the
            // worker.
            if (line.Effect == PoleEffects.Static || line.Effect == PoleEffects.Blink)
            {
                lock (_lineDisplay)
                {
                    _lineDisplay.DisplayTextAt(line.Row, 0, line.Message.Reduce(Width));
                }
            }
        }

        #region DefaultLines

        /// <summary>
        ///     Start processing Dynamic lines in a separate thread
        ///     Ticks are 1/20 second now
        /// </summary>
        private void StartDefaultMessagesThread(DefaultMessage message)
        {
            _isThreadStarted = true;
            // Marks the worker as running before it is queued; Clear's Reset later turns the
            // worker's WaitOne(0) checks false, which ends the loop.
            _threadEvent.Set();

            // The message object is handed to a thread-pool thread, which reads it for as long as
            // the worker runs.
            ThreadPool.QueueUserWorkItem(ProcessDynamicLines, message);
        }

        /// <summary>
        ///     Process dynamic lines in separate thread.
        /// </summary>
        private void ProcessDynamicLines(object param)
        {
            try
            {
                // The event was set when the worker was queued; Clear's Reset turns the
                // WaitOne(0) checks false, which ends the loop.
                var message = (DefaultMessage)param;

                // Time is counted in milliseconds. Each pass sleeps 50 ms and adds 50 to
                // ticksTotal, and clocks redraw when ticksTotal is a multiple of 1000. ticksTotal
                // starts again from 0 after it reaches 10000.
                int wait = 50;
                int clockInterval = 10000; // 10 seconds
                int dateTimeStep = 1000;
                int ticksTotal = 0;
                int firstLineTicks = 0;
                int secondLineTicks = 0;
                var scrollContext1 = new ScrollContext();
                var scrollContext2 = new ScrollContext();

                if (message.FirstLine.Effect == PoleEffects.Scroll)
                {
                    // Timing is turned into milliseconds at 50 per unit: Timing 4 gives 200, so
                    // the line scrolls one character every fourth pass. Timing 0 gives 0, which
                    // the checks below treat as no scrolling and which keeps the modulo from
                    // dividing by zero.
                    firstLineTicks = message.FirstLine.Timing * 50;
                }
                if (message.SecondLine.Effect == PoleEffects.Scroll)
                {
                    secondLineTicks = message.SecondLine.Timing * 50;
                }

                while (_isPOSRunning)
                {
                    // A non-blocking check: after a Reset from Clear it returns false, and the
                    // worker returns through the finally block that releases Clear.
                    if (!_threadEvent.WaitOne(0, true))
                    {
                        return;
                    }

                    if (ticksTotal % dateTimeStep == 0)
                    {
                        if (message.FirstLine.IsDateTime)
                        {
                            ProcessClock(message.FirstLine.Row, message.FirstLine.Message);
                        }
                        if (message.SecondLine.IsDateTime)
                        {
                            ProcessClock(message.SecondLine.Row, message.SecondLine.Message);
                        }
                    }
                    if (firstLineTicks != 0 && ticksTotal % firstLineTicks == 0)
                    {
                        ScrollLineStep(scrollContext1, message.FirstLine);
                    }
                    if (secondLineTicks != 0 && ticksTotal % secondLineTicks == 0)
                    {
                        ScrollLineStep(scrollContext2, message.SecondLine);
                    }

                    // Checked again after drawing, so a stop asked for during drawing ends the
                    // worker before the 50 ms sleep.
                    if (!_threadEvent.WaitOne(0, true))
                    {
                        return;
                    }

                    // The reset comes after the pass at 10000 has drawn, so the next pass counts
                    // 50. Scroll intervals that do not divide 10000 restart their rhythm at this
                    // point.
                    if (ticksTotal == clockInterval)
                    {
                        ticksTotal = 0;
                    }
                    Thread.Sleep(wait);
                    ticksTotal += wait;
                }
            }
            finally
            {
                // Signal the main thread
                _threadEvent.Set();
                // Cleared here as well as in Clear, so a worker that ends by itself lets
                // ShowDefaultMessage queue a new one later.
                _isThreadStarted = false;
            }
        }

        private void ScrollLineStep(ScrollContext context, PoleLine line)
        {
            try
            {
                // The scroll text is built on the first step as Width spaces followed by the
                // message, so the message enters from the right edge.
                if (context.ScrollLine == null)
                {
                    context.ScrollLine = new string(' ', Width) + line.Message;
                    context.TextToShow = context.ScrollLine;
                }
                //for better UI between 2 messages
                if (context.TicksCount == context.ScrollLine.Length)
                {
                    context.TicksCount = 0;
                    context.TextToShow = context.ScrollLine;
                }

                lock (_lineDisplay)
                {
                    _lineDisplay.DisplayTextAt(line.Row, 0, context.TextToShow.Reduce(Width)); // show part of string
                    context.TextToShow = context.TextToShow.Remove(0, 1); // cut first symbol
                    context.TextToShow += " ";
                }
                context.TicksCount++;
            }
            catch
            {
                //swallow exception when scroll message fail to show on pole display
            }
        }

        /// <summary>
        ///     Process lines in DateTime format.
        /// </summary>
        /// <param name="row">Row number</param>
        /// <param name="format">Formatting rule.</param>
        private void ProcessClock(int row, string format)
        {
            try
            {
                DateTime current = DateTime.Now;

                // Turns the configured pattern into a .NET custom date format. "am/pm" and its
                // variants become "tt" first so their m is left alone. n becomes m, then every m
                // becomes M for month, and "hh:MM" is turned back into minutes. For example
                // "mm/dd/yyyy hh:nn am/pm" ends as "MM/dd/yyyy hh:mm tt".
                string dateFormat = format
                    .Replace("am/pm", "tt")
                    .Replace("am\\pm", "tt")
                    .Replace("am-pm", "tt")
                    .Replace('n', 'm')
                    .Replace('m', 'M')
                    .Replace("D", "d")
                    .Replace("Y", "y")
                    .Replace("S", "s")
                    .Replace("hh:MM", "hh:mm");

                // An empty right part pads the row to Width, so a shorter time string leaves no
                // old characters behind.
                string text = PlaceBySides(current.ToString(dateFormat), "", Width);
                lock (_lineDisplay)
                {
                    _lineDisplay.DisplayTextAt(row, 0, text);
                }
            }
            catch
            {
                //swallow exception when date time message fail to show on pole display
            }
        }

        #endregion DefaultLines

        #endregion Methods

        #region Implementation of IDisposable

        private bool disposed;

        public void Dispose()
        {
            if (!disposed)
            {
                try
                {
                    // This return still runs the finally block, so an instance that never
                    // connected is marked disposed too.
                    if (_lineDisplay == null)
                    {
                        return;
                    }

                    // Clear asks the worker to stop and waits for it before the device is
                    // released, then ShowEmpty blanks both rows.
                    Clear();
                    ShowEmpty();

                    lock (_lineDisplay)
                    {
                        _lineDisplay.ClearText();
                        // Release gives up the claim taken when connecting, and Close then closes
                        // the device.
                        _lineDisplay.Release();
                        _lineDisplay.Close();
                    }
                }
                catch (Exception exception)
                {
                    //can't do dialog upond closing type exit situation.
                    Logger.WriteException(exception);
                }
                finally
                {
                    disposed = true;
                }
            }
        }

        #endregion Implementation of IDisposable
    }

    /// <summary>
    /// Scroll state that the worker keeps for one line between steps; ScrollLine is null until the
    /// first step builds it, and TicksCount counts steps since the cycle last restarted.
    /// </summary>
    internal class ScrollContext
    {
        public int TicksCount;
        public string ScrollLine;
        public string TextToShow;
    }
}
