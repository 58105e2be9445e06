/*
 * A disposable holder of a SQL connection and transaction; begin and end each return the context,
 * and Error carries an exception.
 */
using System;
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace CYVANO.MultiLicensingManager.Interfaces
{
	public interface IMeldadexTransactionContext : IDisposable
	{ 
		 
		Task<IMeldadexTransactionContext> BeginTransactionAsync();
		Task<IMeldadexTransactionContext> EndTransactionAsync();
		Exception Error { get; set; }
		SqlConnection Connection { get; }
		SqlTransaction Transaction { get; }
	}
}
