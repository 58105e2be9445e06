using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using Moq;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Services;

namespace POSDialogs.Tests
{
    /// <summary>
    /// The dialogs' view models as the dashboard hands them their InitXxxArgs, on the engine's
    /// transaction (a mock) in the service provider where they take it from. Mono has no WPF: the
    /// two WPF assemblies resolve to the few types that the contracts and the view models' fields
    /// name (Visibility and the message box's enums).
    /// </summary>
    [Xunit.Collection("Dialogs")]
    public abstract class DialogTestBase : IDisposable
    {
        protected readonly Mock<ITransaction> Transaction = new Mock<ITransaction>();

        static DialogTestBase()
        {
            var wpf = new Dictionary<string, Assembly>();
            AppDomain.CurrentDomain.AssemblyResolve += (sender, e) =>
            {
                string name = e.Name.Split(',')[0];
                if (name != "PresentationCore" && name != "PresentationFramework")
                    return null;
                if (!wpf.TryGetValue(name, out var assembly))
                {
                    var builder = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName(e.Name), AssemblyBuilderAccess.Run);
                    var module = builder.DefineDynamicModule(name);
                    if (name == "PresentationCore")
                        module.DefineEnum("System.Windows.Visibility", TypeAttributes.Public, typeof(byte)).CreateType();
                    else
                        foreach (var type in new[] { "MessageBoxButton", "MessageBoxImage", "MessageBoxResult" })
                            module.DefineEnum("System.Windows." + type, TypeAttributes.Public, typeof(int)).CreateType();
                    wpf[name] = assembly = builder;
                }
                return assembly;
            };
        }

        protected DialogTestBase()
        {
            Dispose();
            ServiceProvider.Instance.RegisterService(typeof(ITransaction), Transaction.Object);
        }

        public void Dispose()
        {
            ServiceProvider.Instance.UnRegisterService(typeof(ITransaction));
        }
    }
}
