/*
 * Writes the single store-0 configuration row and the XML-backed extended configuration, all
 * inside the caller's transaction context. Each method runs its SQL on the connection and
 * transaction taken from the context, so the caller must open that context first and commit it
 * afterwards. The general settings update and the extended-configuration sync both hand the entity
 * to the distributed data operation manager after the SQL, so every step commits or rolls back
 * together. Updating the next auto account number touches the database only.
 */
using System;
using System.Data.SqlClient;
using System.Threading.Tasks;
using Dapper;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Models.Configuration;
using MELDADEX.Central.Models.ExtendedProperties;
using MELDADEX.Communication.Core.Models;

namespace MELDADEX.Central.Manager.Services.Data
{
    public sealed class ConfigurationCommands : IConfigurationCommands
    {
        private const string SqlUpdateConfiguration = @"UPDATE Configuration SET 
                                                LastUpdated = @LastUpdated,
                                                PasswordExpireCheck = @PasswordExpireCheck,
                                                PasswordWillExpire = @PasswordWillExpire,
                                                ReminderPeriod = @ReminderPeriod,

                                                KeepPasswordHistory = @KeepPasswordHistory,

                                                AccountLockedCheck = @AccountLockedCheck,
                                                LockOutAttempts = @LockOutAttempts,
                                                LockOutPeriod = @LockOutPeriod,

                                                ComplexityRequired = @ComplexityRequired,
                                                PasswordLength = @PasswordLength,

                                                NoOfUpperCase = @NoOfUpperCase,
                                                NoOfNumeric =@NoOfNumeric,
                                                NoOfSpecialChar = @NoOfSpecialChar
                                                WHERE StoreID=0
                                      ";

        private const string SqlUpdateNextAutoAccountNumber = @"UPDATE Configuration SET 
                                                NextAutoAccountNumber = @NextAutoAccountNumber WHERE StoreID=0";

        /// <summary>
        /// Queues distribution work for changed entities in the same transaction context as the
        /// SQL.
        /// </summary>
        private readonly IDistributedDataOperationManager _jobs;

        public ConfigurationCommands(IDistributedDataOperationManager jobs)
        {
            _jobs = jobs;
        }

        async Task IConfigurationCommands.UpdateConfigurationAsync(IMeldadexTransactionContext context,
            ConfigurationModel configuration)
        {
            // The timestamp is set on the model before the statement runs, so @LastUpdated and the
            // entity passed to the job carry the same value.
            configuration.LastUpdated = DateTime.Now;
            await context.Connection.ExecuteAsync(SqlUpdateConfiguration, configuration, context.Transaction);
            // Runs after the UPDATE, so the job sees the model as it was just written.
            await
                _jobs.UpdateConfigurationEntityAsync<ConfigurationModel>(context, configuration);
        }

        async Task IConfigurationCommands.UpdateNextAutoAccountNumberAsync(IMeldadexTransactionContext context,
            ConfigurationModel configuration)
        {
            configuration.LastUpdated = DateTime.Now;
            // Unlike UpdateConfigurationAsync, no distribution job is queued here.
            await context.Connection.ExecuteAsync(SqlUpdateNextAutoAccountNumber, configuration, context.Transaction);
        }
        async Task<bool> IConfigurationCommands.SaveConfigurationExtRandomWeightXmlDataAsync(
            IMeldadexTransactionContext context, ConfigurationExtModel configurationModelExt)
        {
            // Any exception from the command is rethrown to the caller, who owns the transaction.
            try
            {
                // Three steps make the element end up holding the new value. First, an element
                // with no text node is deleted, because a text replace has nothing to target.
                // Next, an existing element's text is replaced. If that replace touched no rows,
                // because the element was missing or just deleted, the element is inserted under
                // /Configuration. The command is attached to context.Transaction, which ADO.NET
                // requires when the connection has an open transaction.
                var cmd = new SqlCommand(@" DECLARE @newCodeRandomWeightEAN13 VARCHAR(MAX) = @codeRandomWeightEAN13;

                                UPDATE ConfigurationExt
                                SET XmlData.modify('delete /Configuration/CodeRandomWeightEAN13')
                                WHERE XmlData.exist('/Configuration/CodeRandomWeightEAN13') = 1 and XmlData.exist('/Configuration/CodeRandomWeightEAN13/text()') = 0;

                                UPDATE ConfigurationExt
                                SET XmlData.modify('replace value of (/Configuration/CodeRandomWeightEAN13/text())[1] with sql:variable(""@newCodeRandomWeightEAN13"")')
                                WHERE XmlData.exist('/Configuration/CodeRandomWeightEAN13') = 1;
                                    
                                IF @@ROWCOUNT = 0
                                BEGIN
                                    UPDATE ConfigurationExt
                                    SET XmlData.modify('insert <CodeRandomWeightEAN13>{sql:variable(""@newCodeRandomWeightEAN13"")}</CodeRandomWeightEAN13> into (/Configuration)[1]')
                                    WHERE XmlData.exist('/Configuration/CodeRandomWeightEAN13') = 0;
                                END", context.Transaction.Connection) {Transaction = context.Transaction};
                // A null code is sent as an empty string. The insert branch then writes an element
                // with no text, which the delete step removes on the next save.
                cmd.Parameters.AddWithValue("@codeRandomWeightEAN13",
                    (object)configurationModelExt.CodeRandomWeightEAN13 ?? string.Empty);

                var result = await cmd.ExecuteNonQueryAsync();

                // Returns true whenever the command runs without throwing, whatever the row count.
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        async Task IConfigurationCommands.UpdateSynchronizableEntityAsyncV2(
            IMeldadexTransactionContext context, ConfigurationExtModel configurationModelExt)
        {
            try
            {
                // The entity is sent to Destination.GlobalDistribution under the name
                // "ConfigurationExt". The null and -1 arguments are passed exactly as they stand.
                await
                    _jobs.UpdateSynchronizableEntityAsyncV2<ConfigurationExtModel>(context, configurationModelExt,
                        Destination.GlobalDistribution, null, -1, null, "ConfigurationExt");
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
