/*
 * Builds a store-side hub in-process from the framework's own components, so central can send jobs
 * to a real store and tests can read what lands in its database. The constructor creates the
 * store's own database and writes one config. Every component shares that config through a single
 * initialized context. The components then start in order: the output gateway is initialized with
 * the hub, the input gateway is started and awaited, the output gateway is started, and finally
 * the job processor is wired to the custom service and the output gateway. Start hands out one
 * instance for the whole test run.
 */
using System;
using System.IO;
using MELDADEX.Central.Communication.Components;
using MELDADEX.Central.Communication.Generators;
using MELDADEX.Communication.Core.Base.Generators;
using MELDADEX.Communication.Core.Models;
using MELDADEX.Communication.Flash.Arguments;
using MELDADEX.Communication.Flash.Components;
using MELDADEX.Communication.Flash.Components.Services.Configurations;
using MELDADEX.Communication.Flash.Managers;

namespace CentralCommunication.Tests
{
    /// <summary>
    /// A store's communication hub, which is not in the repo, made of the framework as the service's
    /// controller makes central's: its own database, vaults for itself and for central, its input
    /// gateway, a wire to central and its job processor (with the store's SQL generator). Started once,
    /// for store 16, on the port that central's config names for it.
    /// </summary>
    public sealed class StoreHub
    {
        public const int StoreId = 16;

        private static StoreHub instance;

        private StoreHub(CentralServiceFixture service)
        {
            // Each run gets its own store database, named "Store16_" plus eight hex characters.
            var database = CentralServiceFixture.CreateDatabase("Store16_" + Guid.NewGuid().ToString("N").Substring(0, 8));
            ConnectionString = $"Data Source=127.0.0.1;Initial Catalog={database};User ID=sa;Password=MELDADEX;";
            var config = new MELDADEXFlashHubConfig
            {
                ServiceId = Guid.NewGuid(),
                Destination = new Destination(StoreId),
                MainDatabaseConnectionString = ConnectionString,
                RuntimeConfig = new MELDADEXFlashRuntimeConfig { HandshakeInterval = 1 },
            };
            // The hub receives from central on the port the fixture reports for store 16.
            config.InputGateways.Add(new MELDADEXFlashGatewayConfig { StoreID = StoreId, Port = service.StoreHubPort });
            // Output addressed to store 0 goes to the port the central service's client is bound
            // to, so the store's replies reach the service under test.
            config.OutputGateways.Add(new MELDADEXFlashGatewayConfig { StoreID = 0, Port = service.Client.BaseAddress.Port });
            config.Vaults.Add(new MELDADEXFlashVaultConfig { Destination = new Destination(StoreId) });
            config.Vaults.Add(new MELDADEXFlashVaultConfig { Destination = Destination.Central });
            var vaults = new MELDADEXFlashVaultManager();
            // The vault folder sits beside central's vault folder rather than inside it, so the
            // two hubs never share queued jobs.
            vaults.Initialize(Path.Combine(service.VaultFolder, "..", "Store16Vault"));
            var context = new MELDADEXFlashContext();
            context.Initialize(new MELDADEXFlashContextInitArgument { Config = config, Logger = MELDEZOLogger.Instance, VaultManager = vaults });
            var hub = new MELDADEXFlashHub { Logger = MELDEZOLogger.Instance, FlashContext = context, Config = config };
            var customService = new MELDADEXFlashCustomService { Logger = MELDEZOLogger.Instance, FlashContext = context, Config = config };
            var output = new MELDADEXFlashOutputGateway { Logger = MELDEZOLogger.Instance, FlashContext = context, Config = config };
            output.Initialize(new MELDADEXFlashOutputGatewayInitArgument { Hub = hub, ProxyManager = new MELDADEXFlashServiceProxyManager() });
            // Blocks until the input gateway's start task completes, so the output gateway and the
            // processor are started only after it.
            new MELDADEXFlashInputGateway { Logger = MELDEZOLogger.Instance, FlashContext = context, Config = config }.Start(hub, customService).GetAwaiter().GetResult();
            output.Start();
            new StoreProcessor { Logger = MELDEZOLogger.Instance, FlashContext = context, Config = config }.Start(customService, output);
            HubProxy = new MELDADEXFlashHubProxy { Logger = MELDEZOLogger.Instance, FlashContext = context, Config = config };
        }

        public string ConnectionString { get; }

        /// <summary>
        /// Where the store's extensions hand their jobs.
        /// </summary>
        public MELDADEXFlashHubProxy HubProxy { get; }

        public object Scalar(string sql)
        {
            return CentralServiceFixture.Scalar(ConnectionString, sql);
        }

        public static StoreHub Start(CentralServiceFixture service)
        {
            // The lock makes concurrent callers share one hub. Later calls return that hub and
            // ignore the service they pass in.
            lock (typeof(StoreHub))
                return instance ?? (instance = new StoreHub(service));
        }

        private sealed class StoreProcessor : MELDADEXFlashBOProcessor
        {
            /// <summary>
            /// A new generator is returned on every read of the property.
            /// </summary>
            public override ISqlGenerator SqlGenerator => new MELDEZOClientSqlGenerator();
        }
    }
}
