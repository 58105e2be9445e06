/*
 * Keeps a map from an entry's sync GUID, foreign table, fetch and property name to the sync GUID
 * of a related foreign row. SetForeignSyncGuid stores values and GetForeignSyncGuid reads them
 * back, yielding Guid.Empty when nothing was stored.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using Newtonsoft.Json;

namespace MELDADEX.Central.Communication.Server.WorksheetProcessor.Helpers
{
    /// <summary>
    /// Dictionary key: as a struct it compares by value, so two keys match only when all four
    /// properties are equal.
    /// </summary>
    public struct ForeignKeyField
    {
        public Guid EntryGuid
        {
            get;
            set;
        }

        public string ForeignTable
        {
            get;
            set;
        }

        public string Fetch
        {
            get;
            set;
        }

        public string Property
        {
            get;
            set;
        }
    }
    public class ForeignKeyHolder : Dictionary<ForeignKeyField, Guid>
    {
        private static Dictionary<Type, Tuple<string, string>> foreignTable = new Dictionary<Type, Tuple<string, string>>();

        /// <summary>
        /// Uses string.Empty as the property name, so it shares entries with the shorter setter but
        /// not with a null property name.
        /// </summary>
        public Guid GetForeignSyncGuid(Guid entrySyncGuid, string foreignTable, string fetch)
        {
            return this.GetForeignSyncGuid(entrySyncGuid, foreignTable, fetch, string.Empty);
        }

        public Guid GetForeignSyncGuid(Guid entrySyncGuid, string foreignTable, string fetch, string propertyName)
        {
            ForeignKeyField key = new ForeignKeyField
            {
                EntryGuid = entrySyncGuid,
                ForeignTable = foreignTable,
                Fetch = fetch,
                Property = propertyName
            };

            // A missing key gives Guid.Empty instead of throwing.
            return this.ContainsKey(key) ? this[key] : Guid.Empty;
        }

        public void SetForeignSyncGuid(Guid entrySyncGuid, string foreignTable, string fetch, Guid foreignSyncGuid)
        {
            this.SetForeignSyncGuid(entrySyncGuid, foreignTable, fetch, foreignSyncGuid, string.Empty);
        }

        public void SetForeignSyncGuid(Guid entrySyncGuid, string foreignTable, string fetch, Guid foreignSyncGuid, string propertyName)
        {
            ForeignKeyField key = new ForeignKeyField
            {
                EntryGuid = entrySyncGuid,
                ForeignTable = foreignTable,
                Fetch = fetch,
                Property = propertyName
            };

            // Overwrites any GUID stored earlier under the same key.
            this[key] = foreignSyncGuid;
        }
    }
}
