using CommandLine;

namespace MELDADEX.Central.Communication.Assistant.Models
{
    /// <summary>
    /// The setup wizard's command line.
    /// </summary>
    public class ConsoleArguments
    {
        /// <summary>
        /// Runs the wizard without asking, on the config that is there, when that config is valid.
        /// </summary>
        [Option("nowait", Required = false, HelpText = "Set up the service from its current config without asking.")]
        public bool Nowait { get; set; }
    }
}
