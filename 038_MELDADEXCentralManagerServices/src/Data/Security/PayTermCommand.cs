/*
 * Configures CommandsBase to handle PayTermModel against the POA_PayTerm table; the class adds
 * nothing beyond the table name and its columns, so all insert, update and sync behaviour is
 * inherited.
 */
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Data.PayTerms;
using MELDADEX.Central.Models;

namespace MELDADEX.Central.Manager.Services.Data.Security
{
    public class PayTermCommand : CommandsBase<PayTermModel>, IPayTermCommand
	{
        /// <summary>
        /// Five columns, SyncGUID among them, which the base class reads through the Columns
        /// override.
        /// </summary>
        private string[] columns = new[]
            {
                "Code",
                "ExtCode",
                "Name",
                "Inactive",
                "SyncGUID"
            };


        public PayTermCommand(IDistributedDataOperationManager jobs, IPartialUpdateManager partialUpdateManager) : base(jobs, partialUpdateManager)
        {

        }

        protected override string TableName
        {
            get { return "POA_PayTerm"; }
        }

        protected override string[] Columns
        {
            get { return columns; }
        }
    }
}
