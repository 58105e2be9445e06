using MELDADEX.Store.Core.EntityFramework.Enums;
using Microsoft.Extensions.Primitives;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace MELDADEX.Central.Communication.Central.ApiExtension.GV
{
    public partial class ARExtensionController
    {
        /// <summary>
        /// getaraccount?id={the customer's SyncGuid}: the customer, its link to its account (with the
        /// account) and the account with its balance due, as ARAccountDTO; "{}" when the id names no
        /// customer here, or one without an account.
        /// </summary>
        string GetARAccount(Microsoft.AspNetCore.Http.HttpRequest request)
        {
            string s = string.Empty;
            foreach (KeyValuePair<string, StringValues> pair in base.GetQueryNameValuePairs(request))
            {
                if (pair.Key.ToLower() == "id")
                {
                    s = (string)pair.Value;
                }
            }

            if (!Guid.TryParse(s, out var syncGuid))
            {
                return "{}";
            }
            var customerId = GetAutoIDBySyncGuid(syncGuid, "Customer");
            var link = customerId == 0 ? null : arInternalService.ARAccountLinkService.Get(ARAccountTypes.Customer, customerId);
            if (link == null)
            {
                return "{}";
            }
            link.ARAccount = arInternalService.ARService.GetAccount(link.AccountID);
            var dto = new ARExtension.Models.ARAccountDTO
            {
                Customer = arInternalService.CustomerService.Get(customerId),
                Link = link,
                AccountModel = arInternalService.GetARAccountFullById(link.AccountID),
            };
            return JsonConvert.SerializeObject(dto);
        }
    }
}
