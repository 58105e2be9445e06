using System;
using System.Threading.Tasks;
using MELDADEX.Communication.Core.Models;

namespace MELDADEX.Communication.Flash.Components
{
    /// <summary>
    /// The hub as its extensions see it: where it stands, and the vaults they hand jobs to.
    /// </summary>
    public interface IRMHFlashHubProxy
    {
        Destination FromDestination { get; }

        Guid FromServiceID { get; }

        /// <summary>
        /// Puts the business object, under the SyncGuid, into the vault of every store the
        /// destination stands for.
        /// </summary>
        Task AddJobToHolder(BusinessObject businessObject, Guid syncGuid, Destination destination);

        /// <summary>
        /// Puts the business command into the vault of every store the destination stands for.
        /// </summary>
        Task AddCommandToHolder(string commandName, BusinessCommandParameter parameter, Guid syncGuid, Destination destination);
    }
}
