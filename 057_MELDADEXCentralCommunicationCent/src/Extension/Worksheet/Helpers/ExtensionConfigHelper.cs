/*
 * Loads the worksheet extension settings, falls back to defaults when loading returns nothing or
 * throws, clamps the 501 page size into the 10 to 1000 range, and saves the result back.
 */
namespace MELDADEX.Central.Communication.Central.Extension.Worksheet.Helpers
{
    using MELDADEX.Framework.Logger;
    using MELDADEX.Communication.Flash.Components.Services.Configurations;
    using MELDADEX.Central.Communication.Central.Extension.Worksheet.Models;

    public static class ExtensionConfigHelper
    {
        public const int Min501PageSize = 10;
        public const int Max501PageSize = 1000;

        public static WorksheetConfig BuildConfig(MELDADEXFlashExtensionConfiguration flashExtConfig)
        {
            WorksheetConfig worksheetConfig = null;
            try
            {
                worksheetConfig = flashExtConfig?.GetConfig<WorksheetConfig>();
            }
            catch { }

            // A null configuration object, a null result or any exception from GetConfig all end
            // here with a default page size of 100.
            if (worksheetConfig == null) worksheetConfig = new WorksheetConfig();

            // Example: a stored size of 5 becomes 10 and 5000 becomes 1000 before being saved.
            if (worksheetConfig.WS501PageSize < Min501PageSize) worksheetConfig.WS501PageSize = Min501PageSize;
            if (worksheetConfig.WS501PageSize > Max501PageSize) worksheetConfig.WS501PageSize = Max501PageSize;
            flashExtConfig?.SaveConfig<WorksheetConfig>(worksheetConfig);
            return worksheetConfig;
        }
    }
}
