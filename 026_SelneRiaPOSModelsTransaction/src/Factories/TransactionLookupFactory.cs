/*
 * Builds and runs recall searches that return lookup rows for past transactions, held transactions
 * and open orders. Each method starts from one of the SQL templates below and appends a filter
 * that DbHelper builds from the user's text. It then fills {0} with an optional Top(n) from
 * MaxReturnRows, and for hold queries fills {1} with a WHERE clause. It appends an ORDER BY and
 * passes the command to the base's OnExecuteQuery, which yields TransactionLookupModel rows.
 * Customer ID, order type and typed transaction numbers are sent as SqlCommand parameters, not
 * spliced into the text.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using SelneRia.POS.Core.Shared.Contracts.Factories;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Helpers;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Services;

namespace SelneRia.POS.Models.Transaction.Factories
{
    internal class TransactionLookupFactory : FactoryBase<ITransactionLookupModel, TransactionLookupModel>, ITransactionLookupFactory
    {
        private const string SQL_GET_TRANSACTION_RECALL_BY_CUSTOMERID_AND_SEARCHCRITERIA =
       @"
SELECT {0} TransactionNumber, AccountNumber , (Cust.FirstName + ' ' + Cust.LastName) as CustomerFullName , CustomerID , [Time], Comment, Total  
FROM [Transaction] Trans LEFT JOIN [Customer] Cust ON Trans.CustomerID = Cust.ID
WHERE RecallType <> 3 AND RecallType <> -1 AND TransactionNumber not in (select RecallID as RecalledID from [Transaction] where RecallType=3) AND
[CustomerID] =@CustomerID ";

        /// <summary>
        /// Uses the same exclusions as the customer template, written as NOT EXISTS, with no
        /// customer filter. The text ends inside the WHERE so an AND term can follow directly.
        /// </summary>
        private const string SQL_GET_TRANSACTION_RECALL_BY_SEARCHCRITERIA =
            @"
SELECT {0} TransactionNumber, AccountNumber , (Cust.FirstName + ' ' + Cust.LastName) as CustomerFullName , CustomerID , [Time], Comment, Total  FROM [Transaction] Trans LEFT JOIN [Customer] Cust ON Trans.CustomerID = Cust.ID
WHERE RecallType <> 3 AND RecallType <> -1 AND NOT EXISTS (
        SELECT 1 
        FROM [Transaction] SubTrans 
        WHERE SubTrans.RecallType = 3 AND Trans.TransactionNumber = SubTrans.RecallID
    )";

        /// <summary>
        /// Sums price times reserved quantity over each held transaction's entries. There is no {0}
        /// slot, so the Top argument passed to string.Format is ignored here. {1} takes the WHERE
        /// clause, and callers append the GROUP BY that the SUM requires.
        /// </summary>
        private const string SQL_GET_TRANSACTIONHOLD_RECALL_FOR_HOLD_BY_SEARCHCRITERIA =
            @"
    SELECT Trans.ID as TransactionNumber, AccountNumber , (Cust.FirstName + ' ' + Cust.LastName) as CustomerFullName , CustomerID , Trans.TransactionTime as [Time], Trans.Comment as Comment, Trans.HoldComment as HoldComment, 
sum(the.Price * the.QuantityReserved) as Total
FROM
[TransactionHold] as Trans
LEFT JOIN [Customer] Cust ON Trans.CustomerID = Cust.ID
LEFT JOIN [TransactionHoldEntry] the ON Trans.ID =the.TransactionHoldID {1}";

        /// <summary>
        /// Tax-excluded variant. For each entry it adds price times reserved quantity, multiplied
        /// by the summed percentages of up to ten taxes linked through the entry's ItemTax row and
        /// divided by 100; ISNULL makes a missing tax count as 0. For example, price 10 and
        /// quantity 2 with percentages totalling 13 give 20 + 20 × 13/100. The inner query groups
        /// per entry and the outer query sums per held transaction. {0} takes Top, {1} the WHERE.
        /// </summary>
        private const string SQL_GET_TRANSACTIONHOLD_RECALL_EXCLUDE_TAX_FOR_HOLD_BY_SEARCHCRITERIA =
            @"SELECT {0} TransactionNumber,AccountNumber,CustomerFullName,CustomerID , [Time], Comment, HoldComment, sum(Total) as Total 
FROM (SELECT the.ID, Trans.ID as TransactionNumber, AccountNumber , (Cust.FirstName + ' ' + Cust.LastName) as CustomerFullName , CustomerID , Trans.TransactionTime as [Time], Trans.Comment as Comment, Trans.HoldComment as HoldComment, 
(the.Price * the.QuantityReserved) +
(SELECT SUM(the.Price* the.QuantityReserved)) *
ISNULL(((Select Sum(ISNULL(Tax.Percentage, 0)) from ItemTax LEFT JOIN Tax 
	ON ItemTax.TaxID01 = Tax.ID OR 
	ItemTax.TaxID02 = Tax.ID OR
	ItemTax.TaxID03 = Tax.ID OR
	ItemTax.TaxID04 = Tax.ID OR
	ItemTax.TaxID05 = Tax.ID OR
	ItemTax.TaxID06 = Tax.ID OR
	ItemTax.TaxID07 = Tax.ID OR
	ItemTax.TaxID08 = Tax.ID OR
	ItemTax.TaxID09 = Tax.ID OR
	ItemTax.TaxID10 = Tax.ID 
	 where ItemTax.ID = the.ItemTaxID
)/100), 0) as Total
FROM
[TransactionHold] as Trans
LEFT JOIN [Customer] Cust ON Trans.CustomerID = Cust.ID
LEFT JOIN [TransactionHoldEntry] the ON Trans.ID =the.TransactionHoldID 
{1}
GROUP BY the.ID,  Cust.FirstName, Cust.LastName, Cust.AccountNumber, Trans.ID, Trans.CustomerID, Trans.TransactionTime, Trans.HoldComment,  Trans.Comment, the.ItemTaxID , the.Price, the.QuantityReserved ) as TransactionHoldTable
GROUP BY TransactionNumber,AccountNumber,CustomerFullName, CustomerID , [Time], Comment, HoldComment ";

        /// <summary>
        /// Selects open orders (Closed = 0) of one type for one customer. The order ID is returned
        /// as TransactionNumber and ReferenceNumber as Ref.
        /// </summary>
        private const string SQL_SELECT_RECALL_BY_NOTCLOSED_AND_TYPE_AND_CUSTID_ANDCRITERIA =
        @"SELECT {0} [Order].ID as TransactionNumber, AccountNumber , (Cust.FirstName + ' ' + Cust.LastName) as CustomerFullName , CustomerID , [Time], Comment, Total, ReferenceNumber as Ref
FROM [Order] LEFT JOIN Customer Cust ON [Order].CustomerID = Cust.ID WHERE Closed = 0 AND Type=@Type AND CustomerID=@CustomerID";

        /// <summary>
        /// Same as the previous template, without the customer predicate.
        /// </summary>
        private const string SQL_SELECT_RECALL_BY_NOTCLOSED_AND_TYPE_AND_SEARCH_CRITERIA =
       @"SELECT {0} [Order].ID as TransactionNumber, AccountNumber , (Cust.FirstName + ' ' + Cust.LastName) as CustomerFullName , CustomerID , [Time], Comment, Total, ReferenceNumber as Ref
FROM [Order] LEFT JOIN Customer Cust ON [Order].CustomerID = Cust.ID 
WHERE Closed = 0 AND Type=@Type ";

        /// <summary>
        /// Created on the first read of Instance and reused afterwards.
        /// </summary>
        private static ITransactionLookupFactory instance;

        private TransactionLookupFactory()
        {
        }

        public static ITransactionLookupFactory Instance
        {
            get
            {
                if ((instance) == null)
                {
                    instance = new TransactionLookupFactory();
                }
                return instance;
            }
        }

        protected override string TableName => "TransactionLookup";

        /// <summary>
        /// A null or empty searchCriteria skips the DbHelper filter, leaving every recallable
        /// transaction of the customer. The filter is appended before string.Format runs, so its
        /// text must not contain braces. With MaxReturnRows 50, {0} becomes Top(50); at 0 or below
        /// it is empty and all matches come back. Results are newest first by time.
        /// </summary>
        public IEnumerable<ITransactionLookupModel> GetRecallTransactionsByCutomerIDAndSearchCriteria(int customerID, string searchCriteria)
        {
            var columnsToSearch = new[]
            {
                "Cust.FirstName",
                "Cust.LastName",
                "Cust.AccountNumber",
                "TransactionNumber"
            };

            var q = SQL_GET_TRANSACTION_RECALL_BY_CUSTOMERID_AND_SEARCHCRITERIA;
            if (!string.IsNullOrEmpty(searchCriteria))
            {
                var whereClause = DbHelper.GetSqlWhereFromSearchString(columnsToSearch, searchCriteria);
                q += " AND " + whereClause;
            }
            q = string.Format(q, (MaxReturnRows > 0) ? ("Top(" + MaxReturnRows + ")") : "");
            var oSqlCommand = new SqlCommand(q + " ORDER BY [Time] DESC");
            oSqlCommand.Parameters.AddWithValue("@CustomerID", customerID);
            return OnExecuteQuery(oSqlCommand);
        }

        public IEnumerable<ITransactionLookupModel> GetRecallTransactionsBySearchCriteria(string searchCriteria)
        {
            var columnsToSearch = new[]
            {
                "Cust.FirstName",
                "Cust.LastName",
                "Cust.AccountNumber",
                "TransactionNumber"
            };

            var q = SQL_GET_TRANSACTION_RECALL_BY_SEARCHCRITERIA;
            if (!string.IsNullOrEmpty(searchCriteria))
            {
                var whereClause = DbHelper.GetSqlWhereFromSearchString(columnsToSearch, searchCriteria);
                q += " AND " + whereClause;
            }
            q = string.Format(q, (MaxReturnRows > 0) ? ("Top(" + MaxReturnRows + ")") : "");
            var sqlCommand = new SqlCommand(q + " ORDER BY [TransactionNumber] DESC");
            return OnExecuteQuery(sqlCommand);
        }

        /// <summary>
        /// searchField picks the match. "Customer" searches first and last name, and "Account #"
        /// searches the account number. Any other value, null included, compares TransactionNumber
        /// with searchValue through a parameter. An empty searchValue adds no filter, and the
        /// customer term is added only when customerID has a value. No ORDER BY is appended on this
        /// path.
        /// </summary>
        public IEnumerable<ITransactionLookupModel> GetRecallTransactionsBySearchCriteria(int? customerID, string searchField, string searchValue)
        {
            var sqlCommand = new SqlCommand();
            var q = SQL_GET_TRANSACTION_RECALL_BY_SEARCHCRITERIA;
            if (!string.IsNullOrEmpty(searchValue))
            {
                switch (searchField)
                {
                    case "Customer":
                        q += "  AND " + DbHelper.GetSqlWhereFromSearchString(new string[] { "Cust.FirstName", "Cust.LastName" }, searchValue);
                        break;
                    case "Account #":
                        q += "  AND " + DbHelper.GetSqlWhereFromSearchString(new string[] { "Cust.AccountNumber" }, searchValue);
                        break;
                    default:
                        q += " AND TransactionNumber = @TransactionNumber";
                        sqlCommand.Parameters.AddWithValue("@TransactionNumber", searchValue);
                        break;
                }
            }
            if (customerID.HasValue)
            {
                q += " AND [CustomerID] =@CustomerID";
                sqlCommand.Parameters.AddWithValue("@CustomerID", customerID);
            }

            q = string.Format(q, (MaxReturnRows > 0) ? ("Top(" + MaxReturnRows + ")") : "");
            sqlCommand.CommandText = q;
            return OnExecuteQuery(sqlCommand);
        }

        /// <summary>
        /// Passing null for customerID makes the overload skip the customer filter.
        /// </summary>
        public IEnumerable<ITransactionLookupModel> GetRecallTransactionsBySearchCriteria(string searchField, string searchValue)
        {
            return GetRecallTransactionsBySearchCriteria(null, searchField, searchValue);
        }


        /// <summary>
        /// The tax system setting picks the template. When tax is excluded from item price, the
        /// tax-adding template is used and the WHERE goes into its inner query through {1}.
        /// Otherwise the plain template gets the WHERE in {1}, and the GROUP BY is appended after
        /// formatting. Whitespace-only criteria count as empty here, unlike the non-hold searches.
        /// </summary>
        public IEnumerable<ITransactionLookupModel> GetRecallTransactionsByCustomerIDAndSearchCriteriaForHoldTransaction(int customerID, string searchCriteria)
        {
            var columnsToSearch = new[]
            {
                "Cust.FirstName",
                "Cust.LastName",
                "Cust.AccountNumber",
                "Trans.ID"
            };
            var q = SQL_GET_TRANSACTIONHOLD_RECALL_FOR_HOLD_BY_SEARCHCRITERIA;

            SqlCommand sqlCommand = null;
            var whereClause = "WHERE [CustomerID] = @CustomerID ";
            if (Configuration.TaxSystem == TaxSystem.ExcludedFromItemPrice)
            {
                q = SQL_GET_TRANSACTIONHOLD_RECALL_EXCLUDE_TAX_FOR_HOLD_BY_SEARCHCRITERIA;

                if (!string.IsNullOrWhiteSpace(searchCriteria))
                {
                    whereClause = whereClause + " and " + DbHelper.GetSqlWhereFromSearchString(columnsToSearch, searchCriteria);
                }
                q = string.Format(q, (MaxReturnRows > 0) ? ("Top(" + MaxReturnRows + ")") : "", whereClause);
            }
            else
            {
                // Lists every non-aggregated column the plain template selects, so SUM produces
                // one row per held transaction.
                var groupby = " GROUP BY Cust.FirstName, Cust.LastName, Cust.AccountNumber, Trans.ID, Trans.CustomerID, Trans.TransactionTime, Trans.HoldComment, Trans.Comment  ";

                if (!string.IsNullOrWhiteSpace(searchCriteria))
                {
                    whereClause = whereClause + " and " + DbHelper.GetSqlWhereFromSearchString(columnsToSearch, searchCriteria);
                }
                q = string.Format(q, (MaxReturnRows > 0) ? ("Top(" + MaxReturnRows + ")") : "", whereClause) + groupby;
            }
            sqlCommand = new SqlCommand(q + " ORDER BY TransactionNumber DESC ");
            sqlCommand.Parameters.AddWithValue("@CustomerID", customerID);
            return OnExecuteQuery(sqlCommand);
        }

        /// <summary>
        /// Works like the customer version, but the WHERE clause comes only from the search text
        /// and is left out when no text is given. The configuration comes from ServiceProvider, and
        /// only when IConfiguration is registered there.
        /// </summary>
        public IEnumerable<ITransactionLookupModel> GetRecallTransactionsBySearchCriteriaForHoldTransaction(string searchCriteria)
        {
            var columnsToSearch = new[]
            {
                "Cust.FirstName",
                "Cust.LastName",
                "Cust.AccountNumber",
                "Trans.ID"
            };


            var configuration = (IConfiguration)null;

            var locator = ServiceProvider.Instance;
            SqlCommand sqlCommand = null;
            string whereClause = string.Empty;
            string q = string.Empty;
            if (locator.IsRegistered(typeof(IConfiguration)))
            {
                configuration = (IConfiguration)locator.GetService(typeof(IConfiguration));
            }
            if (configuration.TaxSystem == TaxSystem.ExcludedFromItemPrice)
            {
                q = SQL_GET_TRANSACTIONHOLD_RECALL_EXCLUDE_TAX_FOR_HOLD_BY_SEARCHCRITERIA;

                if (!string.IsNullOrWhiteSpace(searchCriteria))
                {
                    whereClause = " WHERE " + DbHelper.GetSqlWhereFromSearchString(columnsToSearch, searchCriteria);
                }

                q = string.Format(q, (MaxReturnRows > 0) ? ("Top(" + MaxReturnRows + ")") : "", whereClause);
            }
            else
            {
                // In this branch the filter is appended after the template's trailing {1} slot,
                // which is then formatted to empty. That way the condition still lands before the
                // GROUP BY appended below.
                q = SQL_GET_TRANSACTIONHOLD_RECALL_FOR_HOLD_BY_SEARCHCRITERIA;
                var groupby = @" GROUP BY Cust.FirstName, Cust.LastName, Cust.AccountNumber, Trans.ID, Trans.CustomerID, Trans.TransactionTime, Trans.HoldComment, Trans.Comment  ";

                if (!string.IsNullOrWhiteSpace(searchCriteria))
                {
                    whereClause = DbHelper.GetSqlWhereFromSearchString(columnsToSearch, searchCriteria);
                    q += " WHERE " + whereClause;
                }

                q = string.Format(q, (MaxReturnRows > 0) ? ("Top(" + MaxReturnRows + ")") : "", string.Empty) + groupby;
            }

            sqlCommand = new SqlCommand(q + " ORDER BY TransactionNumber DESC ");
            return OnExecuteQuery(sqlCommand);
        }

        /// <summary>
        /// Finds open orders of the given type for one customer, searchable by order ID, comment
        /// and reference number. Results are ordered by order ID, highest first.
        /// </summary>
        public IEnumerable<ITransactionLookupModel> GetCollectionRecallOrdersByTypeAndCustomerIDAndSearchCriteria(int type, int customerID, string searchCriteria)
        {
            var columnsToSearch = new[]
            {
                "[Order].ID",
                "[Order].Comment",
                "[Order].ReferenceNumber"
            };

            var q = SQL_SELECT_RECALL_BY_NOTCLOSED_AND_TYPE_AND_CUSTID_ANDCRITERIA;
            if (!string.IsNullOrEmpty(searchCriteria))
            {
                var whereClause = DbHelper.GetSqlWhereFromSearchString(columnsToSearch, searchCriteria);
                q += " AND " + whereClause;
            }
            q = string.Format(q, (MaxReturnRows > 0) ? ("Top(" + MaxReturnRows + ")") : "");
            var oSqlCommand = new SqlCommand(q + " ORDER BY [Order].[ID] DESC");
            oSqlCommand.Parameters.AddWithValue("@Type", type);
            oSqlCommand.Parameters.AddWithValue("@CustomerID", customerID);
            return OnExecuteQuery(oSqlCommand);
        }

        public IEnumerable<ITransactionLookupModel> GetCollectionRecallOrdersByTypeAndSearchCriteria(int type, string searchCriteria)
        {
            var columnsToSearch = new[]
            {
                "Cust.FirstName",
                "Cust.LastName",
                "Cust.AccountNumber",
                "[Order].ID",
                "[Order].Comment",
                "[Order].ReferenceNumber"
            };

            var q = SQL_SELECT_RECALL_BY_NOTCLOSED_AND_TYPE_AND_SEARCH_CRITERIA;
            if (!string.IsNullOrEmpty(searchCriteria))
            {
                var whereClause = DbHelper.GetSqlWhereFromSearchString(columnsToSearch, searchCriteria);
                q += " AND " + whereClause;
            }
            q = string.Format(q, (MaxReturnRows > 0) ? ("Top(" + MaxReturnRows + ")") : "");
            var oSqlCommand = new SqlCommand(q + " ORDER BY [Order].[ID] DESC");
            oSqlCommand.Parameters.AddWithValue("@Type", type);
            return OnExecuteQuery(oSqlCommand);
        }
    }
}
