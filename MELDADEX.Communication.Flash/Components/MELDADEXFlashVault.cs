/*
 * Stores vault entries as JSON files in one folder, one file per SyncGuid. All file work runs
 * under one lock per instance, and AutoTransaction lets a caller hold that lock across several
 * calls. Because the lock is reentrant, the vault's own methods still work inside a transaction.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using MELDADEX.Communication.Core.Models;
using MELDADEX.Communication.Flash.Models.VaultEntries;
using Newtonsoft.Json;

namespace MELDADEX.Communication.Flash.Components
{
    /// <summary>
    /// A vault kept in a folder: one JSON file per entry, named by the time it came in and its
    /// SyncGuid, so that the names sort oldest first.
    /// </summary>
    public class MELDADEXFlashVault : IRMHFlashVault
    {
        private readonly object gate = new object();

        public MELDADEXFlashVault(Destination destination, string folder)
        {
            Destination = destination;
            Folder = folder;
            Directory.CreateDirectory(folder);
        }

        public Destination Destination { get; }

        public string Folder { get; }

        public int Count
        {
            get
            {
                lock (gate)
                    return Directory.GetFiles(Folder, "*.json").Length;
            }
        }

        public void Insert(BusinessObjectHolder entry)
        {
            lock (gate)
            {
                // Removing first keeps one file per SyncGuid; re-inserting an entry gives it a new
                // time and moves it behind older ones.
                Remove(entry.SyncGuid);
                // D19 pads the ticks to 19 digits, so ordinal name order is time order; entries
                // written in the same tick fall back to SyncGuid text order.
                var name = $"{DateTime.UtcNow.Ticks:D19}-{entry.SyncGuid}.json";
                File.WriteAllText(Path.Combine(Folder, name), JsonConvert.SerializeObject(entry));
            }
        }

        public IEnumerable<BusinessObjectHolder> GetTopAvailableBO(int count)
        {
            lock (gate)
            {
                // Returns up to count entries, oldest first; reading removes nothing.
                return Directory.GetFiles(Folder, "*.json").OrderBy(o => o, StringComparer.Ordinal).Take(count)
                    .Select(o => JsonConvert.DeserializeObject<BusinessObjectHolder>(File.ReadAllText(o))).ToList();
            }
        }

        public void Delete<T>(Guid syncGuid) where T : BusinessObjectHolder
        {
            lock (gate)
                Remove(syncGuid);
        }

        public IDisposable AutoTransaction()
        {
            Monitor.Enter(gate);
            // The caller must dispose on the thread that entered the lock, or Monitor.Exit throws.
            return new Release(gate);
        }

        private void Remove(Guid syncGuid)
        {
            foreach (var file in Directory.GetFiles(Folder, $"*-{syncGuid}.json"))
                File.Delete(file);
        }

        private sealed class Release : IDisposable
        {
            private object gate;

            public Release(object gate)
            {
                this.gate = gate;
            }

            public void Dispose()
            {
                // Only the first Dispose releases the lock; later calls find null and do nothing.
                var held = Interlocked.Exchange(ref gate, null);
                if (held != null)
                    Monitor.Exit(held);
            }
        }
    }
}
