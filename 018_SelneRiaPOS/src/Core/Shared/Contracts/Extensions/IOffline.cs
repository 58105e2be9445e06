using SelneRia.POS.Contracts;
using SelneRia.POS.Core.Shared.MetaData;
using System;
namespace SelneRia.POS.Core.Shared.Contracts.Extensions
{
    [InterfaceMetadata("IOffline", "offline", "2C1A7BA8-ADEF-489F-A6E4-82F9CA93B6B4", false, false, "Extension")]
    public interface IOffline
    {
        #region synchronous
        event OfflineEventSyncProgressChanged OfflineEvent_SyncProgressChanged;

        /// <summary>
        /// The raise method is part of the contract, so code outside the implementation can report
        /// sync progress through the event.
        /// </summary>
        void OnOfflineEvent_SyncProgressChanged(Int32 value);

        /// <summary>
        /// Both table lists are settable string arrays. Sync and transfer use separate lists.
        /// </summary>
        string[] TableSyncNameList { get; set; }

        string[] TableTranferSyncNameList { get; set; }

        /// <summary>
        /// Sync online database to limited local database (Database called "Offline")
        /// </summary>
        /// <returns> result of sync </returns>
        Boolean MakeOfflineDatabase();

        /// <summary>
        /// Sync data between online database and local database (Database called "POS")
        /// </summary>
        /// <returns> result of sync </returns>
        Boolean SyncDatabase();

        /// <summary>
        /// deleteAllTablesOfOffline
        /// </summary>
        /// <returns> delete result </returns>
        Boolean DeleteAllTablesOfOfflineDatabase();

        #endregion synchronous

        #region tranferData

        event OfflineEventTranferDataProgressChanged OfflineEvent_TranferDataProgressChanged;

        void OnOfflineEvent_TranferDataProgressChanged(String value);

        #endregion tranferData
    }
}
