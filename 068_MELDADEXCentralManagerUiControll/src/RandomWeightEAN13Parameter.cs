/*
 * Carries the data of the random-weight EAN-13 business command: the barcode code setting and the
 * configuration's sync GUID.
 */
using System;

using MELDADEX.Communication.Core.Models;

namespace MELDADEX.Central.Manager.UiControllers
{
    public class RandomWeightEAN13Parameter : BusinessCommandParameter
    {
        /// <summary>
        /// The controller uses this name as the command key when it queues the command.
        /// </summary>
        public const string CommandName = "RandomWeightEAN13";

        public string CodeRandomWeightEAN13 { get; set; }
        public Guid SyncGuid { get; set; }
    }
}
