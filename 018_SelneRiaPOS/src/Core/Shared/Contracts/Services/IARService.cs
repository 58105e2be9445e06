/*
 * Service for IAR_Account records: reads one by customer id, saves one for an ICustomer with or
 * without a string array of config tokens, and reports whether one exists.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.MetaData;

namespace SelneRia.POS.Core.Shared.Contracts.Services
{
    public interface IARService
    {
        IAR_Account GetARAccountByCustomerId(int customerId);
        IAR_Account SaveAR(ICustomer customer);
        IAR_Account SaveAR(ICustomer customer, string[] arConfigToken);
        bool IsCreatedARAccount(ICustomer customer);
    }
}
