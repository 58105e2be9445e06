/*
 * Declares reads for licensing: app keys, subscriptions, users, stores and license holder entries.
 * Most reads take no connection, while the last two members take a SqlConnection from the caller.
 */
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Security;
using MELDADEX.ProdLicense.Rules;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
  public interface ILicensingQueries
  {
    Task<IEnumerable<RRAppKeyModel>> GetRRAppKeyAsync();

    Task<IEnumerable<RRAppKeyModel>> GetMELDADEX_SubscriptionAsync(int ProductID);

    Task<IEnumerable<HQUserModel>> UserList();

    Task<IEnumerable<StoreModel>> StoreList();

    /// <summary>
    /// The only member here that takes a transaction context.
    /// </summary>
    Task<bool> HasUserInLicenseHolderList(IMeldadexTransactionContext context, int RecID);

    /// <summary>
    /// Filtered by LicenseProductType.
    /// </summary>
    Task<IEnumerable<LicenseHolderViewModel>> GetLicenseHolderEntries(LicenseProductType licenseType);

    /// <summary>
    /// Uses a caller-supplied SqlConnection rather than a transaction context, and returns shorts.
    /// </summary>
    Task<IEnumerable<short>> GetRunningUserInstancesOfCentral(SqlConnection connection, LicenseProductType licenseType);

    /// <summary>
    /// Takes only a SqlConnection and returns no result.
    /// </summary>
    Task ClearLicenseAsync(SqlConnection connection);
  }
}
