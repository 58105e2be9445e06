/*
 * Supplies CommandsBase with the CustomerAlias table name and its column list, and exposes the
 * base class's insert and update through ICustomerAliasCommands.
 */
namespace MELDADEX.Central.Manager.Services.Data
{
    using System.Threading.Tasks;

    using MELDADEX.Central.Manager.Interfaces;
    using MELDADEX.Central.Manager.Interfaces.Data;
    using MELDADEX.Central.Models.Customer;

    public sealed class CustomerAliasCommands : CommandsBase<CustomerAliasModel>, ICustomerAliasCommands
    {
        /// <summary>
        /// The names come from nameof, so they always equal the model's property names. ID is not
        /// among them, and Columns hands this same array to the base class.
        /// </summary>
        private string[] columns = new string[] { nameof(CustomerAliasModel.AccountNumber), nameof(CustomerAliasModel.AccountAlias), nameof(CustomerAliasModel.SyncGuid) };

        public CustomerAliasCommands(IDistributedDataOperationManager jobs, IPartialUpdateManager partialUpdateManager) : base(jobs, partialUpdateManager)
        {
        }

        protected override string TableName
        {
            get { return "CustomerAlias"; }
        }

        protected override string[] Columns
        {
            get
            {
                return this.columns;
            }
        }

        async Task<CustomerAliasModel> ICustomerAliasCommands.InsertAsync(IMeldadexTransactionContext context, CustomerAliasModel model)
        {
            // Delegates directly to the base insert; whatever model OnInsertAsync returns is
            // passed back unchanged.
            return await base.OnInsertAsync(context, model);
        }

        async Task ICustomerAliasCommands.UpdateAsync(IMeldadexTransactionContext context, CustomerAliasModel model)
        {
            await base.OnUpdateAsync(context, model);
        }
    }
}
