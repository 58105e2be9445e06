/*
 * Builds the state for the account-group list screen. The constructor gets the session context
 * from the shared service provider, wraps it in a boAccountCreate, and hands that to a new
 * AccGroupModel that the view binds to.
 */
using ARAddin.Model;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Services;
using ServiceProvider = SelneRia.POS.Core.Shared.Services.ServiceProvider;
using MELDADEX.AR.DB;
using MELDADEX.APP.BO;
using MELDADEX.RMS.AR.BO;
using MELDADEX.RMS.BO;
using MELDADEX.APP.Common;
using SelneRia.POS.Core.Shared.Contracts.Services;
using MELDADEX.APP.Core.Shared;

namespace ARAddin.ViewModels
{
    public class AccountGroupListViewModel : BaseViewModel
    {
        private boAccountCreate _boAccCr;

        private readonly ServiceProvider service = ServiceProvider.Instance;

        public AccountGroupListViewModel()
        {
            ISessionContext sessionContext = (ISessionContext)service.GetService(typeof(ISessionContext));
            // If no session context is registered, _boAccCr stays null, and that null is still
            // passed to AccGroupModel.
            if (sessionContext != null)
            {
                _boAccCr = new boAccountCreate((IBusinessContext)sessionContext);
            }

            AccountGroupsModel = new AccGroupModel(_boAccCr);

        }

        public AccGroupModel AccountGroupsModel { get; private set; }
    }
}
