/*
 * Holds application-wide constants: the program data folder and config file names, API and shared
 * key strings, a product code, and a mutex name whose Global\ prefix makes the mutex visible
 * across Windows sessions.
 */
namespace MELDADEX.Central.Manager.Interfaces
{
    public static class GlobalConstants
    {
        public const string ProgramDataFolderName = "SelneRia";
        public const string ProgramDataConfigFileName = "MELDADEXCentral.config";
        public const string ApiKey = "YOUR_API_KEY";
        public const string SharedKey = "YOUR_SHARED_KEY";
        public const string ProductCode = "rmhcm";
        public const string GlobalMutexName = @"Global\MELDADEXCentralManager";
    }
}
