/*
 * Serves loyalty data from the central database over HTTP GET as compressed jobs.
 * OnExecuteGetAction sends each action name to one of two handlers. GetLoyaltyPrograms reads every
 * loyalty setup table. GetCustomerPoint finds a customer's account number, from the query string
 * or from the Customer table by sync guid, and reads that customer's points tables. Both handlers
 * pass their SELECT statements and a rule file name to BuildJob, which opens a connection with
 * ConnectionString, has SqlBOGenerator build the job and returns it compressed for the response
 * body. POST actions always answer Not Found.
 */
using System;
using System.Composition;
using System.IO;
using System.Net;
using System.Reflection;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using MELDADEX.Central.Communication.Helpers;
using MELDADEX.Communication.Core.Generators;
using MELDADEX.Communication.Core.Helpers;
using MELDADEX.Communication.Core.Models;
using MELDADEX.Communication.Core.Models.Enums;
using MELDADEX.Communication.Flash.Components.BaseClasses;
using MELDADEX.Communication.Flash.Components.Services.Extensions;
using MELDADEX.Communication.Flash.Models.Utilities;
using MELDADEX.Framework.Helpers;
using SqlConnection = System.Data.SqlClient.SqlConnection;
using MELDADEX.Framework.SQL;

namespace MELDADEX.Central.Communication.Central.ApiExtension.AR
{
    /// <summary>
    /// A data extension that be used to retrieve Loyalty related data...
    /// </summary>
    [Export( typeof( IRMHFlashApiExtension ) )]
    public class CentralLoyaltyExtension : MELDADEXFlashApiExtensionBase
    {
        #region Constructors

        /// <summary>
        /// Initializes an instance of <see cref="CentralLoyaltyExtension"/> class...
        /// </summary>
        public CentralLoyaltyExtension() { }

        #endregion

        /// <inheritdoc/>
        public override string Name => "MELDADEXLoyalty";
        
        /// <inheritdoc/>
        public override Guid ExtensionGuid => new( "{3F5AB63A-ABEF-45CB-8B23-B3499C61CFFA}" );

        /// <inheritdoc/>
        protected override async Task<MELDADEXHttpResponse> OnExecuteGetAction( string action, HttpContext context )
        {
            // Action names are compared exactly, so the casing must match; any other name gets Not
            // Found.
            switch( action )
            {
                case "GetCustomerPoint":    return await this.GetCustomerPoint( context.Request );
                case "GetLoyaltyPrograms":  return await this.GetLoyaltyPrograms( context.Request );

                default:                    return this.CreateResponse( HttpStatusCode.NotFound );
            }
        }

        /// <inheritdoc/>
        protected override async Task<MELDADEXHttpResponse> OnExecutePostAction( string action, HttpContext context ) => this.CreateResponse( HttpStatusCode.NotFound );

        #region Utility Methods

        private async Task<string> BuildJob( string ruleFile, string[] queries )
        {
            // With no queries there is nothing to generate, so an empty string comes back and no
            // connection is opened.
            if( queries is null || queries.Length == 0 ) return string.Empty;

            // Rule files are looked up in a RuleFiles folder beside the running assembly, not in
            // the working directory.
            ruleFile = Path.Combine( Path.GetDirectoryName( Assembly.GetExecutingAssembly().Location ), "RuleFiles", ruleFile );

            using SqlConnection connection = new( this.ConnectionString );
            // The generator below is built on this connection, so it must already be open.
            await connection.OpenAsync();

            // Generate the sync guid with index of 0 so it never changes...
            var syncGuid = SyncGuidHelpers.GenerateSyncGuid( 0 );

            using SqlBOGenerator generator = new( connection );
            // One job is built from the rule file and the queries, always with UpsertNoChanges
            // aimed at Central; the compressed string is what callers return as the response.
            var businessObject = generator.GenerateJob( ruleFile, JobOperation.UpsertNoChanges, Destination.Central, queries );
            return DataStringHelper.Compress( businessObject );
        }

