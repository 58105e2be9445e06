/*
 * Sets up the WPF application's culture, startup and global error handling. The constructor builds
 * one culture from the central settings, falling back to en-US, and applies it to the current
 * thread, to threads created later and to WPF's default element language. It also subscribes the
 * dispatcher exception handler. OnStartup then hands control to the central manager controller.
 */
using SelneRia.CustomExtension.Framework.MVVM;
using SelneRia.Loyalty.CentralManager.Controller;
using SelneRia.POS.Core.Shared.Service.Logging;
using System;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Threading;

namespace SelneRia.Loyalty.CentralManager
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        public App()
        {
            // set culture info
            CultureInfo culture;
            // Any exception while building the configured culture, such as an unknown name, falls
            // back to en-US.
            try
            {
                culture = new CultureInfo(Common.Helpers.Central.CentralRHSettings.Culture);
            }
            catch
            {
                culture = new CultureInfo("en-US");
            }

            culture.NumberFormat.DigitSubstitution = DigitShapes.NativeNational;
            // Currency values get the same number of decimals as plain numbers, so a culture with
            // two number decimals also shows currency with two.
            culture.NumberFormat.CurrencyDecimalDigits = culture.NumberFormat.NumberDecimalDigits;

            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = culture;

            CultureInfo.DefaultThreadCurrentCulture = culture;
            CultureInfo.DefaultThreadCurrentUICulture = culture;

            var language = XmlLanguage.GetLanguage(culture.IetfLanguageTag);
            // Stores this modified culture object in the XmlLanguage's private field, so WPF's
            // language for this tag carries the changed number format.
            typeof(XmlLanguage).GetField("_compatibleCulture", BindingFlags.Instance | BindingFlags.NonPublic)
                               .SetValue(language, culture);

            // Makes this language the default for every FrameworkElement. It runs in the
            // constructor, so it is in place before the shell is created.
            FrameworkElement.LanguageProperty.OverrideMetadata(typeof(FrameworkElement), new FrameworkPropertyMetadata(language));

            this.DispatcherUnhandledException += App_DispatcherUnhandledException;
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            CentralManagerController.Instance.Initialize();
        }

        private void App_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            // Marking the exception handled keeps the application running. A failure while logging
            // is swallowed, and the full exception text is shown either way.
            e.Handled = true;

            try
            {
                POS.Core.Shared.Service.Logging.Logger.WriteException(e.Exception);
            }
            catch
            {
                // no error
            }
            finally
            {
                MessageBox.Show(e.Exception.ToString());
            }
        }
    }
}
