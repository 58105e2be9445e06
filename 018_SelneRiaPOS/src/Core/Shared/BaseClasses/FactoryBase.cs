/*
 * Provides a generic SQL Server data-access base for model factories: it turns SQL text or
 * commands into typed models, scalars, single-column lists and non-query results, and routes
 * inserts and updates by each model's state. Every execution method first checks for a shared open
 * connection from ConnectionHelper and uses it; otherwise it opens a short-lived SqlConnection
 * from RHSettingsBase.ConnectionString. Failures on the shared connection are reported through
 * ConnectionHelper.PostFail, while failures on a private connection go to Logger; either way most
 * methods return null, false or default instead of throwing. Derived classes supply the table
 * name, row mapping, creation, insert, update and delete logic, and the two default queries are
 * built once in the constructor from the table name.
 */
namespace SelneRia.POS.Core.Shared.BaseClasses
{
    #region using directives

    using System;
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using System.Diagnostics;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;
    using Enumerations;
    using Extensions;
    using Helpers;
    using Helpers.Database;
    using Service.Logging;

// ReSharper disable CanBeReplacedWithTryCastAndCheckForNull

    #endregion

    public abstract partial class FactoryBase<Tinterface> : UIBase, IFactory<Tinterface>, IReadOnlyFactory<Tinterface>
        where Tinterface : IModel
    {
        #region Constructors and Destructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="FactoryBase{Tinterface}" /> class.
        /// </summary>
        protected FactoryBase()
        {
            // Both default queries are built here, in the base constructor, by calling virtual
            // methods that read the abstract TableName; a derived override therefore runs before
            // the derived constructor body, so TableName must not depend on fields that
            // constructor sets.
            this.getAllModelQuery = this.GenerateGetAllModelQuery();
            this.getModelByIDQuery = this.GenerateGetModelByIDQuery();
        }

        #endregion

        #region Fields

        /// <summary>
        ///     The _ get all model query.
        /// </summary>
        private readonly string getAllModelQuery;

        /// <summary>
        ///     The _ get model by id query.
        /// </summary>
        private readonly string getModelByIDQuery;

        #endregion

        /// <summary>
        ///     Gets MaxReturnRows. When required MaxReturnRows and workstation profile number of rows are non-zero then
        ///     workstation's setting will overwrite.
        /// </summary>
        /// <value>The max return rows.</value>
        protected int MaxReturnRows
        {
            // The field starts at int.MinValue as a "not yet read" marker, so the profile lookup
            // is retried on every call until a non-negative value has been cached.
            get
            {
                // The profile is consulted only while no non-negative value is cached and a
                // transaction with a profile exists; the value read is cached even if it is
                // negative, which keeps the lookup open for a later call.
                if (this.maxReturnRows < 0
                    && this.Transaction != null
                    && this.Transaction.POSProfile != null)
                {
                    // For example, a profile value of 500 is cached and returned on this and every
                    // later call; a profile value of 0 is also cached and returned, since only
                    // negative values count as unset.
                    this.maxReturnRows = this.Transaction.POSProfile.MaxReturnRows;
                }

                // Still negative here means no transaction, no profile, or a negative profile
                // value.
                if (this.maxReturnRows < 0)
                {
                    // Fallback row limit used when no usable profile setting is available; it is
                    // not cached, so a profile that appears later is still picked up.
                    return 1000;
                }

                return this.maxReturnRows;
            }
        }

        #region Methods

        /// <summary>
        ///     Gets GetAllModelQuery Query.
        /// </summary>
        /// <value>The get all model query.</value>
        protected string GetAllModelQuery => this.getAllModelQuery;

        /// <summary>
        ///     Gets the model by id query.
        /// </summary>
        /// <value>The get model by id query.</value>
        protected virtual string GetModelByIDQuery => this.getModelByIDQuery;

        /// <summary>
        /// Sentinel int.MinValue marks "not read yet"; any negative value is treated the same way
        /// by MaxReturnRows.
        /// </summary>
        private int maxReturnRows = int.MinValue;

        /// <summary>
        ///     Gets the table name.
        /// </summary>
        /// <value>The name of the table.</value>
        protected abstract string TableName { get; }

        #region IFactory<Tinterface> Members

        /// <summary>
        ///     Gets all the <see cref="IModel" /> records.
        /// </summary>
        /// <returns>The System.Collections.Generic.IEnumerable{Tinterface} .</returns>
        public IEnumerable<Tinterface> GetAll()
        {
            // Delegates to the overridable OnGetAll, which by default runs the query built from
            // TableName in the constructor.
            return this.OnGetAll();
        }

        /// <summary>
        ///     Saves the model into database. New model insert, existing model update.
        /// </summary>
        /// <param name="model">
        /// </param>
        /// <returns>Boolean value of success or failure.</returns>
        public bool Save(Tinterface model)
        {
            // Delegates to OnSave, which chooses insert or update from the model's state.
            return this.OnSave(model);
        }

        /// <summary>
        /// Wraps the synchronous save in a background task and returns the success flag plus the
        /// exception text, or an empty string when no exception occurred.
        /// </summary>
        public async Task<Tuple<bool, string>> SaveAsync(Tinterface model)
        {
            // Exceptions from the save are caught inside OnSaveAsync, so this await yields a
            // (false, message) tuple rather than throwing.
            return await this.OnSaveAsync(model);

        }
        /// <summary>
        ///     Saves enumerable models into database in single transaction.
        ///     <para>New model insert, existing model update.</para>
        /// </summary>
        /// <param name="models">
        /// </param>
        /// <returns>Boolean value of successes or failure.</returns>
        public bool Save(IEnumerable<Tinterface> models)
        {
            // Delegates to the list overload of OnSave, which splits the models into inserts and
            // updates.
            return this.OnSave(models);
        }

        /// <summary>
        /// Same task wrapping as the single-model SaveAsync, applied to the whole collection.
        /// </summary>
        public async Task<Tuple<bool, string>> SaveAsync(IEnumerable<Tinterface> models)
        {
            return await this.OnSaveAsync(models);
        }

        /// <summary>
        ///     Gets the model by id.
        /// </summary>
        /// <param name="id">
        ///     The id.
        /// </param>
        /// <returns>
        /// </returns>
        public Tinterface GetByID(object id)
        {
            // Formats the id into the by-id query and returns the first mapped row, or default
            // when nothing is found or the query fails.
            return this.OnGetByID(id);
        }

        /// <summary>
        ///     Creates the model.
        /// </summary>
        /// <returns>Instance of the model.</returns>
        public Tinterface Create()
        {
            // Delegates to the abstract OnCreate supplied by the derived factory.
            return this.OnCreate();
        }

        #endregion

        #region Protected Methods

        /// <summary>
        ///     Executes the query into database and returns System.Collection.Generic.IEnumerable.
        /// </summary>
        /// <returns>Populated list of models.</returns>
        protected virtual IEnumerable<Tinterface> OnGetAll()
        {
            // Runs through the plain string overload, so no FinalizeModel call is made on the
            // results.
            return this.OnExecuteQuery(this.GetAllModelQuery);
        }

        /// <summary>
        ///     Executes the post and model save operations in database.
        /// </summary>
        /// <param name="model">The model do be saved.</param>
        /// <returns>Boolean value of success or failure.</returns>
        protected virtual bool OnSave(Tinterface model)
        {
            // Only models in the New state are inserted; every other state, including Unchange,
            // goes to OnUpdate.
            if (model.GetModelState() == ModelState.New)
            {
                // The derived OnInsert returns an int where 0 signals failure; any other value
                // counts as success.
                var id = this.OnInsert(model);
                if (id != 0)
                {
                    // Marking the model Unchange after a successful insert makes a second Save of
                    // the same instance take the update path instead of inserting it again.
                    model.SetModelState(ModelState.Unchange);
                    return true;
                }

                // On failed insert the model stays New, so a retry will attempt the insert again.
                return false;
            }

            // The update path leaves the model's state as it is; any state change after an update
            // is up to the derived OnUpdate.
            return this.OnUpdate(model);
        }

        /// <summary>
        ///     The on save.
        /// </summary>
        /// <param name="models">
        ///     The models.
        /// </param>
        /// <returns>
        ///     The System.Boolean.
        /// </returns>
        protected virtual bool OnSave(IEnumerable<Tinterface> models)
        {
            // The source sequence is enumerated twice, once per filter, and each result is copied
            // into a list so the inserts and updates each see a fixed snapshot.
            var insertList = models.Where(o => o.GetModelState() == ModelState.New).ToList();
            var updateList = models.Where(o => o.GetModelState() != ModelState.New).ToList();

            // Inserts and updates both run regardless of each other's outcome; an update is
            // attempted even when the inserts failed.
            var insertSuccess = this.OnInsert(insertList);
            var updateSuccess = this.OnUpdate(updateList);

            // States are reset only when the whole insert batch reported success, so on failure
            // every new model stays New and will be inserted again on the next save.
            if (insertSuccess && insertList != null && insertList.Any())
            {
                foreach (var IModel in insertList)
                {
                    IModel.SetModelState(ModelState.Unchange);
                }
            }

            // True only when both batches succeeded; with empty lists the result depends on what
            // the derived OnInsert and OnUpdate return for an empty collection.
            return insertSuccess && updateSuccess;
        }

        /// <summary>
        ///     Executes the query into database and returns an object of the model .
        /// </summary>
        /// <param name="id">
        ///     The id.
        /// </param>
        /// <returns>
        /// </returns>
        protected virtual Tinterface OnGetByID(object id)
        {
            // The id is placed into the {0} slot of the by-id query; for example id 42 with table
            // Product yields "... FROM [Product] WHERE ID = 42'".
            var query = string.Format(this.GetModelByIDQuery, id);
            // Returns the first mapped model without finalization, or default when the query finds
            // nothing or fails.
            return this.OnGetFirstModel(query);
        }

        /// <summary>
        ///     Executes the query into database and returns System.Collection.Generic.IEnumerable and ROW LOCK But Not Hold the
        ///     lock.
        /// </summary>
        /// <param name="query"> The query.</param>
        /// <returns>SQL Query Result</returns>
        protected virtual IEnumerable<Tinterface> OnExecuteQuery(string query)
        {
            // Wraps the text in a new command and continues through the default-connection
            // overload, which does not finalize models.
            return
                this.OnExecuteQuery(
                    new SqlCommand(query));
        }

        /// <summary>
        ///     Executes the query into database and returns System.Collection.Generic.IEnumerable and ROW LOCK But Not Hold the
        ///     lock.
        /// </summary>
        /// <param name="query"> The query.</param>
        /// <returns>SQL Query Result</returns>
        protected virtual IEnumerable<Tinterface> OnExecuteCacheQuery(string query)
        {
            // Returns null at once, without logging, when the connection test fails; unlike the
            // other query methods this one never uses the shared connection.
            if (RHSettingsBase.TestDBConnection(RHSettingsBase.ConnectionString))
            {
                using (var sqlConnection = new SqlConnection(RHSettingsBase.ConnectionString))
                {
                    var sqlCommand = new SqlCommand(query);
                    sqlCommand.Connection = sqlConnection;
                    // Raises the command timeout to at least the connection timeout; for example a
                    // 30-second command with a 60-second connection timeout becomes 60, while a
                    // 15-second connection timeout leaves 30.
                    if (sqlCommand.CommandTimeout < sqlConnection.ConnectionTimeout)
                    {
                        sqlCommand.CommandTimeout = sqlConnection.ConnectionTimeout;
                    }

                    // Errors from opening, executing or mapping are logged and end with the null
                    // return below.
                    try
                    {
                        sqlConnection.Open();
                        using (var reader = sqlCommand
                            .ExecuteReader())
                        {
                            // Mapping happens while the reader is still open; the connection is
                            // then closed before the mapped models are returned.
                            var models = this.MapModels(reader);
                            sqlConnection.Close();
                            return models;
                        }
                    }
                    catch (Exception exp)
                    {
                        // After logging, control falls through to the null return.
                        Logger.WriteException(exp);
                    }
                }
            }

            // Null means either the connection test failed or an exception was logged; an empty
            // query result is whatever MapModels returns for no rows.
            return null;
        }

        /// <summary>
        ///     Executes the query into database and returns System.Collection.Generic.IEnumerable.
        /// </summary>
        /// <param name="sqlCommand"></param>
        /// <returns>SQL Query Result</returns>
        protected virtual IEnumerable<Tinterface> OnExecuteQuery(SqlCommand sqlCommand)
        {
            // Uses the application connection string and no finalization.
            return this.OnExecuteQuery(RHSettingsBase.ConnectionString, sqlCommand);
        }

        /// <summary>
        ///     Executes the query into database and returns System.Collection.Generic.IEnumerable.
        /// </summary>
        /// <param name="sqlCommand"></param>
        ///  <param name="finalizeModel"></param>
        /// <returns>SQL Query Result</returns>
        protected virtual IEnumerable<Tinterface> OnExecuteQuery(SqlCommand sqlCommand, bool finalizeModel)
        {
            // Uses the application connection string and passes the finalize flag through.
            return this.OnExecuteQuery(RHSettingsBase.ConnectionString, sqlCommand, finalizeModel);
        }

        /// <summary>
        ///     Executes the query into database and returns System.Collection.Generic.IEnumerable and ROW LOCK But Not Hold the
        ///     lock.
        /// </summary>
        /// <param name="sqlCommand"></param>
        /// <returns>SQL Query Result</returns>
        protected virtual IEnumerable<Tinterface> OnExecuteQuery(string connectionString, SqlCommand sqlCommand)
        {
            // Passes false, so models loaded through this overload are returned without
            // FinalizeModel.
            return this.OnExecuteQuery(connectionString, sqlCommand, false);
        }

        /// <summary>
        ///     Executes the query into database and returns System.Collection.Generic.IEnumerable and ROW LOCK But Not Hold the
        ///     lock.
        /// </summary>
        /// <param name="sqlCommand">The SQL Command.</param>
        /// <param name="connectionString">The connection string.</param>
        /// <param name="finalizeModel">If set to <c>true</c> [model must be finalized].</param>
        ///  <returns>SQL Query Result</returns>
        protected virtual IEnumerable<Tinterface> OnExecuteQuery(string connectionString, SqlCommand sqlCommand, bool finalizeModel)
        {
            // When ConnectionHelper reports an open shared connection, the command runs on it and
            // no private connection is created or closed here.
            if (ConnectionHelper.Instance.HasConnectionOpen)
            {
                try
                {
                    // The caller's command is rebound to the shared connection, so the same
                    // SqlCommand object now carries that connection.
                    sqlCommand.Connection = ConnectionHelper.Instance.Connection;
                    using (var reader = sqlCommand.ExecuteReader())
                    {
                        // MapModels is given the open reader; mapping and finalization happen
                        // before the reader is disposed at the end of this block.
                        var models = this.MapModels(reader);
                        if (models != null
                            && models.Any())
                        {
                            // Each mapped model is passed to FinalizeModel, which does nothing
                            // unless a derived class overrides it.
                            if (finalizeModel)
                            {
                                foreach (var restlet in models)
                                {
                                    this.FinalizeModel(restlet);
                                }
                            }
                        }

                        return models;
                    }
                }
                catch (Exception exp)
                {
                    // Shared-connection failures go to ConnectionHelper rather than Logger, and
                    // the method then returns null.
                    ConnectionHelper.Instance.PostFail(exp);
                }

                return null;
            }

            // No shared connection: a private connection is opened for this command only and
            // disposed when the block exits.
            using (var sqlConnection = new SqlConnection(connectionString))
            {
                sqlCommand.Connection = sqlConnection;
                // Open sits before the try, so an exception while opening is not caught here and
                // reaches the caller.
                sqlConnection.Open();
                try
                {
                    using (var reader = sqlCommand.ExecuteReader())
                    {
                        // Same mapping and optional finalization as the shared-connection branch
                        // above.
                        var models = this.MapModels(reader);
                        if (models != null
                            && models.Any())
                        {
                            if (finalizeModel)
                            {
                                foreach (var restlet in models)
                                {
                                    this.FinalizeModel(restlet);
                                }
                            }
                        }

                        return models;
                    }
                }
                catch (Exception exp)
                {
                    // Execution and mapping errors on the private connection are logged, and null
                    // is returned.
                    Logger.WriteException(exp);
                }
            }

            return null;
        }

        /// <summary>
        ///     The finalize model.
        /// </summary>
        /// <param name="model">
        ///     The model.
        /// </param>
        protected virtual void FinalizeModel(Tinterface model)
        {
        }

        /// <summary>
        ///     Executes the query and returns an instance of the <see cref="IModel" />.
        /// </summary>
        /// <param name="query">
        /// </param>
        /// <returns>
        /// </returns>
        protected virtual Tinterface OnGetFirstModel(string query)
        {
            // Wraps the text in a new command and uses the default connection string, without
            // finalization.
            return
                this.OnGetFirstModel(new SqlCommand(query));
        }

        /// <summary>
        ///     Executes the query and returns an instance of the <see cref="IModel" />.
        /// </summary>
        /// <param name="sqlCommand">The SQL be executed.</param>
        /// <returns>The populated mode.</returns>
        protected virtual Tinterface OnGetFirstModel(SqlCommand sqlCommand)
        {
            // Uses the application connection string; the finalize flag defaults to false further
            // down.
            return this.OnGetFirstModel(RHSettingsBase.ConnectionString, sqlCommand);
        }

        /// <summary>
        ///     Executes the query and returns an instance of the <see cref="IModel" />.
        /// </summary>
        /// <param name="sqlCommand">The SQL be executed.</param>
        ///  <param name="finalizeModel"></param>
        /// <returns>The populated mode.</returns>
        protected virtual Tinterface OnGetFirstModel(SqlCommand sqlCommand, bool finalizeModel)
        {
            // Uses the application connection string and keeps the caller's finalize flag.
            return this.OnGetFirstModel(RHSettingsBase.ConnectionString, sqlCommand, finalizeModel);
        }

        /// <summary>
        ///     Executes the query and returns an instance of the <see cref="IModel" />.
        /// </summary>
        /// <param name="sqlCommand">The SQL be executed.</param>
        /// <returns>The populated mode.</returns>
        protected virtual Tinterface OnGetFirstModel(string connectionString, SqlCommand sqlCommand)
        {
            // Passes false, so the returned model is not finalized.
            return this.OnGetFirstModel(connectionString, sqlCommand, false);
        }

        /// <summary>
        ///     Executes the query and returns an instance of the <see cref="IModel" />.
        /// </summary>
        /// <param name="sqlCommand">The SQL be executed.</param>
        /// <param name="connectionString">The SQL connection string.</param>
        /// <param name="finalizeModel">If set to <c>true</c> [model must be finalized].</param>
        /// <returns>The populated mode.</returns>
        protected virtual Tinterface OnGetFirstModel(string connectionString, SqlCommand sqlCommand, bool finalizeModel)
        {
            // The query is always run without finalization, so at most the first model is
            // finalized below, not every row.
            var models = this.OnExecuteQuery(connectionString, sqlCommand);
            if (models != null)
            {
                // Rows after the first are mapped but dropped.
                var first = models.FirstOrDefault();
                if (finalizeModel)
                {
                    // When the query returned no rows, first is default and FinalizeModel receives
                    // that default value.
                    this.FinalizeModel(first);
                }

                return first;
            }

            // Reached only when OnExecuteQuery returned null, meaning the query failed.
            return default(Tinterface);
        }

        /// <summary>
        ///     Executes the query  ROW LOCK But Not Hold the lock and returns an said data type.
        ///     <para>
        ///         This explanation provides an example of the following: int iCount = 0; iCount =
        ///         (int)this.OnExecuteScalar("EXEC sp_executesql N'SET NOCOUNT ON SELECT COUNT(*) FROM product');
        ///     </para>
        /// </summary>
        /// <param name="query">The Select query</param>
        /// <returns>The Query and Scalar Result</returns>
        protected virtual Object OnExecuteScalar(string query)
        {
            // Wraps the text in a new command and runs it once with no retry and the command's
            // default timeout.
            return OnExecuteScalar(new SqlCommand(query));
        }

        /// <summary>
        ///     Executes the query ROW LOCK But Not Hold the lock and returns an said data type.
        ///     <para>
        ///         This explanation provides an example of the following: int iCount = 0; iCount =
        ///         (int)this.OnExecuteScalar("EXEC sp_executesql N'SET NOCOUNT ON SELECT COUNT(*) FROM product');
        ///     </para>
        /// </summary>
        /// <param name="query">The Select query</param>
        /// <returns>The Query and Scalar Result</returns>
        protected virtual Object OnExecuteScalarWithTimeoutAndRetry(string query)
        {
            // Wraps the text and runs it with up to 3 attempts and a 60-second command timeout.
            return OnExecuteScalarWithTimeoutAndRetry(new SqlCommand(query), maxRetries: 3, timeoutSeconds: 60);
        }

        /// <summary>
        ///     The Query executer and returns an said data type.
        /// </summary>
        /// <param name="sqlCommand"> The SQL Command</param>
        /// <returns>The Query and Scalar Result</returns>
        protected virtual Object OnExecuteScalar(SqlCommand sqlCommand)
        {
            // Timing starts before any connection work, so the logged duration covers the whole
            // execution up to the failure.
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            // Command text and parameters are captured up front so the diagnostic log can include
            // them after a failure.
            var commandText = sqlCommand?.CommandText;
            var sqlParameters = GetSqlParametersInfo(sqlCommand);
            // Shared connection first; a private connection is used only when none is open.
            if (ConnectionHelper.Instance.HasConnectionOpen)
            {
                try
                {
                    sqlCommand.Connection = ConnectionHelper.Instance.Connection;
                    // The raw scalar is returned as is: null when no row comes back, DBNull when
                    // the first column is SQL NULL.
                    return sqlCommand.ExecuteScalar();
                }
                catch (Exception exp)
                {
                    stopwatch.Stop();
                    // Log timeout diagnostic information
                    Logger.WriteSqlTimeoutDiagnostic(exp, commandText, sqlParameters, stopwatch.ElapsedMilliseconds, "Shared Connection");
                    // After logging, the failure is also reported to ConnectionHelper, and null is
                    // returned.
                    ConnectionHelper.Instance.PostFail(exp);
                }

                return null;
            }

            // Private connection opened per call and disposed on exit; Open sits outside the try,
            // so an open failure propagates.
            using (var connection = new SqlConnection(RHSettingsBase.ConnectionString))
            {
                sqlCommand.Connection = connection;
                connection.Open();
                try
                {
                    return sqlCommand.ExecuteScalar();
                }
                catch (Exception exp)
                {
                    stopwatch.Stop();
                    // Log timeout diagnostic information
                    Logger.WriteSqlTimeoutDiagnostic(exp, commandText, sqlParameters, stopwatch.ElapsedMilliseconds, $"{connection.DataSource}/{connection.Database}");
                    // Both the timeout diagnostic and the general exception log are written before
                    // null is returned.
                    Logger.WriteException(exp);
                }
            }

            return null;
        }

        /// <summary>
        /// Executes a query with timeout and retry logic for SQL timeout scenarios.
        /// This is especially useful for long-running queries that might timeout under normal 30-second SQL timeout.
        /// </summary>
        /// <param name="sqlCommand">The SQL command to execute.</param>
        /// <param name="maxRetries">Maximum number of retries (default: 3).</param>
        /// <param name="timeoutSeconds">Timeout in seconds for the query (default: 60 seconds).</param>
        /// <returns>The query result.</returns>
        protected virtual Object OnExecuteScalarWithTimeoutAndRetry(SqlCommand sqlCommand, int maxRetries = 3, int timeoutSeconds = 60)
        {
            // Set custom timeout for this query
            sqlCommand.CommandTimeout = timeoutSeconds;

            // The stopwatch is restarted after every failed attempt, so a logged duration covers
            // only the final attempt.
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            var commandText = sqlCommand?.CommandText;
            var sqlParameters = GetSqlParametersInfo(sqlCommand);

            // With maxRetries 3 there are at most 3 attempts and 2 waits of 2 seconds; with
            // maxRetries 0 or less the loop never runs and 0 is returned.
            for (var attempt = 0; attempt < maxRetries; attempt++)
            {
                // The shared-connection check runs again on every attempt, so a retry may switch
                // between the shared and a private connection.
                if (ConnectionHelper.Instance.HasConnectionOpen)
                {
                    try
                    {
                        sqlCommand.Connection = ConnectionHelper.Instance.Connection;
                        // A null or DBNull result is returned unchanged; only a failure becomes 0.
                        var result = sqlCommand.ExecuteScalar();

                        // Log successful execution for debugging
                        var successInfo = new StringBuilder();
                        successInfo.AppendLine("ExecuteScalar completed:");
                        successInfo.AppendLine(commandText);
                        // Every successful run writes the command text to the log.
                        Logger.WriteMessage(successInfo.ToString(), false);

                        return result;
                    }
                    catch (Exception exp)
                    {
                        stopwatch.Stop();
                        // Only the last attempt logs and reports the failure; earlier failures are
                        // discarded before the retry.
                        if (attempt == maxRetries - 1)
                        {
                            // Log timeout diagnostic information on final failure
                            Logger.WriteSqlTimeoutDiagnostic(exp, commandText, sqlParameters, stopwatch.ElapsedMilliseconds, "Shared Connection");
                            ConnectionHelper.Instance.PostFail(exp);
                            // Returns the boxed int 0 rather than null, so callers cannot tell a
                            // failed query from a genuine zero.
                            return 0;
                        }

                        // Brief delay before retry
                        Thread.Sleep(2000);
                        // Resets timing so the next attempt's diagnostic excludes the sleep and
                        // the earlier attempts.
                        stopwatch.Restart();
                        // Skips the private-connection block below, so a failed shared attempt is
                        // retried rather than falling through to a second execution in the same
                        // iteration.
                        continue;
                    }
                }

                // A fresh connection is opened on each attempt and disposed when the block ends,
                // including after a failed attempt.
                using (var connection = new SqlConnection(RHSettingsBase.ConnectionString))
                {
                    sqlCommand.Connection = connection;
                    // Open is outside the try, so a failure to connect ends the whole method with
                    // an exception and skips the remaining retries.
                    connection.Open();
                    try
                    {
                        var result = sqlCommand.ExecuteScalar();

                        // Log successful execution for debugging
                        var successInfo = new StringBuilder();
                        successInfo.AppendLine("ExecuteScalar completed:");
                        successInfo.AppendLine(commandText);
                        Logger.WriteMessage(successInfo.ToString(), false);

                        return result;
                    }
                    catch (Exception exp)
                    {
                        stopwatch.Stop();
                        // Same final-attempt rule as the shared branch: earlier failures wait 2
                        // seconds and retry without logging.
                        if (attempt == maxRetries - 1)
                        {
                            // Log timeout diagnostic information on final failure
                            Logger.WriteSqlTimeoutDiagnostic(exp, commandText, sqlParameters, stopwatch.ElapsedMilliseconds, $"{connection.DataSource}/{connection.Database}");
                            Logger.WriteException(exp);
                            // A failure on the private connection also ends in 0 after being
                            // logged.
                            return 0;
                        }

                        // Brief delay before retry
                        Thread.Sleep(2000);
                        stopwatch.Restart();
                        // Moves to the next attempt after the delay; the using block has already
                        // disposed this attempt's connection.
                        continue;
                    }
                }
            }

            // Reached only when maxRetries is 0 or less, since every attempt otherwise returns
            // from inside the loop.
            return 0;
        }

        /// <summary>
        /// Extracts SQL parameter information for logging purposes.
        /// </summary>
        /// <param name="sqlCommand">The SQL command.</param>
        /// <returns>Formatted string of SQL parameters.</returns>
        private string GetSqlParametersInfo(SqlCommand sqlCommand)
        {
            // Covers a null command and an empty parameter collection with the same placeholder
            // text.
            if (sqlCommand?.Parameters == null || sqlCommand.Parameters.Count == 0)
            {
                return "No Parameters";
            }

            try
            {
                var paramStrings = new List<string>();
                foreach (SqlParameter param in sqlCommand.Parameters)
                {
                    // A null value shows as "NULL"; a DBNull value prints as an empty string,
                    // giving "name=".
                    var value = param.Value?.ToString() ?? "NULL";
                    // Limit value length to prevent overly long log entries
                    if (value.Length > 50)
                    {
                        // For example, a 60-character value becomes its first 50 characters plus
                        // "...", 53 characters in all.
                        value = value.Substring(0, 50) + "...";
                    }
                    // Entries look like "@id=42" and are joined with ", " below.
                    paramStrings.Add($"{param.ParameterName}={value}");
                }
                return string.Join(", ", paramStrings);
            }
            catch
            {
                // Any error while reading parameters yields a fixed message, so building the log
                // text never throws to the caller.
                return "Failed to extract parameters";
            }
        }

        /// <summary>
        ///     The Query executer and returns an said data type.
        ///     This explanation provides an example of the following: Guid ID = Guid.Empty; ID =
        ///     this.OnExecuteScalar<Guid>("EXEC sp_executesql N'SET NOCOUNT ON SELECT ID FROM product WHERE code = '1001'");
        /// </summary>
        /// <typeparam name="T"> The C# data type.</typeparam>
        /// <param name="query"> The simple Select query</param>
        /// <returns>The Query and Scalar Result</returns>
        protected virtual T? OnExecuteScalar<T>(string query) where T : struct
        {
            // Wraps the text in a new command and converts the scalar to the requested value type.
            return this.OnExecuteScalar<T>(new SqlCommand(query));
        }

        protected virtual T? OnExecuteScalar<T>(SqlCommand sqlCommand) where T : struct
        {
            // Runs once through the non-retrying scalar overload, so a failure there also surfaces
            // here as null.
            var result = this.OnExecuteScalar(sqlCommand);
            // Null (no row or a failed query) and DBNull (SQL NULL) both become a null nullable,
            // so callers cannot tell them apart.
            if (result == null || result is DBNull)
            {
                return null;
            }

            // Convert.ChangeType adapts between compatible types, for example COUNT(*) returning
            // int 7 with T as long gives 7L; a value that cannot convert throws here, uncaught.
            return (T)Convert.ChangeType(result, typeof(T));
        }

        /// <summary>
        ///     The delete Query result executer and returns an bool result
        /// </summary>
        /// <param name="query"> The query to be executed</param>
        /// <returns>True if query successes</returns>
        protected virtual bool OnExecuteNonQuery(string query)
        {
            // Wraps the text in a new command and reports success as a bool.
            return this.OnExecuteNonQuery(new SqlCommand(query));
        }

        /// <summary>
        ///     The delete Query result executer and returns an bool result
        /// </summary>
        /// <param name="sqlCommand">SQL Command that has to be executed</param>
        /// <returns>True if query successes</returns>
        protected virtual bool OnExecuteNonQuery(SqlCommand sqlCommand)
        {
            // Shared connection first, with the same fallback to a private connection as the other
            // execution methods.
            if (ConnectionHelper.Instance.HasConnectionOpen)
            {
                try
                {
                    sqlCommand.Connection = ConnectionHelper.Instance.Connection;
                    sqlCommand.ExecuteNonQuery();
                    // True means only that no exception was thrown; the affected-row count is not
                    // checked, so zero rows changed still returns true.
                    return true;
                }
                catch (Exception exp)
                {
                    // Failure is reported to ConnectionHelper and false is returned.
                    ConnectionHelper.Instance.PostFail(exp);
                }

                return false;
            }

            using (var connection = new SqlConnection(RHSettingsBase.ConnectionString))
            {
                sqlCommand.Connection = connection;
                // Open is outside the try, so a connection failure propagates instead of returning
                // false.
                connection.Open();
                try
                {
                    sqlCommand.ExecuteNonQuery();
                    return true;
                }
                catch (Exception exp)
                {
                    // Execution errors on the private connection are logged and end in false.
                    Logger.WriteException(exp);
                }
            }

            return false;
        }

        /// <summary>
        ///     The on get value collection.
        /// </summary>
        /// <param name="cmd">
        ///     The cmd.
        /// </param>
        /// <typeparam name="T">
        /// </typeparam>
        /// <returns>
        ///     The System.Collections.Generic.List`1[T -&gt; T].
        /// </returns>
        protected virtual List<T> OnGetValueCollection<T>(SqlCommand cmd)
        {
            // Reads only the first column of every row into a list of T.
            if (ConnectionHelper.Instance.HasConnectionOpen)
            {
                try
                {
                    cmd.Connection = ConnectionHelper.Instance.Connection;
                    var values = new List<T>();
                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // GetFieldValue<T> throws when the column type does not match T or the
                            // value is SQL NULL for a non-nullable T; that exception is caught
                            // below and yields null.
                            values.Add(reader.GetFieldValue<T>(0));
                        }
                    }

                    // A query with no rows returns an empty list, whereas a failure returns null.
                    return values;
                }
                catch (Exception exp)
                {
                    // Failures on the shared connection go to ConnectionHelper, and null is
                    // returned.
                    ConnectionHelper.Instance.PostFail(exp);
                }

                return null;
            }

