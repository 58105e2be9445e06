/*
 * Command-line options for the table install tool: a force-install flag that defaults to true, and
 * an optional connection string, both parsed by CommandLine.
 */
namespace MELDADEX.Central.ForceInstallTables
{
    using CommandLine;

    public class ConsoleArguments
    {
        [Option('f', "forceInstallAll", Required = false, Default = true, HelpText = "Set to force install all.")]
        public bool? ForceInstallAll { get; set; }

        [Option('c', "connectionString", Required = false, HelpText = "The connection string.")]
        public string ConnectionString { get; set; }
    }
}
