/*
 * Collects application-wide helpers for a WPF point-of-sale client. TypeContainer is a static map
 * from interface to implementation type, and it creates a fresh instance on each Resolve. Utils
 * holds stateless string checks and conversions: card masking; key, email, phone and numeric
 * validation; random and unique strings; and culture-aware cleanup of numbers and currency.
 * WindowStatusUtility hooks a window's load and close events to restore and save its placement
 * through UserPreferences, then clamps the window to the screen with SizeToFit and MoveIntoView; a
 * single static flag chooses per-user or shared storage for every hooked window. WindowWrapper and
 * WindowHelper expose the main WPF window as a WinForms IWin32Window owner, and WebBrowserUtility
 * sets a WebBrowser's Silent property through COM.
 */
using System;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
using Telerik.Windows.Controls;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Contracts.Views;
using SelneRia.POS.Core.Shared.Contracts.Services;
using SelneRia.POS.Core.Shared.Service.Logging;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Reflection;

using System.Text.RegularExpressions;
using System.Security.Cryptography;

using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using SelneRia.POS.Core.Shared.Utilities.JsonModel;
using SelneRia.POS.Core.Shared.Services;

namespace SelneRia.POS.Core.Shared.Utilities
{
    public static class TypeContainer
    {
        /// <summary>
        /// A later registration for an interface replaces any earlier one.
        /// </summary>
        private static Dictionary<Type, Type> typeDictionary = new Dictionary<Type, Type>();
        /// <summary>
        /// Stores the type without checking that it implements TInterface. A mismatch only shows up
        /// as an InvalidCastException in Resolve.
        /// </summary>
        public static void RegisterType<TInterface>(Type implementType)
        {
            typeDictionary[typeof(TInterface)] = implementType;
        }
        public static void RegisterType<TInterface, TImplement >() where TImplement : TInterface
        {
            typeDictionary[typeof(TInterface)] = typeof(TImplement);
        }
        /// <summary>
        /// Creates a new instance on every call through Activator.CreateInstance, so the registered
        /// type needs a public parameterless constructor. An unregistered interface yields default,
        /// which is null for reference types.
        /// </summary>
        public static TInterface Resolve<TInterface>()
        {
            if (typeDictionary.ContainsKey(typeof(TInterface)))            
                return (TInterface)Activator.CreateInstance(typeDictionary[typeof(TInterface)]);
            return default(TInterface);
        }
        /// <summary>
        /// Returns the registered type without creating an instance, or null when nothing is
        /// registered.
        /// </summary>
        public static Type GetImplementType<TInterface>()
        {
            if (typeDictionary.ContainsKey(typeof(TInterface)))
                return typeDictionary[typeof(TInterface)];
            return null;
        }
        
    }

    public class Utils
    {
        public Utils()
        {
        }

        /// <summary>
        /// Replaces every character before the last remainingChracterNumber characters with
        /// maskChar; for example, "1234567812345678" with the defaults becomes "XXXXXXXXXXXX5678".
        /// A string of four or fewer characters gets a start index of 0 and is masked entirely. If
        /// remainingChracterNumber exceeds the length, the start index is negative and nothing is
        /// masked.
        /// </summary>
        public static string MaskCardNumber(string stringToMask, char maskChar = 'X', int remainingChracterNumber = 4)
        {
            int maskStartIndex = stringToMask.Length <= 4 ? 0 : stringToMask.Length - remainingChracterNumber;

            return new string(stringToMask
                 .Select((c, i) => i < maskStartIndex ? maskChar : c)
                 .ToArray());
        }

