/*
 * Wraps DataFactory calls that queue a serialized job for the Central destination, compress a
 * job's JSON, and add a compressed payload to the dependent holder. Failures are logged rather
 * than thrown, so callers get no exception. Callers reach it through a lazily created shared
 * instance, and its queue and compress methods are virtual so a subclass can replace them.
 */
using MELDADEX.Central.ObjectFactory;
using MELDADEX.Central.ObjectFactory.SchemaObjects.Serialization;
using System;
using System.Diagnostics;

namespace SelneRia.Loyalty.Common.Helpers.Central
{
    public class HolderHelper
    {
        /// <summary>
        /// Created on the first read of Instance and reused afterward.
        /// </summary>
        private static HolderHelper instance;

        public static HolderHelper Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new HolderHelper();
                }
                return instance;
            }
        }

        /// <summary>
        /// Any exception from DataFactory is logged at Information level with the job GUID and
        /// swallowed, so the job is simply not queued.
        /// </summary>
        public virtual void AddJobToHolder(SerializationFactory bof, Guid jobSyncGuid)
        {
            try
            {
                DataFactory.AddJobToHolder(bof, jobSyncGuid, Destination.Central, null);
            }
            catch (Exception ex)
            {
                LoggingModule.Log(string.Format("Job {0} is not valid. Operation canceled. Job won't be sent to server.\r\nException: \"{1}\".", jobSyncGuid, ex.Message), EventLogEntryType.Information);
            }
        }

        /// <summary>
        /// Returns an empty string, not null, when validation fails, so callers must check for
        /// empty before using the result.
        /// </summary>
        public virtual string GetCompressed(SerializationFactory bof, Guid jobSyncGuid)
        {
            if (!bof.ValidateAndImplement(false))
            {
                LoggingModule.Log(string.Format("Job {0} is not valid. Operation canceled.", jobSyncGuid), EventLogEntryType.Information);
                return string.Empty;
            }

            return DataFactory.CompressString(bof.GenerateJson(jobSyncGuid));
        }

        /// <summary>
        /// Exceptions are logged and swallowed; the caller cannot tell whether the payload was
        /// added.
        /// </summary>
        public void AddToDependentHolder(string compressedString, Guid syncGuid, Guid originalParentSyncGuid)
        {
            try
            {
                DataFactory.AddToDependentHolder(compressedString, syncGuid, originalParentSyncGuid);
            }
            catch(Exception ex)
            {
                LoggingModule.Log(ex);
            }
        }
    }
}
