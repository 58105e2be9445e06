/*
 * Maps HQUserModel to the HQUser table for CommandsBase and replaces its insert and update steps
 * with Dapper calls. These run the base class's SqlInsertModel and SqlUpdateModel inside the
 * caller's transaction, with the model's properties bound as parameters.
 */
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Data.Sercurity;
using MELDADEX.Central.Models.Security;

namespace MELDADEX.Central.Manager.Services.Data.Security
{
    public class HQUserCommand : CommandsBase<HQUserModel>, IHQUserCommand
    {
        /// <summary>
        /// Read by CommandsBase through the Columns override.
        /// </summary>
        private string[] columns = new[]
                                   {
                                       "Account",
                                       "UserName",
                                       "Password",
                                       "UserPrivileges",
                                       "SecurityLevel",
                                       "EmailAddress",
                                       "SyncGUID"
                                   };

        public HQUserCommand(IDistributedDataOperationManager jobs, IPartialUpdateManager partialUpdateManager) : base(jobs, partialUpdateManager)
        {

        }

        protected override string TableName
        {
            get { return "HQUser"; }
        }

        protected override string[] Columns
        {
            get { return columns; }
        }

        /// <summary>
        /// Takes the first integer the insert statement returns, or 0 if it returns none, and
        /// writes it to the model's ID through reflection; a model type without a public ID
        /// property is returned unchanged.
        /// </summary>
        protected async override Task<HQUserModel> OnInsertModelAsync(IMeldadexTransactionContext context, HQUserModel model)
        {
            var result = await context.Connection.QueryAsync<int>(SqlInsertModel, model, context.Transaction);

            var idProperty = typeof(HQUserModel).GetProperty("ID");
            if (idProperty != null)
            {
                idProperty.SetValue(model, result.FirstOrDefault());
            }
            return model;
        }

        protected async override System.Threading.Tasks.Task OnUpdateModelAsync(IMeldadexTransactionContext context, HQUserModel model)
        {
            await context.Connection.ExecuteAsync(SqlUpdateModel, model, context.Transaction);
        }
    }
}