        /// <summary>
        /// Check whether key alphanumeric.
        /// </summary>
        /// <param name="key">source key</param>
        /// <returns> true is alphanumeric, false is not </returns>
        public static bool IsKeyAlphanumeric(Key key)
        {
            // Letter keys, numpad digits and top-row digits D0–D9 pass here, together with the
            // OemMinus, Oem1 and Oem2 checks below.
            if (Key.A <= key && key <= Key.Z)
                return true;

            if (Key.NumPad0 <= key && key <= Key.NumPad9)
                return true;

            if (key == Key.OemMinus)
                return true;

            if (Key.D0 <= key && key <= Key.D9)
                return true;

            if (Key.Oem6 <= key && key <= Key.Oem3)
                return true;

            if (key == Key.Oem2)
                return true;

            if (key == Key.Oem1)
                return true;

            return false;
        }

        public static bool IsEmailValid(string emailStr)
        {
            if(string.IsNullOrEmpty(emailStr))
                return false;

            Regex r = new Regex(@"^\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*$");

            if (r.IsMatch(emailStr))
            {
                return true;
            }
            else
            {
                return false;
            }

        }
        public static bool IsPhoneNumberValid(string phoneNumStr)
        {
            if (string.IsNullOrEmpty(phoneNumStr))
                return false;

            // Accepts an optional three-digit area code, with or without parentheses, then three
            // digits and four digits, each part optionally separated by one hyphen.
            // "(123)456-7890", "123-456-7890" and the seven digits "4567890" pass, while spaces or
            // dots fail.
            Regex r = new Regex(@"^(\(?[0-9]{3}\)?)?\-?[0-9]{3}\-?[0-9]{4}$");

            if (r.IsMatch(phoneNumStr))
            {
                return true;
            }
            else
            {
                return false;
            }

        }

        // returns complete String with Zeros if necessary
        public static string CompliteWithZero(string str, int length)
        {
            // Left-pads with zeros to the given length, so ("42", 5) gives "00042". A string
            // already that long or longer is returned unchanged, and null throws.
            if (str.Length >= length)
                return str;

            return str.PadLeft(length, '0');
        }

        public static MemoryStream String2Stream(string str)
        {
            try
            {
                // Encodes as ASCII, so any non-ASCII character becomes '?'. A null string throws
                // inside GetBytes, and the catch turns that into a null return.
                return new MemoryStream(new System.Text.ASCIIEncoding().GetBytes(str));
            }
            catch
            {
                return null;                
            }
        }

        public static bool IsNumeric(string numberString)
        {
            // Null or empty input counts as numeric here.
            if (string.IsNullOrEmpty(numberString))
                return true;

            char[] number = (numberString.ToString()).ToCharArray();

            for ( int iIndex = 0; iIndex < number.Length; iIndex++ )
            {
                // Checks one character at a time, allowing digits plus '.', '-' and ','. Placement
                // is not checked, so "-1,000.5" and "1-2.3" both pass while "1e5" fails.
                if ( !Char.IsNumber(number[iIndex]) && number[iIndex].ToString() != "." && number[iIndex] != '-' 
                    && number[iIndex] != ',' )
                {
                    return false;
                }
            }
            return true;
        }

        public static string GetReceiptsTemplatePath()
        {
            // Reads a machine-wide registry key. When the key is absent, an empty string is
            // returned instead of a path.
            RegistryKey key = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Retail Management System\Store Operations\Manager\Path");
            if (key == null)
                return "";

            // Appends a Receipts subfolder to the stored Receipts value. A missing value defaults
            // to empty, which gives the relative path "Receipts".
            return Path.Combine(key.GetValue("Receipts", "").ToString(), "Receipts");
        }

        public static void ErrorMessage(Exception ex)
        {
            var message = ex.Message;
        }

