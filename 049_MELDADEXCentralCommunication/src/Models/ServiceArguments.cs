/*
 * Defines the command line: two required positional values, the service type as an integer and the
 * service id as a Guid, plus a required -c/--config path.
 */
using CommandLine;
using System;

namespace MELDADEX.Central.Communication.Models
{
    public class ServiceArguments
    {
        [Value(0, Required = true, HelpText = "The type of service.")]
        public int ServiceType
        {
            get; set;
        }

        /// <summary>
        /// Text that does not parse as a Guid fails parsing, so Main returns -1.
        /// </summary>
        [Value(1, Required = true, HelpText = "The ID of service.")]
        public System.Guid ServiceID
        {
            get; set;
        }
        /// <summary>
        /// Config file path.
        /// </summary>
        [Option('c', "config", Required = true, HelpText = "The optional configuration file path.")]
        public String ConfigPath
        {
            get; set;
        }
    }
}
