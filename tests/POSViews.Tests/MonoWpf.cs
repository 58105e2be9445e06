using System;
using System.Reflection;
using System.Reflection.Emit;

namespace POSViews.Tests
{
    /// <summary>
    /// Mono has no WPF. ITransaction names one of its types (LicenseStatusVisibility is a
    /// System.Windows.Visibility), without which no object of the contract can be made; here
    /// PresentationCore resolves to an assembly that holds that type alone.
    /// </summary>
    public static class MonoWpf
    {
        private static Assembly presentationCore;

        public static void Resolve()
        {
            if (Type.GetType("Mono.Runtime") == null || presentationCore != null)
                return;
            var builder = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("PresentationCore, Version=4.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35"), AssemblyBuilderAccess.Run);
            builder.DefineDynamicModule("PresentationCore").DefineEnum("System.Windows.Visibility", TypeAttributes.Public, typeof(byte)).CreateType();
            presentationCore = builder;
            AppDomain.CurrentDomain.AssemblyResolve += (sender, e) => e.Name.Split(',')[0] == "PresentationCore" ? presentationCore : null;
        }
    }
}
