/*
 * Writes the HQConfiguration settings within a caller-supplied transaction: the option bits, item
 * numbering and password policy. Every UPDATE here has no WHERE clause, so it changes all rows of
 * the table; where an insert fallback exists, it runs only when the update touched no row.
 * Numbering is stored as "next;increment" in the NextNumber column, the format
 * CentralConfigurationHolder splits back apart. The numbering methods catch every exception and
 * report 0, while the password-policy save rethrows.
 */
using Dapper;
using MELDADEX.Central.Manager.Interfaces.Data;

using MELDADEX.Central.Manager.Interfaces.Data.Configuration;
using MELDADEX.Central.Models.Configuration;

using System;
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Services.Data.Configuration
{
    /// <summary>
    /// No fields: every method works only on the connection and transaction carried by the context
    /// it receives.
    /// </summary>
    public sealed class CentralConfigurationCommands : ICentralConfigurationCommands
    {

        /// <summary>
        /// Update-then-insert for HQOptions: only when the update reports 0 affected rows, meaning
        /// the table is empty, is a first row inserted. Both statements share the caller's
        /// transaction, so a rollback undoes whichever one ran.
        /// </summary>
        async Task ICentralConfigurationCommands.SaveCentralConfigurationAsync(IMeldadexTransactionContext context,
            CentralConfigurationModel centralConfiguration)
        {
            if (await context.Connection.ExecuteAsync(
                "UPDATE [HQConfiguration] SET [HQOptions]=@HQOptions",
                new { centralConfiguration.HQOptions }, context.Transaction) == 0)
                await context.Connection.ExecuteAsync(
                    "INSERT INTO [HQConfiguration] ([HQOptions])Values(@HQOptions)",
                    new { centralConfiguration.HQOptions }, context.Transaction);
        }

        /// <summary>
        /// Returns the rows affected by the update or, on an empty table, by the insert. A null
        /// model returns 0 without touching the database, and so does any exception, so 0 covers
        /// nothing written as well as failure.
        /// </summary>
        async Task<int> ICentralConfigurationCommands.SaveItemSettingsAsync(IMeldadexTransactionContext context,
            CentralConfigurationModel centralConfiguration)
        {
            int result = 0;

            try
            {
                if (centralConfiguration != null)
                {
                    var cmdInsertIntoConfiguration = new SqlCommand();
                    cmdInsertIntoConfiguration.Connection = context.Connection;
                    cmdInsertIntoConfiguration.Transaction = context.Transaction;
                    cmdInsertIntoConfiguration.CommandTimeout = 0; // Do not timeout when updating data, whatever the OS takes to update, it takes. Not our problem at this stage

                    cmdInsertIntoConfiguration.CommandText = @"UPDATE HQConfiguration SET useAutonumberConfig = @useAutonumberConfig, NumberFormat = @NumberFormat, NextNumber = @NextNumber";

                    cmdInsertIntoConfiguration.Parameters.AddWithValue("@useAutonumberConfig", centralConfiguration.useAutonumberConfig);
                    cmdInsertIntoConfiguration.Parameters.AddWithValue("@NumberFormat", centralConfiguration.NumberFormat);

                    // Packs the counter and its step into one column. For example, NextNumber
                    // "1000" with IncrementNextNumberBy 5 gives "1000;5", which
                    // LoadCentralConfigurationAsync later splits on ';'.
                    string strNextNumber = centralConfiguration.NextNumber + ";" + centralConfiguration.IncrementNextNumberBy;
                    cmdInsertIntoConfiguration.Parameters.AddWithValue("@NextNumber", strNextNumber);
                    //try updating
                    result = await cmdInsertIntoConfiguration.ExecuteNonQueryAsync();
                    if (result == 0)
                    {
                        //if it didn't work then try inserting
                        cmdInsertIntoConfiguration.CommandText = "INSERT INTO HQConfiguration (useAutonumberConfig, NumberFormat, NextNumber) "
                                    + " VALUES (@useAutonumberConfig, @NumberFormat, @NextNumber)";
                        // The parameters are cleared and added again with the same three values,
                        // so the insert binds exactly the names its text uses.
                        cmdInsertIntoConfiguration.Parameters.Clear();
                        cmdInsertIntoConfiguration.Parameters.AddWithValue("@useAutonumberConfig", centralConfiguration.useAutonumberConfig);
                        cmdInsertIntoConfiguration.Parameters.AddWithValue("@NumberFormat", centralConfiguration.NumberFormat);
                        cmdInsertIntoConfiguration.Parameters.AddWithValue("@NextNumber", strNextNumber);

                        result = await cmdInsertIntoConfiguration.ExecuteNonQueryAsync();
                    }
                }
            }
            catch (Exception ex)
            {
                result = 0;
            }

            return result;
        }

        /// <summary>
        /// Overwrites only the packed NextNumber column and has no insert fallback, so on an empty
        /// table it returns 0. Text without a ";step" part is read back by the holder with a step
        /// of 1. Input is trimmed first; blank input writes nothing and returns 0, and a null
        /// argument throws inside the try, which also yields 0.
        /// </summary>
        async Task<int> ICentralConfigurationCommands.UpdateNextNumberItemSettings(IMeldadexTransactionContext context,
            string nextNumberUpdate)
        {
            int result = 0;
            try
            {
                nextNumberUpdate = nextNumberUpdate.Trim();
                if (!nextNumberUpdate.Equals(string.Empty))
                {
                    var cmdInsertIntoConfiguration = new SqlCommand();
                    cmdInsertIntoConfiguration.Connection = context.Connection;
                    cmdInsertIntoConfiguration.Transaction = context.Transaction;
                    cmdInsertIntoConfiguration.CommandTimeout = 0; // Do not timeout when updating data, whatever the OS takes to update, it takes. Not our problem at this stage

                    cmdInsertIntoConfiguration.CommandText = @"UPDATE HQConfiguration SET NextNumber = @NextNumber";

                    cmdInsertIntoConfiguration.Parameters.AddWithValue("@NextNumber", nextNumberUpdate);
                    //try updating
                    result = cmdInsertIntoConfiguration.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                result = 0;
            }

            return result;
        }

        /// <summary>
        /// Sets the twelve password and lockout policy columns on every HQConfiguration row. There
        /// is no insert counterpart, so with an empty table the save changes nothing and reports no
        /// error.
        /// </summary>
        const string SqlUpdateHQConfiguration =
            @"UPDATE HQConfiguration SET                                                 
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
                                      ";
        /// <summary>
        /// A null model is ignored without error. Any database exception propagates to the caller,
        /// whose transaction then decides what to roll back.
        /// </summary>
        async Task ICentralConfigurationCommands.SaveCentralUserPasswordPolicyAsync(IMeldadexTransactionContext context,
            CentralConfigurationModel centralConfiguration)
        {
            try
            {
                if (centralConfiguration != null)
                {
                    var cmdInsertIntoConfiguration = new SqlCommand();
                    cmdInsertIntoConfiguration.Connection = context.Connection;
                    cmdInsertIntoConfiguration.Transaction = context.Transaction;
                    cmdInsertIntoConfiguration.CommandTimeout = 0; // Do not timeout when updating data, whatever the OS takes to update, it takes. Not our problem at this stage

                    cmdInsertIntoConfiguration.CommandText = SqlUpdateHQConfiguration;

                    cmdInsertIntoConfiguration.Parameters.AddWithValue("@PasswordExpireCheck", centralConfiguration.PasswordExpireCheck);
                    cmdInsertIntoConfiguration.Parameters.AddWithValue("@PasswordWillExpire", centralConfiguration.PasswordWillExpire);
                    cmdInsertIntoConfiguration.Parameters.AddWithValue("@ReminderPeriod", centralConfiguration.ReminderPeriod);
                    cmdInsertIntoConfiguration.Parameters.AddWithValue("@KeepPasswordHistory", centralConfiguration.KeepPasswordHistory);
                    cmdInsertIntoConfiguration.Parameters.AddWithValue("@AccountLockedCheck", centralConfiguration.AccountLockedCheck);
                    cmdInsertIntoConfiguration.Parameters.AddWithValue("@LockOutAttempts", centralConfiguration.LockOutAttempts);
                    cmdInsertIntoConfiguration.Parameters.AddWithValue("@LockOutPeriod", centralConfiguration.LockOutPeriod);
                    cmdInsertIntoConfiguration.Parameters.AddWithValue("@ComplexityRequired", centralConfiguration.ComplexityRequired);
                    cmdInsertIntoConfiguration.Parameters.AddWithValue("@PasswordLength", centralConfiguration.PasswordLength);
                    cmdInsertIntoConfiguration.Parameters.AddWithValue("@NoOfUpperCase", centralConfiguration.NoOfUpperCase);
                    cmdInsertIntoConfiguration.Parameters.AddWithValue("@NoOfNumeric", centralConfiguration.NoOfNumeric);
                    cmdInsertIntoConfiguration.Parameters.AddWithValue("@NoOfSpecialChar", centralConfiguration.NoOfSpecialChar);

                    await cmdInsertIntoConfiguration.ExecuteNonQueryAsync();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
