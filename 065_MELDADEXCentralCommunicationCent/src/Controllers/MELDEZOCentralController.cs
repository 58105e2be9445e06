/*
 * Central flash controller that binds the central hub, gateways, processor and custom service, and
 * hands out the central's shared managers and flash context. Before the base verification, a hub
 * instance records central mode in the stored model. It sets the server URL to the first input
 * gateway's full URL. It keeps the hub URL either as stored, when the model forces an update, or
 * as that same gateway URL.
 */
using MELDADEX.Central.Communication.Central.Components;
using MELDADEX.Central.Communication.Central.Managers;
using MELDADEX.Central.Data.Managers;
using MELDADEX.Communication.Flash.Components;
using MELDADEX.Communication.Flash.Controllers;
using MELDADEX.Communication.Flash.Enums;
using MELDADEX.Communication.Flash.Managers;
using MELDADEX.Framework.Structural.Data;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace MELDADEX.Central.Communication.Central.Controllers
{
    public class MELDEZOCentralController : MELDADEXFlashController<MELDEZOCentralHub, MELDEZOCentralInputGateway, MELDEZOCentralOutputGateway, MELDEZOCentralBOProcessor, MELDEZOCentralCustomService>
    {
        #region [singleton]
        private static MELDEZOCentralController instance;
        public static MELDEZOCentralController Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new MELDEZOCentralController();
                }
                return instance;
            }
        }
        #endregion

        /// <summary>
        /// Each manager property returns a shared instance, so every read yields the same object.
        /// </summary>
        public override IRMHFlashConfigManager ConfigManager => MELDEZOCentralConfigManager.Instance;

        public override MELDADEXFlashServiceProxyManager ProxyManager => MELDEZOCentralServiceProxyManager.Instance;

        public override IRMHFlashVaultManager VaultManager => MELDADEXFlashVaultManager.Instance;

        public override IRMHDataManager SqlDataManager => MELDEZODataManager.Instance;

        public override IRMHFlashContext FlashContext => MELDEZOCentralFlashContext.Instance;

        public override IRMHFlashMemoryCacheManager MemoryCacheManager => MELDADEXFlashMemoryCacheManager.Instance;

        protected override async Task<bool> OnVerify()
        {
            if (ServiceType == MELDADEXFlashServiceType.Hub)
            {
                // set Central Mode for Model
                var meldezoModel = await MELDEZODataManager.Instance.GetMELDADEXCentralModel(true);
                // With no input gateway configured, the model is left unchanged, and the base
                // verification still runs.
                var inputGatewayConfig = this.ConfigManager.HubConfig.InputGateways?.FirstOrDefault();
                // Example: with IsForceUpdate true, the stored HubURL is kept; with it false,
                // HubURL becomes the gateway's FullUrl, the same value as ServerURL.
                var oldHubUrl = meldezoModel.IsForceUpdate ? meldezoModel.HubURL : inputGatewayConfig?.FullUrl;
                if (inputGatewayConfig != null)
                {
                    meldezoModel.CentralMode = true;
                    meldezoModel.HubURL = oldHubUrl;
                    meldezoModel.ServerURL = inputGatewayConfig.FullUrl;
                    await MELDEZODataManager.Instance.SetMELDADEXCentralModel(meldezoModel);
                }
            }
            return await base.OnVerify();
        }
    }
}
