using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using Moq;
using SelneRia.POS.Core.Shared.Contracts.Extensions;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Contracts.ViewModels;
using SelneRia.POS.Core.Shared.Services;
using SelneRia.POS.Helpers;
using Xunit;

// The tests share the till's service provider.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Receipts.Tests
{
    /// <summary>
    /// The till's part: the engine's transaction, configuration and sale-screen view model (mocks
    /// that answer and raise the events of the contracts) are registered, then the extension loader
    /// creates the extension from its folder under Extensions, as the till does.
    /// </summary>
    public abstract class Till : IDisposable
    {
        protected readonly Mock<ITransaction> Transaction = new Mock<ITransaction> { DefaultValue = DefaultValue.Mock };
        protected readonly Mock<IConfiguration> Configuration = new Mock<IConfiguration> { DefaultValue = DefaultValue.Mock };
        protected readonly Mock<ITransactionViewModel> ViewModel = new Mock<ITransactionViewModel>();

        static Till()
        {
            Wpf.Resolve();
        }

        protected Till()
        {
            Transaction.Setup(t => t.Configuration).Returns(Configuration.Object);
        }

        /// <summary>
        /// Where the simulated devices of the POS for .NET stand-in write what they show or print.
        /// </summary>
        protected static string DeviceFile(string device)
        {
            return Path.Combine(Path.GetTempPath(), "Microsoft.PointOfService", device + ".txt");
        }

        protected T Load<T>(string folder)
        {
            ServiceProvider.Instance.RegisterService(typeof(ITransaction), Transaction.Object);
            ServiceProvider.Instance.RegisterService(typeof(IConfiguration), Configuration.Object);
            ServiceProvider.Instance.RegisterService(typeof(ITransactionViewModel), ViewModel.Object);
            var loaded = ExtensionLoader.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Extensions", folder), null, ServiceProvider.Instance);
            return loaded.OfType<T>().Single();
        }

        public virtual void Dispose()
        {
            foreach (var type in new[] { typeof(ITransaction), typeof(IConfiguration), typeof(ITransactionViewModel), typeof(IDevice), typeof(IDeviceCashDrawer), typeof(IReceiptPrintService) })
                ServiceProvider.Instance.UnRegisterService(type);
        }
    }

    /// <summary>
    /// Mono has no WPF. The POS contracts and the code under test name a few of its types (the
    /// transaction's Visibility, the view model's controls, the message box the devices and
    /// printers report through, the application they may shut down). Here PresentationCore and
    /// PresentationFramework resolve to assemblies that hold these types alone; the message box
    /// answers OK at once, as the cashier would, and there is no running application.
    /// </summary>
    public static class Wpf
    {
        private static readonly Dictionary<string, Assembly> assemblies = new Dictionary<string, Assembly>();

        public static void Resolve()
        {
            AppDomain.CurrentDomain.AssemblyResolve += (sender, e) =>
            {
                string name = e.Name.Split(',')[0];
                if (name != "PresentationCore" && name != "PresentationFramework")
                    return null;
                lock (assemblies)
                {
                    if (!assemblies.TryGetValue(name, out var assembly))
                        assemblies[name] = assembly = Build(e.Name, name);
                    return assembly;
                }
            };
        }

        private static Assembly Build(string fullName, string name)
        {
            var builder = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName(fullName), AssemblyBuilderAccess.Run);
            var module = builder.DefineDynamicModule(name);
            if (name == "PresentationCore")
            {
                module.DefineEnum("System.Windows.Visibility", TypeAttributes.Public, typeof(byte)).CreateType();
                module.DefineEnum("System.Windows.FlowDirection", TypeAttributes.Public, typeof(int)).CreateType();
                module.DefineType("System.Windows.UIElement", TypeAttributes.Public).CreateType();
                module.DefineType("System.Windows.IInputElement", TypeAttributes.Public | TypeAttributes.Interface | TypeAttributes.Abstract).CreateType();
                return builder;
            }

            var enums = new[] { "MessageBoxButton", "MessageBoxImage", "MessageBoxResult" }
                .Select(type => module.DefineEnum("System.Windows." + type, TypeAttributes.Public, typeof(int)).CreateType()).ToArray();
            var messageBox = module.DefineType("System.Windows.MessageBox", TypeAttributes.Public | TypeAttributes.Sealed);
            var il = messageBox.DefineMethod("Show", MethodAttributes.Public | MethodAttributes.Static, enums[2], new[] { typeof(string), typeof(string), enums[0], enums[1] }).GetILGenerator();
            il.Emit(OpCodes.Ldc_I4_1);
            il.Emit(OpCodes.Ret);
            messageBox.CreateType();

            var application = module.DefineType("System.Windows.Application", TypeAttributes.Public);
            var current = application.DefineMethod("get_Current", MethodAttributes.Public | MethodAttributes.Static | MethodAttributes.SpecialName, application, Type.EmptyTypes);
            il = current.GetILGenerator();
            il.Emit(OpCodes.Ldnull);
            il.Emit(OpCodes.Ret);
            application.DefineProperty("Current", PropertyAttributes.None, application, Type.EmptyTypes).SetGetMethod(current);
            application.DefineMethod("Shutdown", MethodAttributes.Public, typeof(void), Type.EmptyTypes).GetILGenerator().Emit(OpCodes.Ret);
            application.CreateType();

            module.DefineType("System.Windows.Controls.ContentControl", TypeAttributes.Public).CreateType();
            return builder;
        }
    }
}
