using System;
using System.Data.SqlClient;
using MELDADEX.APP.Core;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.ProdLicense.Rules;

namespace MELDADEX.Central.Manager.Services
{
    /// <summary>
    /// The seat a signed-in head office user holds. Signing in needs a registered users licence
    /// (product 30428) and the user among the seat holders; the seat is then held by a connection
    /// named after the user ("MELDEZOU_database:user"), which the licensing screen counts, for as
    /// long as the program runs. Anything else refuses the sign-in, with a plain exception: the sign-in
    /// window shows it and stays as it is (a ValidationException would send it to the password change).
    /// </summary>
    public sealed class InstanceManager : IInstanceManager, IDisposable
    {
        private const int UsersProduct = 30428;
        private readonly IConnectionStringFactory _csf;
        private readonly ILicensingQueries _queries;
        private readonly IDataProvider _data;
        private SqlConnection _instance;

        public InstanceManager(IConnectionStringFactory csf, ILicensingQueries queries, IDataProvider data)
        {
            _csf = csf;
            _queries = queries;
            _data = data;
        }

        public void InitInstance(int currentUserId)
        {
            var connectionString = _csf.GetConnectionString();
            var license = LicenseManager.GetLicense(connectionString, UsersProduct);
            if (license.LicenseMode != EnumLicenseMode.LicenseModeRegistered || license.ExpireDate < DateTime.Today)
            {
                throw new Exception(AppResource.MSG_LIC_INVALID);
            }

            var isHolder = System.Threading.Tasks.Task.Run(async () =>
            {
                using (var context = await _data.StartTransactionContextAsync())
                {
                    return await _queries.HasUserInLicenseHolderList(context, currentUserId);
                }
            }).Result;
            if (!isHolder)
            {
                throw new Exception(AppResource.MSG_LIC_INVALID);
            }

            var builder = new SqlConnectionStringBuilder(connectionString);
            builder.ApplicationName = "MELDEZOU_" + builder.InitialCatalog + ":" + currentUserId;
            _instance?.Dispose();
            _instance = new SqlConnection(builder.ToString());
            _instance.Open();
        }

        public void Dispose()
        {
            _instance?.Dispose();
            _instance = null;
        }
    }
}
