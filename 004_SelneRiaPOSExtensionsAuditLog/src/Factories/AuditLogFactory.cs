using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Helpers;
using SelneRia.POS.Core.Shared.Utilities;
using SelneRia.POS.Extensions.AuditLog.Models;

namespace SelneRia.POS.Extensions.AuditLog.Factories
{
    /// <summary>
    /// This class will be used to fill AuditLogModel object getted from parameters and insert into DB.
    /// </summary>
    class AuditLogFactory
    {
        /// <summary>
        /// Save AuditLog Object to DB.
        /// </summary>
        /// <param name="AuditLog">AuditLog object holding Info ready to data mapping.</param>
        /// <returns>Boolean success info.</returns>
        public bool AuditLog_Save(IAuditLog AuditLog)
        {
            bool saveResult = Insert(AuditLog);
            return saveResult;
        }

        /// <summary>
        /// Insert records to DB  AuditLog.
        /// </summary>
        /// <param name="AuditLog">AuditLog object, holding Info.</param>
        /// <returns>Boolean success info.</returns>
        private bool Insert(IAuditLog AuditLog)
        {
            // The model is cast with as, so an IAuditLog that is not an AuditLogModel is passed on
            // as null.
            int result = DataMapping.InsertData<AuditLogModel>(RHSettingsBase.ConnectionString, AuditLog as AuditLogModel, "AuditLog", null, false);
            // Only -1 counts as failure. Any other result, including 0, is reported as success.
            return result != -1;
        }
    }
}
