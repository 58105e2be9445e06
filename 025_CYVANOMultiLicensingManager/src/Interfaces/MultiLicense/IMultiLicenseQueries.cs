/*
 * Declares the queries behind multi-license work: loading a license by key, customer and
 * distributor, or by customer with a one-time code and email, listing store licenses, and listing
 * license keys per product number. It also covers one-time code emails, code checks and session
 * checks. The login code lookups come in two forms, one keyed by email and one by distributor
 * number.
 */
using CYVANO.MultiLicensingManager.Models.Item;
using CYVANO.MultiLicensingManager.Services;

using System.Collections.Generic;
using System.Threading.Tasks;

namespace CYVANO.MultiLicensingManager.Interfaces.MultiLicense
{
    public interface IMultiLicenseQueries
    {
        Task<MultiLicenseModel> GetMultiicenseLicenseAsync(string LicenseKey, string CustomerNo, string DistributorNo);
        Task<MultiLicenseModel> GetMultiicenseLicenseBycustomerNoAsync(string CustomerNo, string otp, string email);
        /// <summary>
        /// The filter argument is a type nested in the MultiLicenseQueries service class, so
        /// callers depend on that class.
        /// </summary>
        Task<IEnumerable<AllStoreLicenseModel>> GetAllLicenseAsync(MultiLicenseQueries.StoreLicense _storeLicense);
        Task<IEnumerable<MultiLicenseItemModel>> GetLicenseKeyAsync(int ProductNumber);
        /// <summary>
        /// Returns a plain string, not a Task, as do VerifyOTPAsync and SessionValidate.
        /// </summary>
        string GetOTPEmailsAsync(int CustomerNumber, string Licenskey);
        Task<MultiLicenseQueries.LoginOTPCustDetails> GetLoginMLMOTPEmailsAsync(string CustomerNumber, string LicenseKey, string email);
        Task<MultiLicenseQueries.LoginOTPCustDetails> GetLoginMLMOTPEmailsAsyncByDistributor(string CustomerNumber, string LicenseKey, string distributorNo);
        string VerifyOTPAsync(string OTP);
        string SessionValidate(string CustomerNumber);
    }
}