        /// <summary>
        /// Random a string want, string can be Alphabet, Number and Both
        /// </summary>
        /// <param name="length"></param>
        /// <param name="bToUpper"></param>
        /// <param name="allowedChars"></param>
        /// <returns></returns>
        public static string RandomString(int length, bool bToUpper = false, string allowedChars = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789")
        {
            // A length of 0 is allowed and returns an empty string, because the fill loop never
            // runs.
            if (length < 0) throw new ArgumentOutOfRangeException("length", "length cannot be less than zero.");
            if (string.IsNullOrEmpty(allowedChars)) throw new ArgumentException("allowedChars may not be empty.");

            const int byteSize = 0x100;
            // Duplicates are removed, so "aab" yields a two-character set. At most 256 distinct
            // characters are allowed, because each pick comes from one random byte.
            var allowedCharSet = new HashSet<char>(allowedChars).ToArray();
            if (byteSize < allowedCharSet.Length) throw new ArgumentException(String.Format("allowedChars may contain no more than {0} characters.", byteSize));


            // Guid.NewGuid and System.Random are not particularly random. By using a
            // cryptographically-secure random number generator, the caller is always
            // protected, regardless of use.
            using (var rng = new System.Security.Cryptography.RNGCryptoServiceProvider())
            {
                var result = new StringBuilder();
                var buf = new byte[128];
                // Random bytes are drawn 128 at a time, and the loop refills the buffer until
                // enough bytes have survived the rejection step below.
                while (result.Length < length)
                {
                    rng.GetBytes(buf);
                    for (var i = 0; i < buf.Length && result.Length < length; ++i)
                    {
                        // Divide the byte into allowedCharSet-sized groups. If the
                        // random value falls into the last group and the last group is
                        // too small to choose from the entire allowedCharSet, ignore
                        // the value in order to avoid biasing the result.
                        var outOfRangeStart = byteSize - (byteSize % allowedCharSet.Length);
                        // Example with the default 62 characters: 256 % 62 = 8, so outOfRangeStart
                        // is 248. Bytes 248–255 are skipped, and byte 100 selects index 100 % 62 =
                        // 38, which gives each character exactly four accepting byte values.
                        if (outOfRangeStart <= buf[i]) continue;
                        result.Append(allowedCharSet[buf[i] % allowedCharSet.Length]);
                    }
                }

                var convertedString = result.ToString();

                // Upper-casing happens after selection. With bToUpper and the default set, each
                // upper-case letter therefore comes out twice as often as each digit (2 of 62
                // picks against 1).
                return bToUpper ? convertedString.ToUpper() : convertedString.ToString();;
            }
        }

        /// <summary>
        /// Uses the same rejection-sampling scheme as the overload above, but has no default
        /// character set and always upper-cases the result.
        /// </summary>
        public static string RandomString(int length, string allowedChars)
        {
            bool bToUpper = true;
            if (length < 0) throw new ArgumentOutOfRangeException("length", "length cannot be less than zero.");
            if (string.IsNullOrEmpty(allowedChars)) throw new ArgumentException("allowedChars may not be empty.");

            const int byteSize = 0x100;
            var allowedCharSet = new HashSet<char>(allowedChars).ToArray();
            if (byteSize < allowedCharSet.Length) throw new ArgumentException(String.Format("allowedChars may contain no more than {0} characters.", byteSize));


            // Guid.NewGuid and System.Random are not particularly random. By using a
            // cryptographically-secure random number generator, the caller is always
            // protected, regardless of use.
            RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider();
            {
                var result = new StringBuilder();
                var buf = new byte[128];
                while (result.Length < length)
                {
                    rng.GetBytes(buf);
                    for (var i = 0; i < buf.Length && result.Length < length; ++i)
                    {
                        // Divide the byte into allowedCharSet-sized groups. If the
                        // random value falls into the last group and the last group is
                        // too small to choose from the entire allowedCharSet, ignore
                        // the value in order to avoid biasing the result.
                        var outOfRangeStart = byteSize - (byteSize % allowedCharSet.Length);
                        if (outOfRangeStart <= buf[i]) continue;
                        result.Append(allowedCharSet[buf[i] % allowedCharSet.Length]);
                    }
                }

                var convertedString = result.ToString();
                rng = null;
                return bToUpper ? convertedString.ToUpper() : convertedString.ToString(); ;
            }
        }

        public static string GetUniqueKey(int length, bool bToUpper = false)
        {
            string uniqueString = string.Empty;
            while (uniqueString.Length < length )
            {
                // Each pass appends the hash code of a new GUID string in lower-case hex, at most
                // eight characters per pass because leading zeros are dropped. Passes continue
                // until at least length characters exist.
                uniqueString += Guid.NewGuid().ToString().GetHashCode().ToString("x");
            }
            // With a length of 0 or less, the loop never runs and this throws. Otherwise the
            // string is already long enough and is cut to length; for example, a length of 10
            // takes the first ten characters of at least two hash chunks.
            if (length <= 0 || length > uniqueString.Length)
                throw new ArgumentException("Length must be between 1 and " + uniqueString.Length);            
            var result = uniqueString.Substring(0, length);
            return bToUpper ? result.ToUpper() : result;
        }

        public static void ErrorMessageEx(Exception ex)
        {
            string msg = ex.Message;
            // Hands the whole exception to Logger.WriteException.
            Logger.WriteException(ex);
        }

        public static bool IsCurrentAppRunned()
        {
            // True when more than one process shares this process's name, meaning another copy is
            // running. A different program with the same executable name also counts.
            return System.Diagnostics.Process.GetProcessesByName(System.Diagnostics.Process.GetCurrentProcess().ProcessName).Length > 1;
        }

        [Obsolete("Use ErrorMessage(Exception ex) instead")]
        public static void Error(Exception e)
        {
            ErrorMessage(e);
        }

        /// <summary>
        /// This function to replace input string numeric value to formated number decimal separator
        /// </summary>
        /// <param name="value">input string value.</param>
        /// <returns>Replaced to number decimal separator</returns>
        public static string GetNumericValueByNumberDecimalSeparator(string value)
        {
            // Starts from the input unchanged. Each of the three checks below tests the original
            // value, so a later match overrides an earlier result.
            string result = value;
            var numberDecimalSeparator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator.ToString();

            // When both separators are present, commas are treated as grouping and dropped, and
            // the dot becomes the culture's separator. Under a comma culture, "1,234.5" becomes
            // "1234,5", and the next two checks then skip because the input already contains a
            // comma.
            if (value.Contains(".") && value.Contains(","))
            {
                result = value.Replace(",", string.Empty).Replace(".", numberDecimalSeparator);
            }

            // When only a comma is present and the culture's separator is not a comma, the comma
            // is replaced: "1,5" becomes "1.5" under a dot culture.
            if (value.Contains(",") && !value.Contains(numberDecimalSeparator))
            {
                result = value.Replace(",", numberDecimalSeparator);
            }

            // When only a dot is present and the culture's separator is not a dot, the dot is
            // replaced: "1.5" becomes "1,5" under a comma culture. A null value throws on the
            // first Contains.
            if (value.Contains(".") && !value.Contains(numberDecimalSeparator))
            {
                result = value.Replace(".", numberDecimalSeparator);
            }

            return result;
        }

        /// <summary>
        /// Replace currency symbol input string value
        /// </summary>
        /// <param name="value">src string</param>
        /// <returns>returned value</returns>
        public static string ReplaceCurrencySymbol(string value)
        {
            // \p{Sc} matches a single Unicode currency-symbol character, and only the first one
            // found is considered.
            Regex regexCurrency = new Regex(@"\p{Sc}");            
            var currencySymbol = regexCurrency.Match(value).Value;

            // Text with no symbol character, including text whose culture symbol is made of
            // letters, falls back to the current culture's symbol.
            if (string.IsNullOrEmpty(currencySymbol))
            {
                currencySymbol = CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol;
            }
            else if (currencySymbol != CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol && value.Contains(CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol))
            {
                // A foreign symbol that appears alongside the culture's own symbol loses to it, so
                // only the culture's symbol is stripped.
                currencySymbol = CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol;
            }

            // Removes every occurrence of the chosen symbol. Under a "$" culture, "$12.50" becomes
            // "12.50" and "€5" becomes "5".
            return value.Replace(currencySymbol, string.Empty);
        }
    }


