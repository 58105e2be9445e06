/*
 * Holder helper for server-side use: jobs go to global distribution, and a job that fails to be
 * added is logged and dropped rather than stopping the caller.
 */
using System;
using System.Diagnostics;
using MELDADEX.Central.ObjectFactory;
using MELDADEX.Central.ObjectFactory.SchemaObjects.Serialization;

namespace SelneRia.Loyalty.Common.Helpers.Central
{
    public class ServerHolderHelper : HolderHelper
    {
        /// <summary>
        /// Its own lazily created instance, separate from HolderHelper.Instance.
        /// </summary>
        private static ServerHolderHelper instance;

        /// <summary>
        /// Gets the server holder instance.
        /// </summary>
        public static ServerHolderHelper Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ServerHolderHelper();
                }
                return instance;
            }
        }

        /// <summary>
        /// Exceptions are caught here, so the caller never learns whether the job was queued; the
        /// message is logged at Information level.
        /// </summary>
        public override void AddJobToHolder(SerializationFactory bof, Guid jobSyncGuid)
        {
            try
            {
                DataFactory.AddJobToHolder(bof, jobSyncGuid, Destination.GlobalDistribution, null);
            }
            catch (Exception ex)
            {
                LoggingModule.Log(string.Format("Job {0} is not valid. Operation canceled. Job won't be sent to server.\r\nException: \"{1}\".", jobSyncGuid, ex.Message), EventLogEntryType.Information);
            }
        }
    }
}
