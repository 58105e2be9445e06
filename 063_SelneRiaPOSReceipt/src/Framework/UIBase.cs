using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Services;

namespace SelneRia.POS.Receipt.Framework
{
    public abstract class UIBase : IUIBase
    {
        private ITransaction transaction;
        public ITransaction Transaction
        {
            get
            {
                // Resolved on first access and kept. A null result is looked up again on the next
                // access.
                if (this.transaction == null)
                {
                    this.transaction = (ITransaction)ServiceProvider.GetService(typeof(ITransaction));
                }

                return this.transaction;
            }
        }


        public IConfiguration Configuration
        {
            get
            {
                // A new ReceiptFactory is created on every access, and nothing is cached.
                var factory = new ReceiptFactory();
                return factory.Configuration_Get();
            }
        }

        public ServiceProvider ServiceProvider
        {
            get
            {
                return ServiceProvider.Instance;
            }
        }
    }
}