    public static class WebBrowserUtility
    {
        /// <summary>
        /// A WebBrowser control with no ActiveX version specified defaults to using the maximum
        /// IE version supported for the user machine's platform. In some cases, it's desirable
        /// to prevent script execution in the WebBrowser control. At that point, ActiveX Silent
        /// property can be used to indicate if dialog box will be prevented in the WebBrowser.
        /// Please note that this application setting is not to set the minimum or maximum ActiveX
        /// control usage. It can only be used for a finer grain control to prevent changing
        /// WebBrowser control, typically in cases where rendered contents in the browser control
        /// are not entirely trusted and cannot afford any mischievous execution in any ActiveX
        /// controls. This value can only be enabled or disabled at runtime and cannot be set in
        /// a non-volatile manner since there can be WebBrowser control or Frame Elements running
        /// different WebSites, and each WebSite typically needs to have different settings.
        /// </summary>
        /// <param name="browser"></param>
        /// <param name="silent"></param>
        public static void SetSilent(System.Windows.Controls.WebBrowser browser, bool silent)
        {
            // The COM lookup needs a loaded document. When Document is not yet available, or does
            // not expose the provider interface, the call does nothing.
            if (browser == null)
                throw new ArgumentNullException("browser");

            // get an IWebBrowser2 from the document
            IOleServiceProvider sp = browser.Document as IOleServiceProvider;
            if (sp != null)
            {
                Guid IID_IWebBrowserApp = new Guid("0002DF05-0000-0000-C000-000000000046");
                Guid IID_IWebBrowser2 = new Guid("D30C1661-CDAF-11d0-8A3E-00C04FC9E26E");

                object webBrowser;
                // Asks the document's service provider for the hosting browser object. The HRESULT
                // is ignored, and success is judged only by a non-null result.
                sp.QueryService(ref IID_IWebBrowserApp, ref IID_IWebBrowser2, out webBrowser);
                if (webBrowser != null)
                {
                    // Sets Silent through a late-bound IDispatch property put, so no typed browser
                    // interop interface is needed.
                    webBrowser.GetType().InvokeMember("Silent", BindingFlags.Instance | BindingFlags.Public | BindingFlags.PutDispProperty, null, webBrowser, new object[] { silent });
                }
            }
        }

