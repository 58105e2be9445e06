/*
 * Builds sync jobs from rule files and queues them on the flash bridge, as a base for data
 * modules. Both InsertOrUpdate overloads pass through AddJobToHolder. AddJobToHolder targets
 * Central by default and builds its generator from a ForeignKeyHolder without opening a
 * connection. InsertOrUpdateAutoFill and Delete instead open a SQL connection from the bridge's
 * connection string and hand it to the generator. Every path calls
 * SyncGuidHelpers.GenerateSyncGuidFromCurrentSettings before GenerateJob, stamps the job with the
 * package name and queues it with AddJobToHolderSync.
 */
using System;

using SelneRia.POS.Core.Shared.BaseClasses;
using MELDADEX.Central.Communication.Generators;
using MELDADEX.Central.Communication.Helpers;
using MELDADEX.Central.FlashBridge.Components;
using MELDADEX.Communication.Core.Helpers;
using MELDADEX.Communication.Core.Models;
using MELDADEX.Communication.Core.Models.Enums;
using System.Data.SqlClient;
using MELDADEX.Communication.Core.Models.Jobs;

namespace MELDADEX.Central.POS.Extension.Transaction.Modules
{
    public abstract class MELDEZODataModuleBase : UIBase
    {
        #region AutoFill
        /// <summary>
        /// Used by Auto fill
        /// </summary>
        protected virtual BusinessObject InsertOrUpdateAutoFill(string rulefile, string packageName, params object[] parameters)
        {
            // The connection is opened before the generator is built on it, and it is disposed
            // when the method returns, after the job has been queued.
            using (var connection = RHSqlConnectionHelper.CreateSqlConnection(MELDADEXFlashBridge.Instance.ConnectionString))
            {
                connection.Open();
                using (var bo = new MELDEZOClientJobGenerator(connection))
                {
                    SyncGuidHelpers.GenerateSyncGuidFromCurrentSettings();

                    // The job is always an InsertOrUpdate from the bridge's OriginalSource,
                    // whatever the caller passes in parameters.
                    var job = bo.GenerateJob(rulefile, JobOperation.InsertOrUpdate, MELDADEXFlashBridge.Instance.OriginalSource, parameters);
                    job.Name = packageName;
                    job.ModuleName = CentralController.Modulename;
                    // The job is queued for Central before it is returned, so the caller gets a
                    // job that is already in the holder.
                    MELDADEXFlashBridge.Instance.AddJobToHolderSync(job, Destination.Central);
                    return job;
                }
            }
        }
        #endregion

        protected BusinessObject InsertOrUpdate(string rulefile, string packageName, params object[] parameters)
        {
            // Passes ForeignKeyHolder.Empty, so no foreign keys are preset for the generator.
            return InsertOrUpdate(rulefile, packageName, ForeignKeyHolder.Empty, parameters);
        }

        protected BusinessObject InsertOrUpdate(string rulefile, string packageName, ForeignKeyHolder foreignKeyHolder, params object[] parameters)
        {
            return AddJobToHolder(rulefile, packageName, JobOperation.InsertOrUpdate, foreignKeyHolder, parameters);
        }

        protected BusinessObject AddJobToHolder(string rulefile, string packageName, JobOperation jobOperation, ForeignKeyHolder foreignKeyHolder, params object[] parameters)
        {
            // Fixes the destination to Central; use the overload below to send elsewhere.
            return AddJobToHolder(rulefile, packageName, jobOperation, Destination.Central, foreignKeyHolder, parameters);
            
        }

        protected virtual BusinessObject AddJobToHolder(string rulefile, string packageName, JobOperation jobOperation, Destination destination, ForeignKeyHolder foreignKeyHolder, params object[] parameters)
        {
            SyncGuidHelpers.GenerateSyncGuidFromCurrentSettings();
            // Unlike the connection-based paths, this generator is built from the foreign key
            // holder alone.
            using (var bo = new MELDEZOClientJobGenerator(foreignKeyHolder))
            {
                try
                {
                    // Exceptions from generating or queuing are caught, and the method then
                    // returns null, so callers must expect null on failure.
                    var job = bo.GenerateJob(rulefile, jobOperation, MELDADEXFlashBridge.Instance.OriginalSource, parameters);
                    job.Name = packageName;
                    job.ModuleName = CentralController.Modulename;

                    // The job is queued to the chosen destination before it is returned.
                    MELDADEXFlashBridge.Instance.AddJobToHolderSync(job, destination);
                    return job;
                }
                catch (Exception ex) { }
                return null;
            }
        }

        /// <summary>
        /// Genarate the delete package
        /// </summary>
        protected virtual BusinessObject Delete(string rulefile, string packageName, params object[] parameters)
        {
            using (var connection = RHSqlConnectionHelper.CreateSqlConnection(MELDADEXFlashBridge.Instance.ConnectionString))
            {
                connection.Open();
                using (var bo = new MELDEZOClientJobGenerator(connection))
                {
                    SyncGuidHelpers.GenerateSyncGuidFromCurrentSettings();

                    // Same steps as the auto-fill path, but with JobOperation.Delete, so the rule
                    // file drives removal rather than upsert.
                    var job = bo.GenerateJob(rulefile, JobOperation.Delete, MELDADEXFlashBridge.Instance.OriginalSource, parameters);
                    job.Name = packageName;
                    MELDADEXFlashBridge.Instance.AddJobToHolderSync(job, Destination.Central);
                    return job;
                }
            }
        }
    }
}
