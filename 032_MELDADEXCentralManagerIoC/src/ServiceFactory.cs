namespace MELDADEX.Central.Manager.IoC 
{
	using System;
	using System.Configuration;
	using System.Linq;
	using Unity;
	using Unity.Lifetime;
	using MELDADEX.Central.Manager.Interfaces;
	using MELDADEX.Central.Manager.Interfaces.Data;
	using MELDADEX.Central.Manager.Services;
	using MELDADEX.Central.Manager.Services.Data;
    using MELDADEX.Central.Manager.Services.Legacy;

	public sealed class ServiceFactory : IServiceFactory, IUnityContainerHolder
	{
		public static readonly IServiceFactory Default = new ServiceFactory();

		private static readonly object ConfigurationLock = new object();

        private readonly IUnityContainer _container;

        private volatile bool _isConfigured;

        #region Constructors

        /// <summary>Initializes a new instance of the <see cref="ServiceFactory"/> class (defining a private default constructor).</summary>
		private ServiceFactory()
        {
			_container = new UnityContainer();
			SetUpDefaultImplementations(_container);
        }

        #endregion

        #region IServiceFactory

		void IServiceFactory.Initialize()
		{
			EnsureConfiguration();
		}

        #endregion

		#region IUnityContainerHolder

		IUnityContainer IUnityContainerHolder.Container
		{
			get { return _container; }
		}

		#endregion

        #region IServiceFactory: Resolve

        T IServiceFactory.Resolve<T>()
        {
            return _container.Resolve<T>();
        }

        object IServiceFactory.Resolve(Type type)
        {
            return _container.Resolve(type);
        }

        #endregion

        #region Helpers: Container setup

        /// <summary>
        /// Registrations that follow AutoWireInterfaces replace any auto-wired mapping for the same
        /// interface, because in Unity the last registration wins.
        /// </summary>
        private void SetUpDefaultImplementations(IUnityContainer container)
        {
            // Keep "this" (ServiceFactory) available as a service
            container.RegisterInstance<IServiceFactory>(this);

            // Try to wire up all IFoo <--> Foo pairs of interfaces and classes defined within the services
            // assembly
            AutoWireInterfaces(container);

			// Legacy settings: resolve with ContainerControlled lifetime
			container.RegisterType<IRHSettings, RHSettings>(ReuseWithinContainer);

			// UI configuration JSON provider
			container.RegisterType<IUiConfigJsonProvider, UiConfigJsonFromMainAssemblyResource>(ReuseWithinContainer);

			// Reporting helpers
        	container.RegisterType<IMeldadexTransactionContext, MeldadexTransactionContext>(NewEachTime);
            container.RegisterType<IActiveReportsManager, ActiveReportsManager>(NewEachTime);

			// ActiveReports stuff
			container.RegisterType<IActiveReportCommands, ActiveReportCommands>(ReuseWithinContainer);
        }

        private void AutoWireInterfaces(IUnityContainer container)
        {
			var serviceInterfaces = typeof(IItemQueries).Assembly.GetTypes()
				.Where(t => t.IsInterface)
				.ToArray();

			// Keyed "I" + class name, ignoring case, so ItemQueries becomes "IItemQueries". If two
			// classes share a name, the one enumerated later overwrites the earlier one.
			var implementationByName = typeof(ItemQueries).Assembly.GetTypes()
				.Where(t => !t.IsAbstract && !t.IsInterface && !t.Name.Contains("<"))
				.Aggregate(new System.Collections.Generic.Dictionary<string, Type>(StringComparer.InvariantCultureIgnoreCase), (d, t) => { d["I" + t.Name] = t; return d; });

			foreach (var serviceInterface in serviceInterfaces)
			{
				Type implementationType;
				// A matching name is not enough; a class that doesn't implement the interface is
				// skipped.
				if (implementationByName.TryGetValue(serviceInterface.Name, out implementationType)
					&& serviceInterface.IsAssignableFrom(implementationType))
					container.RegisterType(serviceInterface, implementationType, ReuseWithinContainer);
			}
        }

        #endregion

        #region Helpers: Container configuration

        private void EnsureConfiguration()
		{
			// Double-checked lock on a volatile flag, so the configuration is applied at most once
			// across threads.
			if (_isConfigured) return;
			lock (ConfigurationLock)
			{
				if (_isConfigured) return;
				// If ApplyConfiguration throws, the flag stays false and the next Initialize call
				// retries.
				ApplyConfiguration(_container);
			}
		}

		private void ApplyConfiguration(IUnityContainer container)
		{
#if UNITY_CONFIGURATION
			// The <unity> section needs Unity.Configuration, which no registry serves for Unity 5; built
			// without it (UNITY_CONFIGURATION unset), the section is not read.
			var unityConfiguration = ConfigurationManager.GetSection("unity") as Microsoft.Practices.Unity.Configuration.UnityConfigurationSection;
			if (unityConfiguration != null)
			{
				foreach (var containerElement in unityConfiguration.Containers)
				{
					// Only the unnamed container and "meldadex-container-default" are applied.
					// Their entries come after the code registrations, so they override them.
					if (string.IsNullOrEmpty(containerElement.Name) || containerElement.Name == "meldadex-container-default")
						unityConfiguration.Configure(container, containerElement.Name);
				}
			}
#endif

			_isConfigured = true;
		}

		#endregion

        #region Private Getters

        /// <summary>
        /// A lifetime manager can't be shared between registrations, so each access returns a new
        /// one.
        /// </summary>
        private static ITypeLifetimeManager ReuseWithinContainer
        {
            get { return new ContainerControlledLifetimeManager(); }
        }

        /// <summary>
        /// One instance per Resolve call, shared within that call's object graph.
        /// </summary>
        private static ITypeLifetimeManager NewEachTime
        {
            get { return new PerResolveLifetimeManager(); }
        }

        #endregion
    }
}