        /// <summary>
        /// Minimal COM import of the OLE service-provider interface. It is declared with
        /// PreserveSig, so a failure returns an HRESULT instead of throwing.
        /// </summary>
        [ComImport, Guid("6D5140C1-7436-11CE-8034-00AA006009FA"), InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
        private interface IOleServiceProvider
        {
            [PreserveSig]
            int QueryService([In] ref Guid guidService, [In] ref Guid riid,
                [MarshalAs(UnmanagedType.IDispatch)] out object ppvObject);
        }
    }

    /// <summary>
    /// Window saved and restored
    /// </summary>
    public static class WindowStatusUtility
    {
        /// <summary>
        /// One flag serves all hooked windows. Each InitWindowState call overwrites it, so the most
        /// recent call decides whether every window's later load and close use per-user or shared
        /// preferences.
        /// </summary>
        private static bool _isGlobal = false;


        /// <summary>
        /// Subscribes restore-on-load and save-on-close handlers: plain WPF windows save on Closed,
        /// RadWindows save on PreviewClosed, and any other object is ignored. Calling this twice
        /// for one window attaches the handlers twice.
        /// </summary>
        public static void InitWindowState(object windowType, bool isGlobal = false)
        {
            _isGlobal = isGlobal;

            if (windowType is System.Windows.Window)
            {
                (windowType as System.Windows.Window).Loaded += Window_Loaded;

                (windowType as System.Windows.Window).Closed += Window_Closed;                

            }
            else if (windowType is Telerik.Windows.Controls.RadWindow)
            {
                (windowType as Telerik.Windows.Controls.RadWindow).Loaded += Window_Loaded;

                (windowType as Telerik.Windows.Controls.RadWindow).PreviewClosed += Window_PreviewClosed;
            }
        }

