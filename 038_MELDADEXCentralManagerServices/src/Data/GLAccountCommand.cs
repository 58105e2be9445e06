/*
 * Writes general-ledger account rows to the POE_Accounting and Accounting tables inside a
 * caller-supplied transaction context. No method opens, commits or rolls back anything: each runs
 * its statement on context.Connection with context.Transaction, so the caller decides the order of
 * calls and whether the changes are kept. Insert methods copy the new identity back onto the
 * passed-in model and return that same model. The delete methods remove Accounting rows whose
 * Department, Tax or Tender record no longer exists.
 */
namespace MELDADEX.Central.Manager.Services.Data
{
    using Dapper;
    using MELDADEX.Central.Manager.Interfaces;
    using MELDADEX.Central.Manager.Interfaces.Data;
    using MELDADEX.Central.Manager.Interfaces.Extensions;
    using MELDADEX.Central.Models;
    using System;
    using System.Linq;
    using System.Threading.Tasks;

    public class GLAccountCommand : IGLAccountCommand
    {
        private readonly IDistributedDataOperationManager _jobs;

        /// <summary>
        /// Compares a stored row with an incoming model; UpdateAccountingAmountAsync uses it to
        /// skip the write when nothing changed.
        /// </summary>
        private readonly IPartialUpdateManager _partialUpdate;

        private IGLAccountQueries _queries;

        private const string sqlInsertIntoGLAccount = "INSERT INTO POE_Accounting(StoreID, AccountType, DepartmentID, AccountNo, Description, SyncGuid)" +
        @"VALUES(@StoreID, @AccountType, @DepartmentID, @AccountNo, @Description, @SyncGuid);SELECT @@IDENTITY";

        private const string sqlUpdateGLAccount = "UPDATE POE_Accounting SET  StoreID = @StoreID, AccountType = @AccountType, DepartmentID = @DepartmentID, " +
            "AccountNo = @AccountNo, Description = @Description WHERE ID= @ID";

        private const string sqlSelectInv_GLAccRecById = "Select * from POE_Accounting where ID=@ID";

        private const string sqlDeleteInv_GLAccRecById = "DELETE FROM POE_Accounting WHERE ID = @ID";

        /// <summary>
        /// After the insert, the new row's ID is set equal to its HQID (the value SCOPE_IDENTITY
        /// just generated). The identity is then returned so the caller can store it in HQID.
        /// </summary>
        private const string sqlInsertIntoAccounting = @"INSERT INTO Accounting (TableName, FieldName, DetailID, Description, DisplayPosition, StoreID) VALUES        
               (@TableName,@FieldName,@DetailID,@Description,@DisplayPosition,@StoreID);
               UPDATE Accounting set ID = HQID where HQID = SCOPE_IDENTITY();               
               SELECT @@IDENTITY";

        /// <summary>
        /// Rows are found by the four-part key TableName, FieldName, DetailID and StoreID rather
        /// than by HQID; only DisplayPosition and Description change.
        /// </summary>
        private const string sqlUpdateAccounting = "UPDATE Accounting SET DisplayPosition = @DisplayPosition, Description = @Description " +
               "WHERE (TableName = @TableName) AND (FieldName = @FieldName) AND (DetailID = @DetailID) AND (StoreID = @StoreID)";

        private const string sqlUpdateAccountingAmount = "UPDATE Accounting SET DebitAccount = @DebitAccount, CreditAccount = @CreditAccount WHERE (HQID = @HQID)";

        private const string sqlSelectIBatch_GLAccRecByHQId = "Select * from Accounting where HQID=@HQID";

        /// <summary>
        /// Removes 'Department' Accounting rows whose DetailID has no matching Department ID, while
        /// rows with DetailID 0 are kept. For example, a row with DetailID 7 is deleted once
        /// Department 7 is gone.
        /// </summary>
        private string SqlDeleteDepartmentFromAccounting =
               @"DELETE FROM A FROM Accounting AS A LEFT OUTER JOIN Department AS D ON A.TableName = 'Department' AND A.DetailID = D.ID
               WHERE(A.TableName = 'Department') AND(D.ID IS NULL) AND(A.DetailID <> 0)";

        /// <summary>
        /// Same rule for 'TaxTotals' rows, checked against the Tax table.
        /// </summary>
        private string SqlDeleteTaxFromAccounting =
               @"DELETE FROM A FROM Accounting AS A LEFT OUTER JOIN Tax AS T ON A.TableName = 'TaxTotals' AND A.DetailID = T.ID
               WHERE (A.TableName = 'TaxTotals') AND (T.ID IS NULL) AND (A.DetailID <> 0)";

        /// <summary>
        /// Same rule for 'TenderTotals' rows, checked against the Tender table.
        /// </summary>
        private string SqlDeleteTenderFromAccounting =
               @"DELETE FROM A FROM Accounting AS A LEFT OUTER JOIN Tender AS T ON A.TableName = 'TenderTotals' AND 
                A.DetailID = T.ID WHERE (A.TableName = 'TenderTotals') AND(T.ID IS NULL) AND(A.DetailID<> 0)";

