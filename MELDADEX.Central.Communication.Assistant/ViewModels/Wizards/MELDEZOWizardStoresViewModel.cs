/*
 * Reads the store list from the main database named in the hub config every time the step is
 * shown, blocking the caller until the query returns.
 */
using System;
using System.Collections.Generic;
using MELDADEX.Central.Communication.Helpers;
using MELDADEX.Central.Communication.Models;
using MELDADEX.Communication.Flash.Managers;
using MELDADEX.Framework.Helpers;

namespace MELDADEX.Central.Communication.Assistant.ViewModels.Wizards
{
    /// <summary>
    /// The stores of the main database, which the hub keeps a vault for.
    /// </summary>
    public class MELDEZOWizardStoresViewModel : MELDEZOWizardStepViewModel, IRMHCWizardStoresViewModel
    {
        private List<StoreModel> stores;

        public MELDEZOWizardStoresViewModel(IRMHFlashConfigManager configManager) : base(configManager)
        {
        }

        public override string Title => "Stores";

        public List<StoreModel> Stores { get => stores; set => SetProperty(ref stores, value); }

        public override void Activate()
        {
            try
            {
                // This depends on the connection-string step having saved its value first.
                Stores = AsyncHelper.RunSync(() => StoreListHelper.GetStoreModels(HubConfig.MainDatabaseConnectionString));
                ErrorMessage = null;
            }
            catch (Exception ex)
            {
                // On failure, the error text is shown and Stores keeps its previous value; Next is
                // not blocked, because the step keeps the base Validate, which always passes.
                ErrorMessage = ex.Message;
            }
        }
    }
}
