/*
 * Reads reason codes from the ReasonCode table through CacheableFactoryBase, exposed as one lazily
 * created instance. Most lookups append SQL_WHERE_DATERANGE so that only codes active today come
 * back. The get-all query given to the base class applies the same date window. Each type-specific
 * getter calls GetCollectionByReasonCodeType with one ReasonCodeType, and the return-reason getter
 * combines two types.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Helpers;

namespace SelneRia.POS.Models.Transaction.Factories
{
    internal class ReasonCodeFactory : CacheableFactoryBase<IReasonCode, ReasonCodeModel>, IReasonCodeFactory
    {
        /// <summary>
        /// Matches by code alone, with no date filter.
        /// </summary>
        private const string SQL_SELECT_SINGLE_REASONCODE_BY_ONLY_CODE = "SELECT TOP(1) * FROM [ReasonCode] " +
                                                                         "WHERE [Code]=@Code";

        /// <summary>
        /// Matches by code and type, with no date filter.
        /// </summary>
        private const string SQL_SELECT_SINGLE_REASONCODE_BY_CODE = "SELECT TOP(1) * FROM [ReasonCode] " +
                                                                     "WHERE [Code]=@Code AND Type =@Type";

        private const string SQL_SELECT_REASONCODE_BY_REASONCODETYPE =
            "SELECT * FROM [ReasonCode]" +
            " WHERE [TYPE] = @TYPE";

        /// <summary>
        /// Matches an exact code or a description that contains the search text, within one type.
        /// The parentheses keep the OR together, so the type clause applies to both branches.
        /// </summary>
        private const string SQL_SELECT_REASONCODE_BY_CODE_DESCRIPTION = "SELECT * FROM [ReasonCode] " +
                                                                         "WHERE ([Code]=@Code or [Description] like '%' +" +
                                                                         (" @Description + '%') " +
                                                                          "and [Type] = @Type");

        /// <summary>
        /// Active window: a null StartDate or EndDate leaves that side open. The check compares
        /// against EndDate plus one day, so an EndDate of day D keeps a code active until day D+1
        /// begins. The string starts with whitespace and a line break so it can be appended to any
        /// WHERE clause.
        /// </summary>
        private const string SQL_WHERE_DATERANGE = "  \r\n" +
                                                   "AND (([StartDate] Is Null) OR (GETDATE() >= [StartDate]))\r\n" +
                                                   "AND (([EndDate] is null) OR (GETDATE() < DATEADD(d, 1, [EndDate])))";

        private static IReasonCodeFactory instance;


        private ReasonCodeFactory()
        {
            SynchronizeUsingDBTimeStamp = false;
        }

        /// <summary>
        /// Creates the factory on first access and returns that same object on every later access.
        /// </summary>
        public static IReasonCodeFactory Instance
        {
            get
            {
                if (instance == null)
                    instance = new ReasonCodeFactory();

                return instance;
            }
        }

        #region Property

        protected override string TableName
        {
            get { return "ReasonCode"; }
        }

        /// <summary>
        /// Sent through sp_executesql as a Unicode literal, with the table name formatted in first.
        /// The date window matches SQL_WHERE_DATERANGE, so the cached set holds only codes that are
        /// currently active.
        /// </summary>
        protected override string GenerateGetAllModelQuery()
        {
            return string.Format("exec sp_executesql \r\n" +
                                 "N'SELECT * FROM [dbo].[{0}]\r\n" +
                                 "WHERE" +
                                 "(([StartDate] Is Null) OR" +
                                 "(GETDATE() >= [StartDate]))\r\n" +
                                 "AND(([EndDate] is null) OR" +
                                 "(GETDATE() < DATEADD(d, 1, [EndDate])))'", TableName);
        }

        #endregion

        #region IReasonCodeFactory implementation

        public IEnumerable<IReasonCode> GetInventoryManualAdjustmentReasonCodes()
        {
            return GetCollectionByReasonCodeType(ReasonCodeType.InventoryManualAdjustment);
        }

        public IEnumerable<IReasonCode> GetInventoryTransferFromMainToOfflineReasonCodes()
        {
            return GetCollectionByReasonCodeType(ReasonCodeType.InventoryTransferFromMainToOffline);
        }

        public IEnumerable<IReasonCode> GetNoSaleReasonCodes()
        {
            return GetCollectionByReasonCodeType(ReasonCodeType.NoSale);
        }

        public IEnumerable<IReasonCode> GetTaxChangeReasonCodes()
        {
            return GetCollectionByReasonCodeType(ReasonCodeType.TaxChange);
        }

        public IEnumerable<IReasonCode> GetAccountAdjustmentReasonCodes()
        {
            return GetCollectionByReasonCodeType(ReasonCodeType.AccountAdjustment);
        }

        public IEnumerable<IReasonCode> GetDropReasonCodes()
        {
            return GetCollectionByReasonCodeType(ReasonCodeType.Drop);
        }

        public IEnumerable<IReasonCode> GetPayoutReasonCodes()
        {
            return GetCollectionByReasonCodeType(ReasonCodeType.PayOut);
        }

        /// <summary>
        /// Returns the first active code of any type. Unlike the typed overload, a null or blank
        /// code is not rejected and is sent to the query unchanged.
        /// </summary>
        public IReasonCode GetByCode(string reasonCode)
        {
            const string sqlCmdSelectSingleReasonForClientProfile = "SELECT TOP(1) * FROM [ReasonCode] " +
                                                                    "WHERE [Code]=@Code" +
                                                                    SQL_WHERE_DATERANGE;

            SqlCommand command = new SqlCommand(sqlCmdSelectSingleReasonForClientProfile);
            command.Parameters.AddWithValue("@Code", reasonCode);

            return OnGetFirstModel(command);
        }


        /// <summary>
        /// Returns null for a blank code without querying. Otherwise it returns the first active
        /// row matching both the code and the type, with the type sent as its integer value.
        /// </summary>
        public IReasonCode GetByCode(string reasonCode, ReasonCodeType type)
        {
            const string sqlCmdSelectSingleReasonForClientProfile = "SELECT TOP(1) * FROM [ReasonCode] " +
                                                                    "WHERE [Code]=@Code AND Type =@Type" +
                                                                    SQL_WHERE_DATERANGE;

            if (string.IsNullOrWhiteSpace(reasonCode))
                return null;

            SqlCommand command = new SqlCommand(sqlCmdSelectSingleReasonForClientProfile);
            command.Parameters.AddWithValue("@Code", reasonCode);
            command.Parameters.AddWithValue("@Type", (int)type);

            return OnGetFirstModel(command);
        }

        /// <summary>
        /// The type is sent as the enum's integer value, and only codes active today are returned.
        /// </summary>
        public IEnumerable<IReasonCode> GetCollectionByReasonCodeType(ReasonCodeType reasonCodeType)
        {
            const string sqlCmdGetAllReasonsByType = SQL_SELECT_REASONCODE_BY_REASONCODETYPE +
                                                     SQL_WHERE_DATERANGE;
            SqlCommand command = new SqlCommand(sqlCmdGetAllReasonsByType);
            command.Parameters.AddWithValue("@TYPE", (int)reasonCodeType);

            return OnExecuteQuery(command);
        }

        /// <summary>
        /// searchCriteria feeds both the exact code match and the description substring match, so
        /// the text "dam" finds code "dam" or any description containing it.
        /// </summary>
        public IEnumerable<IReasonCode> GetCollectionByReasonCodeTypeCodeAndDescription(
            string searchCriteria, ReasonCodeType type)
        {
            const string sqlCmdGetAllReasonsByType = SQL_SELECT_REASONCODE_BY_CODE_DESCRIPTION +
                                                     SQL_WHERE_DATERANGE;
            SqlCommand command = new SqlCommand(sqlCmdGetAllReasonsByType);
            command.Parameters.AddWithValue("@Code", searchCriteria);
            command.Parameters.AddWithValue("@Description", searchCriteria);
            command.Parameters.AddWithValue("@TYPE", (int)type);

            return OnExecuteQuery(command);
        }

        public IEnumerable<IReasonCode> GetCustomerDiscountReasonCodes()
        {
            return GetCollectionByReasonCodeType(ReasonCodeType.CustomerDiscount);
        }

        /// <summary>
        /// Runs two separate queries and returns the order-return codes followed by the
        /// sales-return codes.
        /// </summary>
        public IEnumerable<IReasonCode> GetReturnReasonCodes()
        {
            IEnumerable<IReasonCode> orderCollection = GetCollectionByReasonCodeType(ReasonCodeType.OrderReturn);
            IEnumerable<IReasonCode> saleCollection = GetCollectionByReasonCodeType(ReasonCodeType.SalesReturn);

            return orderCollection.Concat(saleCollection);
        }

        #endregion
    }
}
