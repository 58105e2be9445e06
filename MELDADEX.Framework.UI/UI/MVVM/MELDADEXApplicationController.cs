using System;
using System.Windows;
using MELDADEX.Framework.MVVM.Managers;
using Microsoft.Extensions.DependencyInjection;

namespace MELDADEX.Framework.UI.MVVM
{
    /// <summary>
    /// Starts a WPF program: OnInitialize, then the components that RegisterComponents names (one
    /// instance each, made on first request with the components its constructor takes), then the
    /// shell that OpenShell opens.
    /// </summary>
    public abstract class MELDADEXApplicationController
    {
        private readonly IServiceCollection components = new ServiceCollection();

        public MELDADEXServiceProvider ServiceProvider { get; private set; }

        public DependencyObject Shell { get; private set; }

        public void Initialize()
        {
            OnInitialize();
            RegisterComponents();
            ServiceProvider = new MELDADEXServiceProvider(components.BuildServiceProvider());
            ViewManager.ServiceProvider = ServiceProvider;
            Shell = OpenShell();
        }

        protected virtual void OnInitialize()
        {
        }

        protected virtual void RegisterComponents()
        {
        }

        protected abstract DependencyObject OpenShell();

        protected void RegisterComponent<TInterface>(TInterface instance) where TInterface : class
        {
            components.AddSingleton(instance);
        }

        protected void RegisterComponent<TInterface, TImplementation>() where TInterface : class where TImplementation : class, TInterface
        {
            components.AddSingleton<TInterface, TImplementation>();
        }

        /// <summary>
        /// Points the type at another implementation than the one registered before (the last
        /// registration wins); it is made when first asked for.
        /// </summary>
        protected void RegisterLazyComponent<TInterface, TImplementation>() where TInterface : class where TImplementation : class, TInterface
        {
            components.AddSingleton<TInterface, TImplementation>();
        }
    }
}