        private async Task<MELDADEXHttpResponse> GetCustomerPoint( HttpRequest request )
        {
            Guid customerGuid = Guid.Empty;
            string accountNumber = string.Empty;

            // Keys are lowercased before matching, so "SyncGuid" and "syncguid" are the same
            // parameter. If a key repeats, the last value wins.
            foreach( var queryParam in this.GetQueryNameValuePairs( request ) )
            {
                switch( queryParam.Key.ToLower() )
                {
                    // A value that is not a valid guid leaves customerGuid at Guid.Empty, the same
                    // as if the parameter were missing.
                    case "syncguid":        Guid.TryParse( ( string )queryParam.Value, out customerGuid ); break;
                    case "accountnumber":   accountNumber = ( string )queryParam.Value; break;
                }
            }

            // Validate...
            if( string.IsNullOrWhiteSpace( accountNumber ) )
            {
                // The sync guid only matters when no account number was given. A given account
                // number skips the Customer lookup entirely.
                if( customerGuid == Guid.Empty )
                {
                    return this.CreateResponse( HttpStatusCode.PreconditionFailed, "Invalid customer sync guid, please follow the syntax: \"http://server/extension/" + this.Name + "/GetCustomerPoint?syncguid=[customer sync guid]\"" );
                }

                accountNumber = await this.GetAccountNumber( customerGuid );
            }

            // Here the account number is blank only because the lookup found no customer, so the
            // error names the guid that was searched.
            if( string.IsNullOrWhiteSpace( accountNumber ) )
            {
                return this.CreateResponse( HttpStatusCode.PreconditionFailed, $"Customer with sync guid \"{customerGuid}\" is not available in Central Database" );
            }

            var response = await this.GeneratePointJob( accountNumber, customerGuid );
            return this.CreateResponse( response );
        }

        private async Task<MELDADEXHttpResponse> GetLoyaltyPrograms( HttpRequest request )
        {
            // No WHERE clauses: every row of these twelve tables is sent, each header table listed
            // with its entry table.
            var queries = new string[]
            {
                "SELECT * FROM [RHL_Accelerator]",
                "SELECT * FROM [RHL_AcceleratorEntry]",
                "SELECT * FROM [RHL_CollectionSchedule]",
                "SELECT * FROM [RHL_CollectionScheduleEntry]",
                "SELECT * FROM [RHL_CustomerGroup]",
                "SELECT * FROM [RHL_CustomerGroupEntry]",
                "SELECT * FROM [RHL_IncentiveGroup]",
                "SELECT * FROM [RHL_IncentiveGroupEntry]",
                "SELECT * FROM [RHL_RedemptionSchedule]",
                "SELECT * FROM [RHL_RedemptionScheduleEntry]",
                "SELECT * FROM [RHL_Loyalty]",
                "SELECT * FROM [RHL_LoyaltyEntry]"
            };

            // The program data uses the CentralLoyaltyManager.xml rule file. Customer points use
            // CentralLoyaltyTransaction.xml instead.
            var response = await this.BuildJob( "CentralLoyaltyManager.xml", queries );
            return this.CreateResponse( response );
        }

        private async Task<string> GetAccountNumber( Guid syncGuid )
        {
            var sql = $"SELECT [AccountNumber] FROM [Customer] WHERE [SyncGuid] = '{syncGuid}'";
            var accountNumber = await DataHelpers.ExecuteScalarAsync( this.ConnectionString, sql );
            // When no customer row matches, the scalar is null and an empty string is returned,
            // which GetCustomerPoint treats as not found.
            return accountNumber?.ToString() ?? string.Empty;
        }

        private async Task<string> GeneratePointJob( string accountNumber, Guid customerSyncGuid )
        {
            // The account number goes through QualifyStringValueForQuery before it is placed
            // inside the single-quoted literals below.
            accountNumber = SqlValueHelper.QualifyStringValueForQuery( accountNumber );

            // Four queries filter single tables by account number. The fifth joins history entries
            // to their history rows through PointsHistoryID and to Item through ItemID, adding the
            // item's SyncGuid as ItemSyncGuid.
            var queries = new string[]
            {
                "SELECT * FROM [RHL_LoyaltyBatch] WHERE " +
                "[AccountNumber] = '" + accountNumber + "'",

                "SELECT * FROM [RHL_PointsHistory] WHERE " +
                "[AccountNumber] = '" + accountNumber + "'",

                "SELECT * FROM [RHL_PointsTotal] WHERE " +
                "[AccountNumber] = '" + accountNumber + "'",

                "SELECT * FROM [RHL_LoyaltyReports] WHERE " +
                "[AccountNumber] = '" + accountNumber + "'",

                "SELECT [RHL_PointsHistoryEntry].*, [Item].[SyncGuid] AS [ItemSyncGuid] FROM [RHL_PointsHistoryEntry], [RHL_PointsHistory], [Item] WHERE " +
                "[RHL_PointsHistory].[AccountNumber] = '" + accountNumber + "' AND " +
                "[RHL_PointsHistory].[ID] = [RHL_PointsHistoryEntry].[PointsHistoryID] AND " +
                "[Item].[ID] = [RHL_PointsHistoryEntry].[ItemID]"
            };

            string response = await this.BuildJob( "CentralLoyaltyTransaction.xml", queries );
            return response;
        }

        #endregion
    }
}
