using System;
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;

namespace POSViews.Tests
{
    /// <summary>
    /// Mono has no WPF. The POS contracts and the engine's view model name a few of its types
    /// (ITransaction.LicenseStatusVisibility is a System.Windows.Visibility, TaskPadContent a
    /// UIElement, FlowDirection and the dashboard a ContentControl), without which none of their objects can be
    /// made; here PresentationCore and PresentationFramework resolve to assemblies that hold these
    /// types alone. Called before a test method that names such a class is compiled.
    /// </summary>
    public static class MonoWpf
    {
        private static readonly Dictionary<string, Assembly> assemblies = new Dictionary<string, Assembly>();

        public static void Resolve()
        {
            if (Type.GetType("Mono.Runtime") == null || assemblies.Count > 0)
                return;
            var core = Define("PresentationCore");
            core.DefineEnum("System.Windows.Visibility", TypeAttributes.Public, typeof(byte)).CreateType();
            core.DefineEnum("System.Windows.FlowDirection", TypeAttributes.Public, typeof(int)).CreateType();
            core.DefineType("System.Windows.UIElement", TypeAttributes.Public).CreateType();
            Define("PresentationFramework").DefineType("System.Windows.Controls.ContentControl", TypeAttributes.Public).CreateType();
            AppDomain.CurrentDomain.AssemblyResolve += (sender, e) => assemblies.TryGetValue(e.Name.Split(',')[0], out var assembly) ? assembly : null;
        }

        private static ModuleBuilder Define(string name)
        {
            var builder = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName(name + ", Version=4.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35"), AssemblyBuilderAccess.Run);
            assemblies[name] = builder;
            return builder.DefineDynamicModule(name);
        }
    }
}
