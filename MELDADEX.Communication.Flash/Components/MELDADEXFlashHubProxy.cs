/*
 * Puts business objects and commands into the vaults of the hubs they are meant for. Both paths
 * wrap the payload in a BusinessObjectHolder stamped with the SyncGuid, the target and this
 * service's ID. Insert then copies the holder into every vault the context relates to the
 * destination.
 */
using System;
using System.Threading.Tasks;
using MELDADEX.Communication.Core.Base;
using MELDADEX.Communication.Core.Helpers;
using MELDADEX.Communication.Core.Models;
using MELDADEX.Communication.Flash.Models.VaultEntries;
using Newtonsoft.Json;

namespace MELDADEX.Communication.Flash.Components
{
    public class MELDADEXFlashHubProxy : MELDADEXFlashServiceComponent, IRMHFlashHubProxy
    {
        public Destination FromDestination => CurrentDestination;

        public Guid FromServiceID => Config.ServiceId;

        /// <summary>
        /// The hub's processor: a job for this hub itself is applied at once, and waits in the vault
        /// for the processor only when that fails.
        /// </summary>
        public MELDADEXFlashBOProcessor BOProcessor { get; set; }

        public Task AddJobToHolder(BusinessObject businessObject, Guid syncGuid, Destination destination)
        {
            // Set before the holder is built from the object.
            businessObject.Destination = destination.ToString();
            var entry = new BusinessObjectHolder { SyncGuid = syncGuid, Destination = destination, SourceService = FromServiceID }.Assign(businessObject);
            // Example: for another hub the entry always goes to its vaults; for this hub it goes
            // there only when BOProcessor is null or Apply returns false.
            if (destination != CurrentDestination || BOProcessor?.Apply(entry) != true)
            {
                Insert(entry, destination);
            }
            return Task.CompletedTask;
        }

        public Task AddCommandToHolder(string commandName, BusinessCommandParameter parameter, Guid syncGuid, Destination destination)
        {
            // Commands are never applied directly; they always go to the vaults as compressed
            // JSON.
            var command = new BusinessCommand { SyncGuid = syncGuid, Name = commandName, Parameter = parameter };
            Insert(new BusinessObjectHolder
            {
                SyncGuid = syncGuid,
                Destination = destination,
                SourceService = FromServiceID,
                Data = DataStringHelper.Compress(JsonConvert.SerializeObject(command)),
                DataRootType = DataRootType.BusinessCommand,
                PackageName = commandName
            }, destination);
            return Task.CompletedTask;
        }

        private void Insert(BusinessObjectHolder entry, Destination destination)
        {
            // One write per related vault; with no related vault nothing is stored.
            foreach (var vault in FlashContext.GetRelatedVaults(destination))
            {
                vault.Insert(entry);
            }
        }
    }
}