        /// <summary>
        /// Detaches exactly the handlers InitWindowState attached, with the matching event for each
        /// window kind.
        /// </summary>
        public static void RemoveEvent(object windowType)
        {
            if (windowType is System.Windows.Window)
            {
                (windowType as System.Windows.Window).Loaded -= Window_Loaded;

                (windowType as System.Windows.Window).Closed -= Window_Closed;

            }
            else if (windowType is Telerik.Windows.Controls.RadWindow)
            {
                (windowType as Telerik.Windows.Controls.RadWindow).Loaded -= Window_Loaded;

                (windowType as Telerik.Windows.Controls.RadWindow).PreviewClosed -= Window_PreviewClosed;
            }
        }

        static void Window_Closed(object sender, EventArgs e)
        {
            var serviceProvider = SelneRia.POS.Core.Shared.Services.ServiceProvider.Instance;
            // Placement is not saved when a security service is registered but no cashier is
            // signed in. When no security service is registered, placement is always saved.
            if (serviceProvider.IsRegistered(typeof(ISecurity)) && ((ISecurity)serviceProvider.GetService(typeof(ISecurity))).Cashier == null)
                return;

            var senderWindow = sender as Window;
            if (senderWindow == null)
                return;

            // Records are keyed "window_" plus the window's Name, so windows that share a Name
            // share one record. The existing record is loaded first so that fields not written
            // below keep their earlier values.
            WindowStatus wsModel = null;
            if (!_isGlobal)
                wsModel = UserPreferences.Get<WindowStatus>("window_" + senderWindow.Name);
            else
                wsModel = UserPreferences.GetShared<WindowStatus>("window_" + senderWindow.Name);
            if (wsModel == null)
                wsModel = new WindowStatus();

            wsModel.WindowLeft = senderWindow.Left;
            wsModel.WindowTop = senderWindow.Top;

            // Size is written only when the window is not maximized; otherwise the previously
            // stored Height and Width are kept.
            if (senderWindow.WindowState == WindowState.Maximized)
            {
                wsModel.IsMaximized = true;
            }
            else
            {
                wsModel.IsMaximized = false;
                wsModel.WindowHeight = senderWindow.Height;
                wsModel.WindowWidth = senderWindow.Width;
            }

            if (!_isGlobal)
                UserPreferences.Set<WindowStatus>("window_" + senderWindow.Name, wsModel);
            else
                UserPreferences.SetShared<WindowStatus>("window_" + senderWindow.Name, wsModel);

        }

        /// <summary>
        /// Same save logic as Window_Closed, run from RadWindow's PreviewClosed so placement is
        /// read before the window closes.
        /// </summary>
        static void Window_PreviewClosed(object sender, Telerik.Windows.Controls.WindowPreviewClosedEventArgs e)
        {
            var serviceProvider = SelneRia.POS.Core.Shared.Services.ServiceProvider.Instance;
            if (serviceProvider.IsRegistered(typeof(ISecurity)) && ((ISecurity)serviceProvider.GetService(typeof(ISecurity))).Cashier == null)
                return;
            var senderWindow = sender as Telerik.Windows.Controls.RadWindow;
            if (senderWindow == null)
                return;

            WindowStatus wsModel = null;
            if (!_isGlobal)
                wsModel = UserPreferences.Get<WindowStatus>("window_" + senderWindow.Name);
            else
                wsModel = UserPreferences.GetShared<WindowStatus>("window_" + senderWindow.Name);
            if (wsModel == null)
                wsModel = new WindowStatus();

            wsModel.WindowLeft = senderWindow.Left;
            wsModel.WindowTop = senderWindow.Top;

            if (senderWindow.WindowState == WindowState.Maximized)
            {
                wsModel.IsMaximized = true;
            }
            else
            {
                wsModel.IsMaximized = false;
                wsModel.WindowHeight = senderWindow.Height;
                wsModel.WindowWidth = senderWindow.Width;
            }

            if (!_isGlobal)
                UserPreferences.Set<WindowStatus>("window_" + senderWindow.Name, wsModel);
            else
                UserPreferences.SetShared<WindowStatus>("window_" + senderWindow.Name, wsModel);

        }

