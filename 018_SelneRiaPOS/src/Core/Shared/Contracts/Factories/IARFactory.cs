/*
 * Factory contract for AR data. From an account number it returns a nullable last due date and
 * whether an account exists. It also saves accounts and account links, each reporting a bool,
 * fetches an account group by ID and returns app data as a string.
 */
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.MetaData;

namespace SelneRia.POS.Core.Shared.Contracts.Factories
{
    [InterfaceMetadata("IARFactory", "IARFactory", "0D1AA77F-4007-47A0-A989-EAC7B5426EBD", true, false, "Factory")]
    public interface IARFactory
    {
        System.Nullable<System.DateTime> AR_GetLastDueDateByAccountNumber(string accountNumber);

        bool AR_IsCreatedARAccount(string accountNumber);

        bool AR_AccountSave(SelneRia.POS.Core.Shared.Contracts.Models.IAR_Account arAccount);

        bool AR_AccountLinkSave(SelneRia.POS.Core.Shared.Contracts.Models.IAR_AccountLink arAccountLink);

        string AR_GetRR_AppData();

        IAR_AccountGroup AR_GetAccountGroup(int accountGroupID);
    }
}
