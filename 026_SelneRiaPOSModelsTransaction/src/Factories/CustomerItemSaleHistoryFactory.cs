/*
 * Looks up a customer's past sales of one item by joining Customer, Transaction, TransactionEntry
 * and Item. Each row is mapped to a sale-history model through the base query executor. The
 * factory is tied to no single table, so it reads only through this joined query.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Factories;
using SelneRia.POS.Core.Shared.Contracts.Models;
using System.Data.SqlClient;
using System.Collections.Generic;

namespace SelneRia.POS.Models.Transaction.Factories
{
	internal class CustomerItemSaleHistoryFactory : FactoryBase<ICustomerItemSaleHistory, CustomerItemSaleHistoryModel>, ICustomerItemSaleHistoryFactory
	{
		private static ICustomerItemSaleHistoryFactory instance;

		private CustomerItemSaleHistoryFactory()
		{
		}

		public static ICustomerItemSaleHistoryFactory Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new CustomerItemSaleHistoryFactory();
				}
				return instance;

			}
		}


		/// <summary>
		/// Empty because results come from the joined query below rather than from one table.
		/// </summary>
		protected override string TableName { get { return string.Empty; } }

		/// <summary>
		/// Returns one row per matching transaction entry, so an item sold on two lines of one
		/// transaction yields two rows. No ORDER BY is applied, so row order is whatever the
		/// database returns.
		/// </summary>
		private const string SQL_SELECT_ITEM_BY_ITEMID_CUSTOMERID =
		@"SELECT Customer.AccountNumber, TransactionEntry.TransactionNumber, [Transaction].Time, Item.ItemLookupCode, 
TransactionEntry.Quantity, TransactionEntry.Price, Customer.ID as CustomerID, Item.ID as ItemID
FROM  Customer INNER JOIN
	  [Transaction] ON [Transaction].CustomerID = Customer.ID INNER JOIN
      TransactionEntry ON [Transaction].TransactionNumber = TransactionEntry.TransactionNumber INNER JOIN
      Item ON TransactionEntry.ItemID = Item.ID
WHERE (TransactionEntry.ItemID = @ItemID) AND ([Transaction].CustomerID = @CustomerID)";

		public IEnumerable<ICustomerItemSaleHistory> GetItemHistoryByItemIDAndCustomerID(int itemID, int customerID)
		{
			SqlCommand cmdSelect = new SqlCommand(SQL_SELECT_ITEM_BY_ITEMID_CUSTOMERID);

			// Both IDs go in as parameters rather than being concatenated into the SQL text.
			cmdSelect.Parameters.AddWithValue("@ItemID", itemID);
			cmdSelect.Parameters.AddWithValue("@CustomerID", customerID);

			return OnExecuteQuery(cmdSelect);
		}

	}
}
