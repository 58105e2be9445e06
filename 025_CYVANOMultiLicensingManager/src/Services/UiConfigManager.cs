/*
 * Turns the JSON text from the injected provider into a UiConfig object. Every GetConfig call
 * fetches and parses the JSON again; nothing is cached.
 */
using MELDADEX.Central.Manager.ViewModels.Config;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using CYVANO.MultiLicensingManager.Interfaces;

namespace CYVANO.MultiLicensingManager.Services
{
    public sealed class UiConfigManager : IUiConfigManager
    {
        private readonly IUiConfigJsonProvider _jsonProvider;

        public UiConfigManager(IUiConfigJsonProvider jsonProvider)
        {
            _jsonProvider = jsonProvider;
        }

        UiConfig IUiConfigManager.GetConfig()
        {
            var jsonString = _jsonProvider.GetConfigJson();
            // JSON property names are matched through JsonLowerCaseUnderscoreContractResolver, not
            // through the default C# names.
            var injsonserbralizer = new JsonSerializerSettings
            {
                ContractResolver = new JsonLowerCaseUnderscoreContractResolver()
            };
            // Lets enum fields in the JSON be given as names rather than numbers.
            injsonserbralizer.Converters.Add(new StringEnumConverter { CamelCaseText = true });
            return JsonConvert.DeserializeObject<UiConfig>(jsonString, injsonserbralizer);
        }
    }
}
