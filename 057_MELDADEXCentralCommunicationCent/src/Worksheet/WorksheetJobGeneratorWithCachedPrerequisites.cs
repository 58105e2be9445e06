/*
 * Extends WorkSheetJobGenerator by remembering prerequisite jobs for the lifetime of the generator
 * instance. Each call first serves prerequisites from the cache by table name and value. Only the
 * remaining prerequisites are passed to the base class. Newly built jobs are then cached under a
 * key made by joining their sync-key field values, so a later call asking for the same table and
 * value reuses the job.
 */
using MELDADEX.Communication.Core.Models.Jobs;
using MELDADEX.Framework.Logger;
using System.Data;
using System.Data.SqlClient;
using MELDADEX.Communication.Core.Models.Field;

namespace MELDADEX.Central.Communication.Central.Worksheet
{
    public class WorksheetJobGeneratorWithCachedPrerequisites : WorkSheetJobGenerator
    {
        public WorksheetJobGeneratorWithCachedPrerequisites(SqlTransaction transaction) : base(transaction)
        {
        }

        public WorksheetJobGeneratorWithCachedPrerequisites(SqlConnection connection) : base(connection)
        {
        }

        /// <summary>
        /// Table name mapped to the (key, job) pairs built so far. Each addition wraps the previous
        /// sequence with Concat, and a lookup walks every cached pair for that table.
        /// </summary>
        private Dictionary<string, IEnumerable<KeyValuePair<string, Job>>> _cachedPrerequisites = new Dictionary<string, IEnumerable<KeyValuePair<string, Job>>>();

        public override JobCollection BuildPrerequisiteJobs(PrerequisiteCollection prerequisites, MELDADEX.Communication.Core.Models.Destination originalSource, JobTemplateCollection jobTemplates, string? ruleFileFolder)
        {
            List<Job> results = new List<Job>();
            List<Prerequisite> foundInCache = new List<Prerequisite>();
            foreach (Prerequisite pre in prerequisites)
            {
                //	Find pre in cache
                //	Find the match job is the cache
                //	ADd to finalJob
                if (_cachedPrerequisites.ContainsKey(pre.Table) == true)
                {
                    // With no match, FirstOrDefault returns a default pair whose Value is null.
                    // That null is what the next check tests.
                    var cacheItem = _cachedPrerequisites[pre.Table].FirstOrDefault(k => k.Key == pre.Value);
                    if (cacheItem.Value != null)
                    {
                        results.Add(cacheItem.Value);
                        foundInCache.Add(pre);
                    }
                }
            }
            // Except also removes duplicate prerequisites from the list sent to the base class.
            var foundNotInCaches = prerequisites.Except(foundInCache);
            if (foundNotInCaches.Count() > 0)
            {
                //	Add found prerequisites to final job
                JobCollection newFoundJobs = base.BuildPrerequisiteJobs(new PrerequisiteCollection(foundNotInCaches), originalSource, jobTemplates, ruleFileFolder);
                foreach (Job job in newFoundJobs)
                {
                    var requisite = new Prerequisite();
                    // Jobs with no sync-key fields are returned but not cached, so they are
                    // rebuilt on every call.
                    var syncKeys = job.Fields.Where(f => f.IsSyncKey == true);
                    if (syncKeys != null && syncKeys.Count() > 0)
                    {
                        // Example: sync-key values "A1" and "7" give key "A17". A prerequisite
                        // hits the cache only when its Value equals that joined string.
                        string key = syncKeys
                            .Select(f => f.Value)
                            .Aggregate((f1, f2) => f1 + f2);
                        if (_cachedPrerequisites.ContainsKey(job.Table) == true)
                        {
                            _cachedPrerequisites[job.Table] = _cachedPrerequisites[job.Table].Concat(new[] { new KeyValuePair<string, Job>(key, job) });
                        }
                        else
                        {
                            _cachedPrerequisites[job.Table] = new[] { new KeyValuePair<string, Job>(key, job) };
                        }
                    }                    
                }
                // Results list cache hits first and newly built jobs after them, not in the
                // original prerequisite order.
                results.AddRange(newFoundJobs);
            }
            return new JobCollection(results);
        }
    }
}
