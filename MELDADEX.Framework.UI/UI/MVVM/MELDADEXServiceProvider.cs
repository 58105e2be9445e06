using System;

namespace MELDADEX.Framework.UI.MVVM
{
    /// <summary>
    /// The components a program controller registered, by the type they were registered as.
    /// </summary>
    public class MELDADEXServiceProvider : IServiceProvider
    {
        private readonly IServiceProvider provider;

        public MELDADEXServiceProvider(IServiceProvider provider)
        {
            this.provider = provider;
        }

        public object GetService(Type serviceType)
        {
            return provider.GetService(serviceType);
        }

        public T GetService<T>()
        {
            return (T)provider.GetService(typeof(T));
        }
    }
}
