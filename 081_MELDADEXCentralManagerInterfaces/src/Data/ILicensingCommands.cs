/*
 * Declares the write contract for license holders and their store assignments, each member taking
 * the caller's transaction context.
 */
using MELDADEX.ProdLicense.Rules;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
  public interface ILicensingCommands
  {
    Task InsertLicensingHolderAsync(IMeldadexTransactionContext context, LicenseHolderViewModel licenseHolderModel);

    /// <summary>
    /// Keyed by LicenseProductType rather than an id.
    /// </summary>
    Task DeleteLicensingHolderAsync(IMeldadexTransactionContext context, LicenseProductType licenseType);

    /// <summary>
    /// Takes a list of ints, so several rows are removed in one call.
    /// </summary>
    Task DeleteFromLicenseHolderStoreAsync(IMeldadexTransactionContext context, List<int> removedLines);

    /// <summary>
    /// Though declared on a commands interface, it returns an int looked up from a code string.
    /// </summary>
    Task<int> GetSubscriptionIDBySerialKeyAsync(IMeldadexTransactionContext context, string code);

    Task InsertLicenseingHolderStoreAsync(IMeldadexTransactionContext context, int subscriptionID, int recID);

    /// <summary>
    /// Takes only the transaction context and no other arguments.
    /// </summary>
    Task PrepareDBForLicensingHolderStoreTableAsync(IMeldadexTransactionContext context);
  }
}
