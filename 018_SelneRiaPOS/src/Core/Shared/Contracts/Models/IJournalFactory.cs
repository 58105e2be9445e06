using SelneRia.POS.Core.Shared.Enumerations;
using System;
using System.Collections.Generic;

namespace SelneRia.POS.Core.Shared.Contracts.Models
{
	/// <summary>
	/// Journal IFactory
	/// </summary>
	[MetaData.InterfaceMetadata("IJournalFactory", "IJournalFactory", "3e3893e8-3510-4089-b144-f6bb443221f6", true, false, "Factory")]
	public interface IJournalFactory : BaseClasses.IFactory<IJournal>
	{
		/// <summary>
		/// get journal record based on its batch number
		/// </summary>
		/// <param name="batchNumber">
		/// The nbatch number
		/// </param>
		/// <returns>
		/// The
		/// <see cref="IJournal"/>
		/// .
		/// </returns>
		IJournal GetLatestByBatchNumber(int batchNumber);

		/// <summary>
		/// get Journal by OrderHistoryID
		/// </summary>
		/// <param name="orderHistoryID">
		/// The order History ID.
		/// </param>
		/// <returns>
		/// The
		/// <see cref="IJournal"/>
		/// .
		/// </returns>
		IJournal GetByOrderHistoryID(int orderHistoryID);

		/// <summary>
		/// The get last journal by transaction and printer name.
		/// </summary>
		/// <param name="transactionNumber">
		/// The transaction number.
		/// </param>
		/// <param name="printerNumber">
		/// The printer number.
		/// </param>
		/// <returns>
		/// The
		/// <see cref="IJournal"/>
		/// .
		/// </returns>
		IJournal GetByTransactionAndPrinterName(int transactionNumber, int printerNumber);

		/// <summary>
		/// get journal backorder receipt record by TransactionNumber
		/// </summary>
		/// <param name="transactionNumber">
		/// Transaction Number
		/// </param>
		/// <returns>
		/// The
		/// <see cref="IJournal"/>
		/// .
		/// </returns>
		IJournal GetByTransactionAndBackOrderType(int transactionNumber);

		/// <summary>
		/// look for all journal id belonging to a certain transaction or order that has been closed
		/// </summary>
		/// <param name="batchNumber">
		/// Batch Number of the Column
		/// </param>
		/// <returns>
		/// The <see cref="List"/>.
		/// </returns>
		List<int> GetAllJournalIDByBatchNumber(int batchNumber);

		/// <summary>
		/// look for journals based on criteria
		/// </summary>
		/// <param name="batchNumber">
		/// The batch number.
		/// </param>
		/// <param name="customerName">
		/// The customer name.
		/// </param>
		/// <param name="startDateTime">
		/// The start date time.
		/// </param>
		/// <param name="endDateTime">
		/// The end date time.
		/// </param>
		/// <returns>
		/// The
		/// <see cref="IEnumerable"/>
		/// .
		/// </returns>
		IEnumerable<IJournal> GetSelectJournalsByCriteria(string batchNumber, string customerName, DateTime? startDateTime, DateTime? endDateTime);

		/// <summary>
		/// look for a collection of journals depending on the transaction reference number.
		/// </summary>
		/// <param name="transactionType">
		/// The transaction type.
		/// </param>
		/// <param name="referenceId">
		/// TransactionID
		/// </param>
		/// <returns>
		/// The
		/// <see cref="IEnumerable"/>
		/// .
		/// </returns>
		IEnumerable<IJournal> GetCollectionByReferenceId(TransactionType transactionType, int referenceId);

		/// <summary>
		/// look for sales transaction journal depending on the batch number
		/// </summary>
		/// <param name="batchNumber">
		/// The batch Number.
		/// </param>
		/// <returns>
		/// The <see cref="IEnumerable"/>.
		/// </returns>
		IEnumerable<IJournal> GetSalesCollectionByBatchNumber(int batchNumber);

		/// <summary>
		/// Method for fixing the encryption key and iv that is used
		/// to decrypt the transaction receipt.
		/// </summary>
		/// <param name="journal">
		/// The journal.
		/// </param>
		void DecryptReceipt(IJournal journal);
	}
}