        static void Window_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            WindowStatus wsModel = null;
            if (sender is System.Windows.Window)
            {
                var senderWindow = sender as System.Windows.Window;
                if (!_isGlobal)
                    wsModel = UserPreferences.Get<WindowStatus>("window_" + senderWindow.Name);
                else
                    wsModel = UserPreferences.GetShared<WindowStatus>("window_" + senderWindow.Name);

                // A plain window with no saved record keeps its own designed size and position.
                if (wsModel == null)
                    return;

                senderWindow.Left = wsModel.WindowLeft;
                senderWindow.Top = wsModel.WindowTop;
                if (wsModel.IsMaximized)
                    senderWindow.WindowState = WindowState.Maximized;
                else
                {
                    senderWindow.WindowState = WindowState.Normal;
                    // A manual startup location stops WPF from replacing the restored Left and Top
                    // with its own placement.
                    senderWindow.WindowStartupLocation = WindowStartupLocation.Manual;
                    senderWindow.Height = wsModel.WindowHeight;
                    senderWindow.Width = wsModel.WindowWidth;
                }

                // Clamping comes after restoring, so a record saved on a larger or extra monitor
                // still opens on the visible screen.
                SizeToFit(senderWindow);
                MoveIntoView(senderWindow);

            }
            else if (sender is Telerik.Windows.Controls.RadWindow)
            {
                var senderWindow = sender as Telerik.Windows.Controls.RadWindow;
                if (!_isGlobal)
                    wsModel = UserPreferences.Get<WindowStatus>("window_" + senderWindow.Name);
                else
                    wsModel = UserPreferences.GetShared<WindowStatus>("window_" + senderWindow.Name);

                // A RadWindow with no saved record is centred on the primary screen at half the
                // screen's height and two-thirds its width; on 1920×1080 that is 1280×540 at Left
                // 320, Top 270.
                if (wsModel == null)
                {
                    senderWindow.WindowState = WindowState.Normal;
                    senderWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                    senderWindow.Height = SystemParameters.PrimaryScreenHeight * 1.0d / 2.0d;
                    senderWindow.Width = SystemParameters.PrimaryScreenWidth * 2.0d / 3.0d;

                    senderWindow.Left = (SystemParameters.PrimaryScreenWidth - senderWindow.Width) / 2;
                    senderWindow.Top = (SystemParameters.PrimaryScreenHeight - senderWindow.Height) / 2;

                    SizeToFit(senderWindow);
                    MoveIntoView(senderWindow);
                    return;
                }

                senderWindow.Left = wsModel.WindowLeft;
                senderWindow.Top = wsModel.WindowTop;
                if (wsModel.IsMaximized)
                    senderWindow.WindowState = WindowState.Maximized;
                else
                {
                    senderWindow.WindowState = WindowState.Normal;
                    senderWindow.WindowStartupLocation = WindowStartupLocation.Manual;
                    // Content sizing is turned off so that the restored Height and Width take
                    // effect.
                    senderWindow.SizeToContent = false;
                    senderWindow.Height = wsModel.WindowHeight;
                    senderWindow.Width = wsModel.WindowWidth;
                }

                SizeToFit(senderWindow);
                MoveIntoView(senderWindow);
            }
        }

        public static void SetStandardWindow(RadWindow window)
        {
            window.WindowState = WindowState.Maximized;
        }