            using (var sqlConnection = new SqlConnection(RHSettingsBase.ConnectionString))
            {
                // This branch opens the connection before assigning it, outside the try, so an
                // open failure propagates to the caller.
                sqlConnection.Open();
                cmd.Connection = sqlConnection;
                try
                {
                    var values = new List<T>();
                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            values.Add(reader.GetFieldValue<T>(0));
                        }
                    }

                    // Empty result yields an empty list; only an exception yields null.
                    return values;
                }
                catch (Exception exp)
                {
                    Logger.WriteException(exp);
                    // Execution or type errors on the private connection are logged and null is
                    // returned.
                    return null;
                }
            }
        }

        /// <summary>
        ///     The generate get all model query.
        /// </summary>
        /// <returns>
        ///     The System.String.
        /// </returns>
        protected virtual string GenerateGetAllModelQuery()
        {
            // The table name is bracketed and the statement is wrapped in sp_executesql with SET
            // NOCOUNT ON; for table Product this gives "exec sp_executesql N'SET NOCOUNT ON SELECT
            // * FROM [Product]'".
            var query = string.Format("exec sp_executesql N'SET NOCOUNT ON SELECT * FROM [{0}]'", this.TableName);
            return query;
        }

        /// <summary>
        ///     The generate get model by id query.
        /// </summary>
        /// <returns>
        ///     The System.String.
        /// </returns>
        protected virtual string GenerateGetModelByIDQuery()
        {
            // The {0} placeholder is left in the text and filled by string.Format in OnGetByID;
            // TOP(1) limits the result to a single row.
            return "exec sp_executesql N'SET NOCOUNT ON SELECT TOP(1) * FROM [" + this.TableName
                   + "] WHERE ID = {0}'";
        }

        /// <summary>
        ///     The create model.
        /// </summary>
        /// <returns>
        /// </returns>
        protected abstract Tinterface OnCreate();

        /// <summary>
        ///     The delete model into database.
        /// </summary>
        /// <param name="model">
        ///     The model.
        /// </param>
        /// <returns>
        /// </returns>
        protected abstract bool OnDelete(Tinterface model);

        /// <summary>
        ///     The map models.
        /// </summary>
        /// <param name="dataReader">
        ///     The data reader.
        /// </param>
        /// <returns>
        ///     The System.Collections.Generic.IEnumerable`1[T -&gt; Tinterface].
        /// </returns>
        protected abstract IEnumerable<Tinterface> MapModels(SqlDataReader dataReader);

        /// <summary>
        ///     The on insert.
        /// </summary>
        /// <param name="models">
        ///     The models.
        /// </param>
        /// <returns>
        ///     The System.Boolean.
        /// </returns>
        protected abstract bool OnInsert(IEnumerable<Tinterface> models);

        /// <summary>
        ///     Inserts the model to database.
        /// </summary>
        /// <param name="model">
        /// </param>
        /// <returns>
        /// </returns>
        protected abstract int OnInsert(Tinterface model);

        /// <summary>
        ///     The update model.
        /// </summary>
        /// <param name="models">
        ///     The models.
        /// </param>
        /// <returns>
        ///     The System.Boolean.
        /// </returns>
        protected abstract bool OnUpdate(IEnumerable<Tinterface> models);

        /// <summary>
        ///     The update model into database.
        /// </summary>
        /// <param name="model">
        ///     The model.
        /// </param>
        /// <returns>
        /// </returns>
        protected abstract bool OnUpdate(Tinterface model);

        #endregion
        /// <summary>
        /// Runs the synchronous single-model Save on a thread-pool thread and turns any exception
        /// into a (false, exception text) result.
        /// </summary>
        private async Task<Tuple<bool, string>> OnSaveAsync(Tinterface model)
        {
            return await Task.Run(() =>
            {
                try
                {
                    // A false save without an exception gives (false, empty string), which
                    // separates a reported failure from a thrown one.
                    return new Tuple<bool, string>(this.Save(model), string.Empty);
                }
                catch (Exception ex)
                {
                    return new Tuple<bool, string>(false, ex.ToString());
                }
            });

        }
        /// <summary>
        /// Collection version of the same pattern: runs Save(models) on the thread pool and
        /// captures any exception as text.
        /// </summary>
        private async Task<Tuple<bool, string>> OnSaveAsync(IEnumerable<Tinterface> models)
        {
            return await Task.Run(() =>
            {
                try
                {
                    // The whole collection save runs on one background task; an exception partway
                    // through leaves earlier states as the list OnSave left them.
                    return new Tuple<bool, string>(this.Save(models), string.Empty);
                }
                catch (Exception ex)
                {
                    return new Tuple<bool, string>(false, ex.ToString());
                }
            });

        }
        #endregion
    }
}
