using System;
using System.Collections.Generic;
using MELDADEX.Communication.Core.Models;
using MELDADEX.Communication.Flash.Models.VaultEntries;

namespace MELDADEX.Communication.Flash.Components
{
    /// <summary>
    /// The jobs waiting for one destination, oldest first.
    /// </summary>
    public interface IRMHFlashVault
    {
        Destination Destination { get; }

        int Count { get; }

        void Insert(BusinessObjectHolder entry);

        IEnumerable<BusinessObjectHolder> GetTopAvailableBO(int count);

        void Delete<T>(Guid syncGuid) where T : BusinessObjectHolder;

        /// <summary>
        /// Keeps other users of the vault out until the result is disposed.
        /// </summary>
        IDisposable AutoTransaction();
    }
}
