/*
 * Runs one hub service from configuration to shutdown. Initialize must come first: it loads the
 * config file, then hands its data to the data manager, the vault manager and the context. Run
 * builds the hub, the processor, the custom service and both gateways around that shared context
 * and starts them. It then blocks until the input gateway shuts down and stops them. The managers
 * and the context come from the concrete subclass, and the component types from the generic
 * arguments.
 */
using System;
using System.Threading.Tasks;
using MELDADEX.Communication.Flash.Arguments;
using MELDADEX.Communication.Flash.Components;
using MELDADEX.Communication.Flash.Components.Services.Configurations;
using MELDADEX.Communication.Flash.Enums;
using MELDADEX.Communication.Flash.Managers;
using MELDADEX.Framework.Logger;
using MELDADEX.Framework.Structural.Data;

namespace MELDADEX.Communication.Flash.Controllers
{
    /// <summary>
    /// Runs one hub service: Initialize reads its config, GetServiceConfig finds the service the
    /// command line names, Run verifies, loads the extensions, opens the gateways, starts the job
    /// processor and serves until the process is stopped.
    /// </summary>
    public abstract class MELDADEXFlashController<THub, TInputGateway, TOutputGateway, TBOProcessor, TCustomService> : IRMHFlashController
        where THub : MELDADEXFlashHub, new()
        where TInputGateway : MELDADEXFlashInputGateway, new()
        where TOutputGateway : MELDADEXFlashOutputGateway, new()
        where TBOProcessor : MELDADEXFlashBOProcessor, new()
        where TCustomService : MELDADEXFlashCustomService, new()
    {
        public abstract IRMHFlashConfigManager ConfigManager { get; }

        public abstract MELDADEXFlashServiceProxyManager ProxyManager { get; }

        public abstract IRMHFlashVaultManager VaultManager { get; }

        public abstract IRMHDataManager SqlDataManager { get; }

        public abstract IRMHFlashContext FlashContext { get; }

        public abstract IRMHFlashMemoryCacheManager MemoryCacheManager { get; }

        public MELDADEXFlashServiceType ServiceType { get; private set; }

        public Guid ServiceId { get; private set; }

        public IRMHLogger Logger { get; private set; }

        public THub Hub { get; private set; }

        public TInputGateway InputGateway { get; private set; }

        public TOutputGateway OutputGateway { get; private set; }

        public TCustomService CustomService { get; private set; }

        public TBOProcessor BOProcessor { get; private set; }

        public void Initialize(MELDADEXFlashControllerInitArgument argument)
        {
            ServiceType = argument.ServiceType;
            ServiceId = argument.ServiceId;
            Logger = argument.Logger;
            // On the client side a failed load is only logged, and the steps below run with
            // whatever HubConfig the manager holds; on the server side the exception propagates.
            try
            {
                ConfigManager.Initialize(argument.ConfigFile);
            }
            catch (Exception ex) when (!argument.IsServerSide)
            {
                Logger?.Error(ex);
            }
            SqlDataManager.ConnectionString = ConfigManager.HubConfig.MainDatabaseConnectionString;
            // The vault manager gets its folder before the context, which reads vault counts
            // through it.
            VaultManager.Initialize(argument.VaultFolder);
            FlashContext.Initialize(new MELDADEXFlashContextInitArgument { Config = ConfigManager.HubConfig, Logger = Logger, VaultManager = VaultManager });
        }

        public MELDADEXFlashServiceConfig GetServiceConfig(MELDADEXFlashServiceType serviceType, Guid serviceId)
        {
            var config = ConfigManager.HubConfig;
            // Only a Hub request carrying this config's own ServiceId matches; any other type or
            // id throws.
            if (serviceType != MELDADEXFlashServiceType.Hub || config.ServiceId != serviceId)
            {
                throw new InvalidOperationException($"{ConfigManager.ConfigFile} holds no {serviceType} service {serviceId}.");
            }
            return config;
        }

        public async Task Run()
        {
            // Failing verification stops before any component is built or started.
            if (!await OnVerify())
            {
                Logger.Error($"Service {ServiceId} did not pass its verification and stops.");
                return;
            }
            var config = ConfigManager.HubConfig;
            Hub = new THub { Logger = Logger, FlashContext = FlashContext, Config = config };
            BOProcessor = new TBOProcessor { Logger = Logger, FlashContext = FlashContext, Config = config };
            // The custom service gets the processor, and its extensions load before any gateway
            // opens.
            CustomService = new TCustomService { Logger = Logger, FlashContext = FlashContext, Config = config, BOProcessor = BOProcessor };
            CustomService.LoadExtensions();
            OutputGateway = new TOutputGateway { Logger = Logger, FlashContext = FlashContext, Config = config };
            // Needs the Hub built above.
            OutputGateway.Initialize(new MELDADEXFlashOutputGatewayInitArgument { Hub = Hub, ProxyManager = ProxyManager });
            InputGateway = new TInputGateway { Logger = Logger, FlashContext = FlashContext, Config = config };
            // The input gateway starts first, then the output gateway, then the processor that
            // uses both.
            await InputGateway.Start(Hub, CustomService);
            OutputGateway.Start();
            BOProcessor.Start(CustomService, OutputGateway);
            await InputGateway.WaitForShutdown();
            // Shutdown goes the other way: the processor, then the extensions, then the output
            // gateway.
            BOProcessor.Stop();
            CustomService.StopExtensions();
            OutputGateway.Stop();
        }

        public Task<bool> Verify()
        {
            // Runs the same check as Run without starting anything.
            return OnVerify();
        }

        protected virtual Task<bool> OnVerify()
        {
            // Passes by default.
            return Task.FromResult(true);
        }
    }
}
