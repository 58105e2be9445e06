using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Device.NewReceiptPrinter.Framework.Models.ReceiptData.Parameter;
using System.Globalization;
using System.Windows;

namespace SelneRia.POS.Device.NewReceiptPrinter.Models.ReceiptData.Parameter
{
    /// <summary>
    /// Base for receipt value objects. Build runs the subclass hook that fills the values.
    /// </summary>
    public abstract class ParameterBase : Framework.UIBase, IParameter
    {
        IConfiguration configuration;

        #region ctor

        public ParameterBase()
        {
        }

        #endregion

        #region IBase

        public IConfiguration Configuration
        {
            get
            {
                // Looked up on first read. If IConfiguration is not registered, null is returned
                // and the lookup runs again on the next read. Once found, it is kept for this
                // object's life.
                if (null == configuration)
                {
                    if (ServiceProvider.IsRegistered(typeof(IConfiguration)))
                    {
                        configuration = (IConfiguration)ServiceProvider.GetService(typeof(IConfiguration));
                    }
                }
                return configuration;
            }
        }

        /// <summary>
        /// valor da cultura para exibir o valor
        /// </summary>
        public CultureInfo Culture { get; set; }

        /// <summary>
        /// alterar a cultura para fazer alguns calculos ex: alterar o formato de data
        /// </summary>
        public CultureInfo ChangeCulture { get; set; }

        #endregion

        /// <summary>
        /// May be called more than once, and each call runs the hook again.
        /// </summary>
        public void Build()
        {
            OnGetParameterValue();
        }

        /// <summary>
        /// evento na obtenção de valores
        /// </summary>
        protected virtual void OnGetParameterValue() { }
    }
}