        public GLAccountCommand(IDistributedDataOperationManager jobs, IGLAccountQueries queries, IPartialUpdateManager partialUpate)
        {
            _jobs = jobs;
            _queries = queries;
            _partialUpdate = partialUpate;
        }

        /// <summary> Insert the account transactions. </summary>
        /// <param name="context"> The context. </param>
        /// <param name="batch_GLAccountModel"> The Batch GLAccount Models. </param>
        /// <returns> The inserted data with ID.</returns>
        async Task<Batch_GLAccountModel> IGLAccountCommand.InsertAccountingAsync
            (IMeldadexTransactionContext context, Batch_GLAccountModel batch_GLAccountModel)
        {
            // Reads the identity selected at the end of sqlInsertIntoAccounting. If no row comes
            // back, FirstOrDefault gives 0.
            var insertValue = await context.Connection.QueryAsync<int>(sqlInsertIntoAccounting,batch_GLAccountModel, context.Transaction);

            // The same model instance is changed and returned, so the caller's object also carries
            // the new HQID.
            batch_GLAccountModel.HQID = insertValue.FirstOrDefault();

            return batch_GLAccountModel;
        }

        /// <summary> Update the account transactions. </summary>
        /// <param name="context"> The context. </param>
        /// <param name="batch_GLAccountModel"> The Batch GLAccount Models. </param>
        async Task<int> IGLAccountCommand.UpdateAccountingAsync
            (IMeldadexTransactionContext context, Batch_GLAccountModel batch_GLAccountModel)
        {
            // Returns the number of rows the update touched, which is 0 when no row matches the
            // four-part key.
            var updateValue = await context.Connection.ExecuteAsync(sqlUpdateAccounting, batch_GLAccountModel, context.Transaction);
            return updateValue;
        }

        async Task IGLAccountCommand.UpdateAccountingAmountAsync(IMeldadexTransactionContext context, Batch_GLAccountModel batch_GLAccount)
        {
            // The current row is read inside the same transaction, so it reflects changes made
            // earlier in that transaction.
            var selectAccountModel = await context.Connection.QueryFirstOrDefaultAsync<Batch_GLAccountModel>(sqlSelectIBatch_GLAccRecByHQId, new { HQID = batch_GLAccount.HQID }, context.Transaction);

            // An HQID with no Accounting row ends the method without writing anything.
            if (selectAccountModel == null)
            {
                return;
            }

            var getChangedFields = _partialUpdate.GetGettersOfTheChangedFields(selectAccountModel, batch_GLAccount);

            // The update is sent only when the comparison finds at least one changed field;
            // otherwise no further database call is made.
            if (getChangedFields.Count > 0)
            {
                await context.Connection.ExecuteAsync(sqlUpdateAccountingAmount.Replace("{UPDATED_FIELDS}", getChangedFields.GenerateUpdateSql()),
                    batch_GLAccount, context.Transaction);
            }
        }

        Task IGLAccountCommand.DeleteDepartmentFromAccounting(IMeldadexTransactionContext context)
        {
           // The Dapper task is returned without awaiting, so any failure surfaces when the caller
           // awaits it.
           return context.Connection.ExecuteAsync(SqlDeleteDepartmentFromAccounting, transaction: context.Transaction);
        }

        Task IGLAccountCommand.DeleteTaxFromAccounting(IMeldadexTransactionContext context)
        {
            return context.Connection.ExecuteAsync(SqlDeleteTaxFromAccounting, transaction: context.Transaction);
        }

        Task IGLAccountCommand.DeleteTenderFromAccounting(IMeldadexTransactionContext context)
        {
            return context.Connection.ExecuteAsync(SqlDeleteTenderFromAccounting, transaction: context.Transaction);
        }

        #region Update the Invoice Account

        async Task<Invoice_GLAccountModel> IGLAccountCommand.InsertInv_GLAccAsync(IMeldadexTransactionContext context, Invoice_GLAccountModel invoice_GLAccountModel)
        {
            // Same identity read-back as InsertAccountingAsync, but the value goes into ID, and
            // the caller's model is changed in place.
            var insertValue = await context.Connection.QueryAsync<int>(sqlInsertIntoGLAccount, invoice_GLAccountModel, context.Transaction);

            invoice_GLAccountModel.ID = insertValue.FirstOrDefault();

            return invoice_GLAccountModel;
        }

        async Task IGLAccountCommand.UpdateInv_GLAccAsync(IMeldadexTransactionContext context, Invoice_GLAccountModel invoice_GLAccountModel)
        {
            // Matches by ID and overwrites StoreID, AccountType, DepartmentID, AccountNo and
            // Description, leaving SyncGuid unchanged. An unknown ID updates nothing and raises no
            // error.
            await context.Connection.ExecuteAsync(sqlUpdateGLAccount, invoice_GLAccountModel, context.Transaction);
        }

        Task IGLAccountCommand.DeleteInv_GLAccAsync(IMeldadexTransactionContext context,int ID)
        {
            // An ID with no row deletes nothing and raises no error.
            return context.Connection.ExecuteAsync(sqlDeleteInv_GLAccRecById,new {ID=ID}, context.Transaction);
        }

        #endregion
    }
}