        /// <summary>
        /// Re-size lager than work area
        /// </summary>
        /// <param name="windowType"></param>
        public static void SizeToFit(object windowType)
        {
            // Shrinks any dimension that is larger than the primary work area, so a Height of 1200
            // on a 1040-high work area becomes 1040. Position is not changed here.
            if (windowType is System.Windows.Window)
            {
                var senderWindow = windowType as System.Windows.Window;
                if (senderWindow.Height > SystemParameters.WorkArea.Height)
                {
                    senderWindow.Height = SystemParameters.WorkArea.Height;
                }
                if (senderWindow.Width > SystemParameters.WorkArea.Width)
                {
                    senderWindow.Width = SystemParameters.WorkArea.Width;
                }
            }
            else if (windowType is Telerik.Windows.Controls.RadWindow)
            {
                var radWindow = windowType as Telerik.Windows.Controls.RadWindow;

                if (radWindow.Height > SystemParameters.WorkArea.Height)
                {
                    radWindow.Height = SystemParameters.WorkArea.Height;
                }

                if (radWindow.Width > SystemParameters.WorkArea.Width)
                {
                    radWindow.Width = SystemParameters.WorkArea.Width;
                }
            }
        }

        public static void MoveIntoView(object windowType)
        {
            if (windowType is System.Windows.Window)
            {
                var senderWindow = windowType as System.Windows.Window;
                // A window whose centre lies beyond the virtual screen's bottom or right edge is
                // pulled back flush with that edge. For example, Top 900 and Height 400 on a
                // 1080-high screen give 1100 > 1080, so Top becomes 680.
                if (senderWindow.Top + senderWindow.Height / 2 > SystemParameters.VirtualScreenHeight)
                {
                    senderWindow.Top = SystemParameters.VirtualScreenHeight - senderWindow.Height;
                }
                if ((senderWindow.Left + senderWindow.Width / 2) > SystemParameters.VirtualScreenWidth)
                {
                    senderWindow.Left = SystemParameters.VirtualScreenWidth - senderWindow.Width;
                }
                // Negative coordinates are clamped last, so a window taller or wider than the
                // screen ends up at 0 instead of off the top or left.
                if (senderWindow.Top < 0)
                {
                    senderWindow.Top = 0;
                }
                if (senderWindow.Left < 0)
                {
                    senderWindow.Left = 0;
                }
            }
            else if (windowType is Telerik.Windows.Controls.RadWindow)
            {
                var radWindow = windowType as Telerik.Windows.Controls.RadWindow;
                if (radWindow.Top + radWindow.Height / 2 > SystemParameters.VirtualScreenHeight)
                {
                    radWindow.Top = SystemParameters.VirtualScreenHeight - radWindow.Height;
                }
                if ((radWindow.Left + radWindow.Width / 2) > SystemParameters.VirtualScreenWidth)
                {
                    radWindow.Left = SystemParameters.VirtualScreenWidth - radWindow.Width;
                }
                if (radWindow.Top < 0)
                {
                    radWindow.Top = 0;
                }
                if (radWindow.Left < 0)
                {
                    radWindow.Left = 0;
                }
            }
        }
    }

    // Implements IWin32Window
    public class WindowWrapper : IWin32Window
    {
        public WindowWrapper(IntPtr handle)
        {
            _hwnd = handle;
        }

        /// <summary>
        /// WindowInteropHelper reports IntPtr.Zero until the window's native handle exists. The
        /// handle is captured once here and not read again.
        /// </summary>
        public WindowWrapper(System.Windows.Window window)
        {
            _hwnd = new System.Windows.Interop.WindowInteropHelper(window).Handle;
        }

        public IntPtr Handle
        {
            get { return _hwnd; }
        }

        private IntPtr _hwnd;
    }

    public static class WindowHelper
    {
        // To use Windows.Forms.*** Open/Save dialogs
        public static System.Windows.Forms.IWin32Window GetWin32Window()
        {
            var serviceProvider = SelneRia.POS.Core.Shared.Services.ServiceProvider.Instance;
            // Returns null when no IPOSMainWindow service is registered. Otherwise it wraps the
            // WPF window that contains the main-window object, so WinForms dialogs get an owner.
            if (serviceProvider.IsRegistered(typeof(IPOSMainWindow)))
            {
                return new WindowWrapper(Window.GetWindow((DependencyObject)((IPOSMainWindow)serviceProvider.GetService(typeof(IPOSMainWindow))).GetMainWindow()));
            }
            return null;
        }
    }
}
