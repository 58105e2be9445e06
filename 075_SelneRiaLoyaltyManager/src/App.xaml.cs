/*
 * Sets the process culture in the constructor and, at startup, loads the loyalty settings and
 * starts the manager controller. The culture comes from RHSettingsBase.Culture and is applied to
 * the current thread, to threads created later, and to WPF element languages. OnStartup has to
 * load the settings first, because the connection string given to ModelHelper is read from them,
 * and the controller starts only after the base startup. Unhandled dispatcher exceptions are
 * logged, then shown in a message box.
 */
using SelneRia.CustomExtension.Framework.Data;
using SelneRia.Loyalty.Common.Helpers;
using SelneRia.Loyalty.Manager.Controller;
using SelneRia.POS.Core.Shared.Helpers;
using SelneRia.POS.Core.Shared.Service.Logging;
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Threading;

namespace SelneRia.Loyalty.Manager
{
  /// <summary>
  /// Interaction logic for App.xaml
  /// </summary>
  public partial class App : System.Windows.Application
  {
    public App()
    {
      CultureInfo lCultureInfo;
      // If CultureInfo rejects the configured name, en-US is used instead.
      try
      {
        lCultureInfo = new CultureInfo(RHSettingsBase.Culture);
      }
      catch
      {
        lCultureInfo = new CultureInfo("en-US");
      }

      lCultureInfo.NumberFormat.DigitSubstitution = DigitShapes.NativeNational;
      // Currency gets as many decimal places as plain numbers; for example, NumberDecimalDigits 2
      // gives two currency decimals.
      lCultureInfo.NumberFormat.CurrencyDecimalDigits = lCultureInfo.NumberFormat.NumberDecimalDigits;

      Thread.CurrentThread.CurrentCulture = lCultureInfo;
      Thread.CurrentThread.CurrentUICulture = lCultureInfo;

      // Threads created later start with this culture, not the system one.
      CultureInfo.DefaultThreadCurrentCulture = lCultureInfo;
      CultureInfo.DefaultThreadCurrentUICulture = lCultureInfo;

      XmlLanguage lXmlLanguage = System.Windows.Markup.XmlLanguage.GetLanguage(lCultureInfo.IetfLanguageTag);
      // The private _compatibleCulture field of XmlLanguage is set by reflection, so this language
      // resolves to the customized CultureInfo with the number settings above.
      FieldInfo fi = typeof(System.Windows.Markup.XmlLanguage).GetField("_compatibleCulture", BindingFlags.NonPublic | BindingFlags.Instance);
      fi.SetValue(lXmlLanguage, lCultureInfo);
      // Every FrameworkElement that sets no Language of its own now uses this language by default.
      FrameworkElement.LanguageProperty.OverrideMetadata(typeof(FrameworkElement), new FrameworkPropertyMetadata(System.Windows.Markup.XmlLanguage.GetLanguage(lCultureInfo.IetfLanguageTag)));

      this.DispatcherUnhandledException += new DispatcherUnhandledExceptionEventHandler(this.App_DispatcherUnhandledException);
    }
    protected override void OnStartup(StartupEventArgs e)
    {
      string[] lArgs = e.Args;
      // With -c, the first argument containing ".config" is passed on, or null if no argument
      // contains it.
      if (lArgs != null && lArgs.Any(x => x == "-c"))
      {
        LoyaltyRHSettings.LoadConfig(lArgs.FirstOrDefault(x => x.Contains(".config")));
      }
      else
      {
        LoyaltyRHSettings.LoadConfig("");
      }

      // This must follow LoadConfig, because the connection string comes from the loaded settings.
      ModelHelper.SetConnectionString(RHSettingsBase.ConnectionString);

      base.OnStartup(e);

      ManagerController.Instance.Initialize();
    }

    private void App_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
    {
      // Marking the exception handled keeps the application running, and a failing logger is
      // ignored so the message box still appears.
      e.Handled = true;
      try
      {
        Logger.WriteException(e.Exception);
      }
      catch
      {
      }
      finally
      {
        MessageBox.Show(e.Exception.ToString());
      }
    }
  }
}
