using System;
using System.Configuration;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using Unity;
using Unity.Lifetime;
using CYVANO.MultiLicensingManager.Interfaces;
using MELDADEX.Central.Manager.Services.Legacy;
using CYVANO.MultiLicensingManager.Services;

namespace CYVANO.MultiLicensingManager.IoC
{
    /// <summary>
    /// Wraps one Unity container per instance. Default is a process-wide instance built when the
    /// type initializes.
    /// </summary>
    public sealed class ServiceFactory : IServiceFactory, IUnityContainerHolder
    {
        public static readonly IServiceFactory Default = new ServiceFactory();
        private static readonly object ConfigurationLock = new object();
        private readonly IUnityContainer _container;
        private volatile bool _isConfigured;

        /// <summary>
        /// Defaults are registered here. Registrations from the config file are applied only by
        /// Initialize, and for the same type they replace these.
        /// </summary>
        public ServiceFactory()
        {
            _container = new UnityContainer();
            SetUpDefaultImplementations(_container);
        }

        #region IServiceFactory methods

        void IServiceFactory.Initialize()
        {
            EnsureConfiguration();
        }

        IUnityContainer IUnityContainerHolder.Container => _container;

        T IServiceFactory.Resolve<T>()
        {
            return _container.Resolve<T>();
        }

        object IServiceFactory.Resolve(Type type)
        {
            return _container.Resolve(type);
        }

        #endregion

        private void SetUpDefaultImplementations(IUnityContainer container)
        {
            // Registering itself lets classes take IServiceFactory as a constructor dependency and
            // receive this same instance.
            container.RegisterInstance<IServiceFactory>(this);
            // Auto-wiring runs first so the explicit registrations below replace any convention
            // match for the same interfaces.
            AutoWireInterfaces(container);
            container.RegisterType<IRHSettings, RHSettings>(ReuseWithinContainer);
            // The settings (joined into the Central Manager's services) read the central configuration with these.
            container.RegisterType<MELDADEX.Central.Manager.Interfaces.IMeldadexLogger, MELDADEX.Central.Manager.Services.MeldadexLogger>(ReuseWithinContainer);
            container.RegisterType<MELDADEX.Central.Manager.Interfaces.ICryptographyManager, MELDADEX.Central.Manager.Services.CryptographyManager>(ReuseWithinContainer);
            container.RegisterType<IUiConfigJsonProvider, UiConfigJsonFromMainAssemblyResource>(ReuseWithinContainer);
            container.RegisterType<IMeldadexTransactionContext, MeldadexTransactionContext>(NewEachTime);
        }

        /// <summary>
        /// Convention: an interface IFoo in the IConnectionStringFactory assembly maps to class Foo
        /// from that assembly as a per-container singleton, provided Foo implements it. Names
        /// compare ignoring case.
        /// </summary>
        private void AutoWireInterfaces(IUnityContainer container)
        {
            // If a type fails to load, no convention registrations are made, but the explicit
            // registrations after this call still run.
            try
            {
                var interfaces =
                    typeof(IConnectionStringFactory).Assembly
                        .GetTypes()
                        .Where(t => t.IsInterface)
                        .ToArray();
                var implementations =
                    typeof(IConnectionStringFactory).Assembly.GetTypes().Where(t =>
                        t.IsAbstract == false && t.IsInterface == false && !t.Name.Contains("<"))
                        .Aggregate(
                            new System.Collections.Generic.Dictionary<string, System.Type>(StringComparer
                                .InvariantCultureIgnoreCase),
                            (d, t) =>
                            {
                                // If two classes share a name across namespaces, the one GetTypes
                                // lists later wins.
                                d["I" + t.Name] = t;
                                return d;
                            });
                foreach (var @interface in interfaces)
                {
                    Type impl;
                    // A name match that does not implement the interface is skipped.
                    if (implementations.TryGetValue(@interface.Name, out impl) && @interface.IsAssignableFrom(impl))
                        container.RegisterType(@interface, impl, ReuseWithinContainer);
                }
            }
            catch (ReflectionTypeLoadException exc)
            {
                var msg = new StringBuilder();
                foreach (var e in exc.LoaderExceptions)
                {
                    msg.AppendLine(e.Message);
                    var fileNotFoundException = e as System.IO.FileNotFoundException;
                    if (fileNotFoundException != null)
                        if (!string.IsNullOrEmpty(fileNotFoundException.FusionLog))
                        {
                            msg.AppendLine("Fusion Log:");
                            msg.AppendLine(fileNotFoundException.FusionLog);
                        }

                    msg.AppendLine();
                }

                msg.ToString();
            }
        }

        /// <summary>
        /// Double-checked lock. Volatile _isConfigured lets the common path skip the lock, and the
        /// re-check inside stops two threads applying config twice. The lock is static, so all
        /// instances share it.
        /// </summary>
        private void EnsureConfiguration()
        {
            if (!_isConfigured)
                lock (ConfigurationLock)
                {
                    if (!_isConfigured)
                        ApplyConfiguration(_container);
                }
        }

        private void ApplyConfiguration(IUnityContainer container)
        {
            // Applies only the unnamed container and the meldadex-container-default container from the
            // "unity" section. A missing section still marks configuration as done.
#if UNITY_CONFIGURATION
            // The <unity> section needs Unity.Configuration, which no registry serves for Unity 5; built
            // without it (UNITY_CONFIGURATION unset), the section is not read.
            var configurationSection = ConfigurationManager.GetSection("unity") as Microsoft.Practices.Unity.Configuration.UnityConfigurationSection;
            if (configurationSection != null)
                foreach (var containerElement in configurationSection.Containers)
                    if (string.IsNullOrEmpty(containerElement.Name) || containerElement.Name == "meldadex-container-default")
                        configurationSection.Configure(container, containerElement.Name);
#endif

            _isConfigured = true;
        }

        /// <summary>
        /// A property, not a field, so each registration gets its own manager.
        /// ContainerControlledLifetimeManager keeps one object per container.
        /// </summary>
        private static ITypeLifetimeManager ReuseWithinContainer => new ContainerControlledLifetimeManager();

        /// <summary>
        /// PerResolveLifetimeManager shares one instance within a single Resolve call, so each
        /// resolve of IMeldadexTransactionContext gets a separate context.
        /// </summary>
        private static ITypeLifetimeManager NewEachTime => new PerResolveLifetimeManager();
    }
}
