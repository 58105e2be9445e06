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

        public Task AddJobToHolder(BusinessObject businessObject, Guid syncGuid, Destination destination)
        {
            businessObject.Destination = destination.ToString();
            Insert(new BusinessObjectHolder { SyncGuid = syncGuid, Destination = destination, SourceService = FromServiceID }.Assign(businessObject), destination);
            return Task.CompletedTask;
        }

        public Task AddCommandToHolder(string commandName, BusinessCommandParameter parameter, Guid syncGuid, Destination destination)
        {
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
            foreach (var vault in FlashContext.GetRelatedVaults(destination))
            {
                vault.Insert(entry);
            }
        }
    }
}
