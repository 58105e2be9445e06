using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MELDADEX.ProdLicense.Rules;
using Dapper;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.Central.Manager.Interfaces.Extensions;
using MELDADEX.Central.Manager.Interfaces;

namespace MELDADEX.Central.Manager.Services.Data
{
    /// <summary>  
    /// Performs operations (e.g. insert/update etc) on Licensing relates tables in the database.  
    /// </summary> 
    public sealed class LicensingCommands : ILicensingCommands
    {
        #region Private Fields
        private readonly IPartialUpdateManager _partialUpdate;
        private readonly IDistributedDataOperationManager _jobs;
        private readonly IMiscellaneousQueries _miscQueries;

        /// <summary>
        /// The insert supplies only LicenseType and RecID; the other columns of
        /// MELDADEX_LicenseHolder get their defaults or null.
        /// </summary>
        private const string sqlInsertIntoLicensHolder = "INSERT INTO MELDADEX_LicenseHolder(LicenseType,RecID) VALUES (@LicenseType,@RecID)";

        private const string sqlDeleteFromLicensHolder = "DELETE MELDADEX_LicenseHolder WHERE LicenseType = @LicenseType";
        #endregion


        #region Constructors

        /// <summary>  
        /// Initializes a new instance of the this class.
        /// </summary>  
        /// <param name="jobs">A reference to the instance of the class that manages synchronizable jobs</param>   
        /// <param name="miscQueries">A reference to the instance of the class that performs queries related to miscellaneous operations</param>  
        /// <param name="partialUpate">A reference to the instance of the class that provides information about partial update operations</param>  
        public LicensingCommands(IDistributedDataOperationManager jobs, IMiscellaneousQueries miscQueries, IPartialUpdateManager partialUpate)
        {
            _jobs = jobs;
            _miscQueries = miscQueries;
            _partialUpdate = partialUpate;
        }
        #endregion

        #region Public Methods

        /// <summary>  
        /// Insert the license data into MELDADEX_LicenseHolder based on given values.
        /// </summary> 
        /// <param name="context">Transaction context object.</param>
        /// <param name="licenseHolderModel">Model holding the License Holder values.</param> 

        async Task ILicensingCommands.InsertLicensingHolderAsync(IMeldadexTransactionContext context, LicenseHolderViewModel licenseHolderModel)
        {

            // LicenseType is always written as HQ, whatever the model holds, and only RecID comes
            // from the model. The enum is converted to Int16, so its value must fit in 16 bits or
            // Convert throws OverflowException.
            await context.Connection.ExecuteAsync(sqlInsertIntoLicensHolder,new { licenseHolderModel.RecID, LicenseType = Convert.ToInt16(LicenseProductType.HQ)}, context.Transaction);

        }

        ///<summary>
        ///Delete the License details from MELDADEX_LicenseHolder based on LicenseType.
        ///</summary>
        ///<param name="context">Transaction context object.</param>
        ///<param name="licenseType">Type of the license.</param>
        async Task ILicensingCommands.DeleteLicensingHolderAsync(IMeldadexTransactionContext context, LicenseProductType licenseType)
        {
            // Removes every holder row of the given type, not just one. It uses the same Int16
            // conversion as the insert.
            await context.Connection.ExecuteAsync(sqlDeleteFromLicensHolder,new { LicenseType = Convert.ToInt16(licenseType) }, context.Transaction);
        }

        /// <summary>  
        /// Delete the rows from MELDADEX_LicenseHolderStores whose RecID is one of the given values
        /// </summary>   
        /// <param name="context">Transaction context object.</param>
        /// <param name="removedLines">RecID values of the rows that need to be deleted.</param>   

        async Task ILicensingCommands.DeleteFromLicenseHolderStoreAsync(IMeldadexTransactionContext context, List<int> removedLines)
        {
            // The IDs are joined into the IN list as text, so [3, 7] gives IN (3,7). removedLines
            // must not be empty, because IN () is rejected by SQL Server. It must not be null
            // either, or string.Join throws.
            await context.Connection.ExecuteAsync("DELETE FROM [MELDADEX_LicenseHolderStores] WHERE RECID IN (" + string.Join(",", removedLines) + ")", null, context.Transaction);
        }

        ///<summary>
        ///Get the SubscriptionID from meldadex_subscription based on SubscriptionCode
        ///</summary>
        ///<param name="context">Transaction context object.</param>
        ///<param name="code">SubscriptionCode is used for getting a ID column value from meldadex_subscription.</param>
        async Task<int> ILicensingCommands.GetSubscriptionIDBySerialKeyAsync(IMeldadexTransactionContext context, string code)
        {
            // When no subscription has that code the scalar is null, and Dapper turns that into 0.
            // A result of 0 therefore means not found.
            return await context.Connection.ExecuteScalarAsync<int>("SELECT ID FROM [meldadex_subscription] WHERE CODE=@Code",new {Code=code}, context.Transaction);
        }

        /// <summary>  
        ///  Save a record to MELDADEX_LicenseHolderStores table.
        ///</summary> 
        /// <param name="context">Transaction context object.</param>
        /// <param name="subscriptionID">SubscriptionID(FK of MELDADEX_LicenseHolderStores table).</param>
        /// <param name="recID">RecID of the license holder store.</param>
        async Task ILicensingCommands.InsertLicenseingHolderStoreAsync(IMeldadexTransactionContext context, int subscriptionID, int recID)
        {
            // Only ID is a key, so inserting the same SubscriptionID and RecID again adds a second
            // row. LastUpdated is filled by its column default.
            await context.Connection.ExecuteAsync(@"INSERT INTO [MELDADEX_LicenseHolderStores] 
                ([SubscriptionID],[RecID])VALUES(@SubscriptionID,@RecID)",new {SubscriptionID= subscriptionID , RecID = recID }, context.Transaction);
        }

        ///<summary>
        ///This will do initial work for support MELDADEX_LicenseHolderStores table.
        ///It creates a MELDADEX_LicenseHolderStores table if that does not exits.
        ///</summary>
        async Task ILicensingCommands.PrepareDBForLicensingHolderStoreTableAsync(IMeldadexTransactionContext context)
        {
            // The existence check lets this run any number of times; nothing is created when a
            // user table of that name already exists. It runs inside the caller's transaction, so
            // a rollback also undoes the creation. DBTimeStamp is a rowversion that SQL Server
            // changes on every write to the row.
            await context.Connection.ExecuteAsync(@"IF NOT EXISTS (select * from dbo.sysobjects where id=object_id(N'[MELDADEX_LicenseHolderStores]') and objectproperty(id,N'IsUserTable') = 1 )
            CREATE TABLE [dbo].[MELDADEX_LicenseHolderStores](
	            [ID] [int] IDENTITY(1,1) NOT NULL,
	            [SubscriptionID] [int] NOT NULL,
	            [RecID] [int] NOT NULL,
	            [LastUpdated] [datetime]  DEFAULT GETDATE(),
	            [DBTimeStamp] [timestamp] NULL,
             CONSTRAINT [PK_MELDADEX_LicenseHolderStores] PRIMARY KEY CLUSTERED 
            ( [ID] ASC ) ON [PRIMARY]
            ) ON [PRIMARY]",null,context.Transaction);
        }
        #endregion
    }
}
