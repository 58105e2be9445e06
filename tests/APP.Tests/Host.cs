/*
 * Gives the tested forms a host built around one business context: a module manager with the
 * single module number 100 (Core), and an application manager listing two applications on that
 * module. The constructor builds Settings, FormData, CardForm and LookupForm before Core and the
 * applications, passing itself to each. Anything the tested screens do not reach is answered with
 * nothing. There is no MDI controller, and lookups return null. Module executes nothing, lists no
 * module applications and builds a new descriptor on each call. App has no menu items or access
 * rules.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using MELDADEX.APP.BO;
using MELDADEX.APP.Common;
using MELDADEX.APP.Forms;

namespace APP.Tests
{
    /// <summary>
    /// What the program that hosts the framework gives its forms (its module manager, one module
    /// and its application, the application list), as far as the tested screens use it.
    /// </summary>
    public sealed class Host : IModuleManager, IApplicationManager
    {
        private readonly ModuleAppMainBase[] _apps;

        public Host(IBusinessContext context)
        {
            Context = context;
            // A new GUID in the file name gives each host its own settings file in the temp
            // folder.
            Settings = SettingsFile.Create(Path.GetTempPath(), "APP.Tests." + Guid.NewGuid().ToString("N"));
            FormData = new FormSettings(this);
            CardForm = new CardFormManager(this);
            LookupForm = new LookupFormManager(this);
            Core = new Module(this);
            // The two applications, 111 and 112, both belong to Core; each number is also its
            // order.
            _apps = new ModuleAppMainBase[] { new App(Core, 111, "Store Manager"), new App(Core, 112, "Accounts") };
        }

        public Module Core { get; }

        public IBusinessContext Context { get; }
        public int CoreNumber { get { return 100; } }
        /// <summary>
        /// Only number 100 resolves to Core; any other number gives null.
        /// </summary>
        public IModuleContext this[int number] { get { return number == 100 ? Core : null; } }
        public SettingsFile Settings { get; }
        public FormSettings FormData { get; }
        public CardFormManager CardForm { get; }
        public LookupFormManager LookupForm { get; }
        /// <summary>
        /// No MDI controller is offered, so callers get null.
        /// </summary>
        public IMDIController Controller { get { return null; } }

        /// <summary>
        /// Every lookup returns null.
        /// </summary>
        public ILookupable LookupTable(string table, int subtype, ILookupFormRule rule, string code, params int[] modules) { return null; }

        /// <summary>
        /// Returns this host when it implements T; otherwise the as cast gives null.
        /// </summary>
        public T QueryInterface<T>() where T : class { return this as T; }

        public ModuleAppMainBase[] GetApplications() { return _apps; }

        /// <summary>
        /// Enumerating the manager yields Core alone.
        /// </summary>
        public IEnumerator<IModuleContext> GetEnumerator() { yield return Core; }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        public sealed class Module : ModuleContextBase
        {
            public Module(IModuleManager manager) : base(manager) { }
            /// <summary>
            /// A new descriptor is built on each call, with number 100 matching CoreNumber.
            /// </summary>
            public override ModuleDescriptor Descriptor { get { return new ModuleDescriptor(100, "Core", new Version(1, 0)); } }
            /// <summary>
            /// Executing a key does nothing.
            /// </summary>
            public override void Execute(string key, string param, object filters = null) { }
            public override ModuleAppBase[] GetApplications() { return new ModuleAppBase[0]; }
        }

        private sealed class App : ModuleAppMainBase
        {
            private readonly int _number;
            private readonly string _title;
            public App(ModuleContextBase module, int number, string title) : base(module) { _number = number; _title = title; }
            public override string Title { get { return _title; } }
            /// <summary>
            /// Order equals the application number, so 111 sorts before 112.
            /// </summary>
            public override int Order { get { return _number; } }
            public override int Number { get { return _number; } }
            public override rrApplicationItem[] GetMenuItems() { return new rrApplicationItem[0]; }
            public override rrAccessRule[] GetAccessRules() { return new rrAccessRule[0]; }
        }
    }
}
