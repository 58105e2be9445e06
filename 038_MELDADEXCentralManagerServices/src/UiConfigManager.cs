/*
 * Builds a UiConfig on each call by fetching JSON text from the injected provider and
 * deserializing it with Json.NET; nothing is cached, so every call reads and parses again.
 */
namespace MELDADEX.Central.Manager.Services
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    using Newtonsoft.Json.Serialization;
    using MELDADEX.Central.Manager.Interfaces;
    using MELDADEX.Central.Manager.ViewModels.Config;

    /// <inheritdoc/>
    public sealed class UiConfigManager : IUiConfigManager
    {
        private readonly IUiConfigJsonProvider _jsonProvider;

        public UiConfigManager(IUiConfigJsonProvider jsonProvider)
        {
            _jsonProvider = jsonProvider;
        }

        UiConfig IUiConfigManager.GetConfig()
        {
            string strConfig = _jsonProvider.GetConfigJson();
            var jsonSettings = new JsonSerializerSettings
            {
                ContractResolver = new JsonLowerCaseUnderscoreContractResolver()
            };
            // Enum properties are read from their string names in the JSON rather than from
            // numbers.
            jsonSettings.Converters.Add(new StringEnumConverter { CamelCaseText = true });

            return JsonConvert.DeserializeObject<UiConfig>(strConfig, jsonSettings);
        }
    }
}
