/*
 * Checks that App.CheckAppRunningAlready lets only one App run per server and database, by calling
 * the private check through reflection. The static constructor answers the PresentationFramework
 * resolve request with an in-memory assembly holding only the types the check touches. A second
 * App on the same catalog reaches Application.Current.Shutdown and throws; an App on a different
 * catalog returns normally.
 */
using MELDADEX.App.Central.ImportUtility;
using MELDADEX.APP.Core.Shared;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;
using Xunit;

namespace SmallPrograms.Tests
{
    /// <summary>
    /// 053's single-instance rule, through App's own check. Mono has no WPF: here PresentationFramework
    /// resolves to an assembly holding the few types the check names; the message box answers OK at once,
    /// and Application.Current.Shutdown() throws OperationCanceledException, which stands for the shutdown.
    /// </summary>
    public class ImportUtilityTests
    {
        static ImportUtilityTests()
        {
            // Captured by the handler so the assembly is built at most once. Later requests for
            // the same name get this same instance, so the emitted types stay identical.
            AssemblyBuilder wpf = null;
            AppDomain.CurrentDomain.AssemblyResolve += (sender, e) =>
            {
                // Only the simple name before the first comma is compared, so any version or key
                // in the full name matches. Returning null leaves every other assembly to normal
                // resolution.
                if (e.Name.Split(',')[0] != "PresentationFramework")
                    return null;
                if (wpf != null)
                    return wpf;
                // The dynamic assembly takes the requested full name so the runtime accepts it as
                // the match. Run access keeps it in memory only.
                wpf = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName(e.Name), AssemblyBuilderAccess.Run);
                var module = wpf.DefineDynamicModule("PresentationFramework");
                var types = new List<Type>();
                // The four enums are emitted in this order because Show's signature picks them by
                // index: types[0] button, [1] image, [2] result, [3] options.
                foreach (var name in new[] { "MessageBoxButton", "MessageBoxImage", "MessageBoxResult", "MessageBoxOptions" })
                    types.Add(module.DefineEnum("System.Windows." + name, TypeAttributes.Public, typeof(int)).CreateType());
                var messageBox = module.DefineType("System.Windows.MessageBox", TypeAttributes.Public | TypeAttributes.Sealed);
                // Show returns MessageBoxResult, and its body only loads the constant 1 and
                // returns it. Every call therefore ends at once without waiting for a user.
                var il = messageBox.DefineMethod("Show", MethodAttributes.Public | MethodAttributes.Static, types[2], new[] { typeof(string), typeof(string), types[0], types[1], types[2], types[3] }).GetILGenerator();
                il.Emit(OpCodes.Ldc_I4_1);
                il.Emit(OpCodes.Ret);
                messageBox.CreateType();
                module.DefineType("System.Windows.StartupEventArgs", TypeAttributes.Public).CreateType();
                var application = module.DefineType("System.Windows.Application", TypeAttributes.Public);
                var constructor = application.DefineDefaultConstructor(MethodAttributes.Public);
                // Current's getter is a special-name static method, so property access binds to
                // it. Each call returns a new Application made through the default constructor.
                il = application.DefineMethod("get_Current", MethodAttributes.Public | MethodAttributes.Static | MethodAttributes.SpecialName, application, Type.EmptyTypes).GetILGenerator();
                il.Emit(OpCodes.Newobj, constructor);
                il.Emit(OpCodes.Ret);
                il = application.DefineMethod("Shutdown", MethodAttributes.Public, typeof(void), Type.EmptyTypes).GetILGenerator();
                // Shutdown's whole body is a throw, so the test observes the shutdown as an
                // OperationCanceledException instead of the process ending.
                il.ThrowException(typeof(OperationCanceledException));
                application.CreateType();
                return wpf;
            };
        }

        /// <summary>
        /// Invokes the non-public instance method by name. Reflection wraps whatever the method
        /// throws in TargetInvocationException, so the inner exception is rethrown for
        /// Assert.Throws to match.
        /// </summary>
        private static void CheckAppRunningAlready(object app)
        {
            try
            {
                typeof(App).GetMethod("CheckAppRunningAlready", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(app, null);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        [Fact]
        public void A_second_utility_on_the_same_server_and_database_shuts_down()
        {
            // The GUID suffix gives each run its own catalog name, so no earlier run or other
            // process already holds this server and database pair.
            string database = "MELDADEXCentral" + Guid.NewGuid().ToString("N");
            // Constructed only for its effect; the instance is not kept.
            new AppSettings(@"Data Source=.\SQL2016;Initial Catalog=" + database + ";Integrated Security=True");
            var first = new App();
            // The first App claims the server and database, and it must stay reachable until the
            // end of the test.
            CheckAppRunningAlready(first);

            Assert.Throws<OperationCanceledException>(() => CheckAppRunningAlready(new App()));

            // Appending 2 changes only the catalog, so this App does not meet the first one's
            // claim and its check returns without throwing.
            new AppSettings(@"Data Source=.\SQL2016;Initial Catalog=" + database + "2;Integrated Security=True");
            CheckAppRunningAlready(new App());
            // Keeps the first App reachable up to here, so it cannot be collected while the later
            // checks run.
            GC.KeepAlive(first);
        }
    }
}
