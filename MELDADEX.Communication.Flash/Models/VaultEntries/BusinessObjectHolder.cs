using System;
using MELDADEX.Communication.Core.Base;
using MELDADEX.Communication.Core.Helpers;
using MELDADEX.Communication.Core.Models;
using Newtonsoft.Json;

namespace MELDADEX.Communication.Flash.Models.VaultEntries
{
    /// <summary>
    /// One entry of a vault: a job (its data compressed with DataStringHelper) waiting to go to
    /// its destination, by SyncGuid.
    /// </summary>
    public class BusinessObjectHolder
    {
        public Guid SyncGuid { get; set; }

        public string Data { get; set; }

        public DataRootType DataRootType { get; set; }

        public Destination Destination { get; set; }

        public Guid SourceService { get; set; }

        public DateTime? Date { get; set; } = DateTime.Now;

        public string PackageName { get; set; }

        public bool IsFowardedJob { get; set; }

        /// <summary>
        /// Takes the business object as its data, name and forwarding flag.
        /// </summary>
        public BusinessObjectHolder Assign(BusinessObject businessObject)
        {
            Data = DataStringHelper.Compress(JsonConvert.SerializeObject(businessObject));
            DataRootType = DataRootType.BusinessObject;
            PackageName = businessObject.Name;
            IsFowardedJob = businessObject.IsForwardedJob;
            return this;
        }
    }
}
