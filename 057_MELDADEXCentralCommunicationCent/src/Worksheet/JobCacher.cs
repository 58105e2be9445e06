/*
 * Keeps jobs in a dictionary keyed by sync GUID, shared through the lazily created Instance,
 * though the public constructor also allows separate caches. Set inserts or replaces, Get returns
 * null for an unknown key, Remove ignores unknown keys, and Clear empties the dictionary.
 */
using MELDADEX.Communication.Core.Models;
using MELDADEX.Communication.Core.Models.Jobs;

namespace MELDADEX.Central.Communication.Central.Worksheet
{
    public class JobCacher
    {
        /// <summary>
        /// Created on the first read of Instance and then reused by every later read.
        /// </summary>
        private static JobCacher instance = null;
        public static JobCacher Instance
        {
            get
            {
                if (instance == null)
                    instance = new JobCacher();

                return instance;
            }
        }

        #region Cachers

        private Dictionary<Guid, Job> Jobs = new Dictionary<Guid, Job>();

        #endregion
        private static readonly List<string> IgnoreTables = new List<string>();

        public JobCacher() { }

        public void Clear()
        {
            Jobs.Clear();
        }

        /// <summary>
        /// Jobs whose Table is listed in IgnoreTables are dropped without being stored. Any other
        /// job replaces the one already held for the same GUID.
        /// </summary>
        public void Set(Guid syncGuid, Job job)
        {
            if (IgnoreTables.Contains(job.Table))
                return;

            if ( Jobs.ContainsKey(syncGuid) == true )
            {
                Jobs[syncGuid] = job;
                return;
            }
            Jobs.Add( syncGuid, job );
        }

        /// <summary>
        /// Returns null rather than throwing when the GUID has not been set or has been removed.
        /// </summary>
        public Job Get(Guid syncGuid)
        {
            if ( Jobs.ContainsKey(syncGuid) == true )
            {
                return Jobs[syncGuid];
            }
            return null;
        }

        public void Remove(Guid syncGuid)
        {
            if (Jobs.ContainsKey(syncGuid) == true)
            {
                Jobs.Remove(syncGuid);
            }
        }
    }
}
