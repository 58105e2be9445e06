using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using SelneRia.POS.Core.Shared.Contracts.Extensions;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.MetaData;
using SelneRia.POS.Core.Shared.Services;

namespace SelneRia.POS.Helpers
{
    /// <summary>
    /// Loads the POS extensions as the extension settings panel lists them: every DLL under the
    /// extension folder goes into one MEF catalog, and the exports of each [InterfaceMetadata]
    /// interface of SelneRia.POS.Core.Shared are created and registered in the service provider
    /// under that interface. The extension map (interface type GUID to the chosen extensions'
    /// GUIDs) limits an interface to the extensions chosen for it; an interface the map does not
    /// name takes what is there. A single-instance interface takes one extension.
    /// </summary>
    public static class ExtensionLoader
    {
        public static List<object> Load(string extensionPath, string extensionMap, ServiceProvider serviceProvider)
        {
            var loaded = new List<object>();
            if (string.IsNullOrEmpty(extensionPath) || !Directory.Exists(extensionPath))
            {
                return loaded;
            }

            var map = string.IsNullOrEmpty(extensionMap)
                ? new Dictionary<string, string>()
                : JsonConvert.DeserializeObject<Dictionary<string, string>>(extensionMap);
            var catalog = new AggregateCatalog(Directory.GetFiles(extensionPath, "*.dll", SearchOption.AllDirectories)
                .Select(file => new DirectoryCatalog(Path.GetDirectoryName(file), Path.GetFileName(file))));
            var container = new CompositionContainer(catalog);

            Type[] types;
            try
            {
                types = typeof(ICustomExtension).Assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                // Where the UI framework is missing (Mono) the controls do not load; the
                // interfaces do.
                types = e.Types;
            }
            // Models and factories are made first, then view models, views and the rest, as each
            // takes the ones before it from the service provider when it is made (the engine's
            // view model takes its transaction).
            var order = new Dictionary<string, int> { { "Model", 0 }, { "Factory", 0 }, { "ViewModel", 1 }, { "View", 2 } };
            var contracts = types.Where(type => type != null && type.IsInterface && type.IsDefined(typeof(InterfaceMetadata), false))
                .OrderBy(type => order.TryGetValue(((InterfaceMetadata)type.GetCustomAttributes(typeof(InterfaceMetadata), false)[0]).Role ?? "", out int rank) ? rank : 3);
            foreach (var contract in contracts)
            {
                var metadata = (InterfaceMetadata)contract.GetCustomAttributes(typeof(InterfaceMetadata), false)[0];
                string contractName = AttributedModelServices.GetContractName(contract);
                map.TryGetValue(contract.GUID.ToString(), out string chosen);
                var exports = container.GetExports(new ImportDefinition(export => export.ContractName == contractName, contractName, ImportCardinality.ZeroOrMore, false, false))
                    .Where(export => chosen == null || (export.Metadata.TryGetValue("GUID", out object guid) && chosen.Contains(guid.ToString())));
                foreach (var export in metadata.IsMultiInstance ? exports : exports.Take(1))
                {
                    serviceProvider.RegisterService(contract, export.Value);
                    loaded.Add(export.Value);
                }
            }

            // The transaction keeps the list of the add-ons that were loaded.
            if (serviceProvider.GetService(typeof(ITransaction)) is ITransaction transaction)
            {
                transaction.Transaction_GetExtensionRegistry(loaded.OfType<ICustomExtension>());
            }
            return loaded;
        }
    }
}
