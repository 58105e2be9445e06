using MELDADEX.Central.Models;
using MELDADEX.ProdLicense.Rules;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Threading.Tasks;
using CYVANO.MultiLicensingManager.Models;
using System;
using CYVANO.MultiLicensingManager.Models.License;
using CYVANO.MultiLicensingManager.Models.Security;
using CYVANO.MultiLicensingManager.ViewModels;

namespace CYVANO.MultiLicensingManager.Interfaces.License
{
	/// <summary>
	/// Write operations. Each takes the caller's transaction context, so several changes share one
	/// transaction.
	/// </summary>
	public interface ILicensingCommands
	{
		/// <summary>
		/// Insert License Holder (called from the register licensing user-interface)
		/// </summary>
		Task InsertLicensingHolderAsync(IMeldadexTransactionContext context, LicenseHolderViewModel licenseHolderModel, int AppID);
		/// <summary>
		/// Delete License Holder
		/// </summary>
		Task DeleteLicensingHolderAsync(IMeldadexTransactionContext context, int AppID, int RegisterID);

		/// <summary>
		/// Insert Link License Holder (called from the register multi-licensing user-interface)
		/// </summary>
		Task InsertLinkLicensingHolderAsync(IMeldadexTransactionContext context, RRAppKeyModel product, int RegisterID, int AppID);
		/// <summary>
		/// Delete Link License Holder
		/// </summary>
		Task DeleteLinkLicensingHolderAsync(IMeldadexTransactionContext context, int AppID, int RegisterID);

		/// <summary>
		/// Delete Subscription Holder
		/// </summary>
		Task DeleteSubscriptionLicensingHolderAsync(IMeldadexTransactionContext context, int AppID, int RegisterID);
		/// <summary>
		/// Insert Subscription Holder
		/// </summary>
		Task InsertSubscriptionLicensingHolderAsync(IMeldadexTransactionContext context, RRAppKeyModel product, int RegisterID);

		/// <summary>
		/// Returns a single ID, unlike ILicensingQueries.GetSubscriptionID, which returns a
		/// sequence over a bare SqlConnection.
		/// </summary>
		Task<int> GetSubscriptionID(IMeldadexTransactionContext context, string code, int AppID);


		/// <summary>
		/// A separate member from DeleteSubscriptionLicensingHolderAsync despite the same
		/// parameters.
		/// </summary>
		Task DeleteSubscriptionHolderAsync(IMeldadexTransactionContext context, int AppID, int RegisterID);


	}

	/// <summary>
	/// Read operations. Members without a context parameter are not given the caller's transaction.
	/// </summary>
	public interface ILicensingQueries
	{
		Task<IEnumerable<RRAppKeyModel>> GetRRAppKeyAsync();
		Task<IEnumerable<RRAppKeyModel>> GetMELDADEX_SubscriptionAsync(int ProductID);
		Task<IEnumerable<HQUserModel>> UserList();
		Task<IEnumerable<StoreModel>> StoreList();
		Task<IEnumerable<RRAppTerminalModel>> RegisterList();
		/// <summary>
		/// Verifies that the RecID in the LicenseHolderModel Existings.
		/// </summary>		
		Task<bool> HasUserInLicenseHolderList(IMeldadexTransactionContext context, int RecID);

		/// <summary>
		/// Get the Register Licensing Grid List
		/// </summary>
		Task<IEnumerable<LicenseHolderViewModel>> GetLicenseHolderEntries(LicenseProductType licenseType);
		/// <summary>
		/// Get the Register Multi-Licensing Grid List
		/// </summary>
		Task<IEnumerable<LicenseHolderViewModel>> GetLicenseTerminalHolderEntries(LicenseProductType licenseType, int AppID);
		/// <summary>
		/// Ltype is an int here, while other members take LicenseProductType.
		/// </summary>
		Task<bool> HasLicenseHolderRegister(IMeldadexTransactionContext context, int regID, string LicenseKey, int AppID, int Ltype);

		/// <summary>
		/// The expiry date comes back as a string, so callers parse it themselves.
		/// </summary>
		Task<string> GetSubscriptionExpiryDate(IMeldadexTransactionContext context, int regID, int AppID);

		/// <summary>
		/// Takes a SqlConnection directly rather than a transaction context, and returns Int16
		/// values.
		/// </summary>
		Task<IEnumerable<Int16>> GetRunningUserInstancesOfCentral(SqlConnection connection, LicenseProductType licenseType);
		Task<IEnumerable<Int32>> GetSubscriptionID(SqlConnection connection, string code, int AppID);

		Task<IList<ViewModels.Stores>> GetStoreResetHolderEntries();
	}
}
