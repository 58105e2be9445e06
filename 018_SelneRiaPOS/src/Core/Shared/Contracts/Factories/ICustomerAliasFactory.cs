/*
 * Cacheable factory for customer aliases, so it inherits the cache members, save, create, GetAll
 * and GetByID. It adds deletion, a duplicate check for an alias under an account number, and
 * lookup of one account's aliases.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.MetaData;
using System.Collections.Generic;

namespace SelneRia.POS.Core.Shared.Contracts.Factories
{
    [InterfaceMetadata("ICustomerAliasFactory", "ICustomerAliasFactory", "1695C8F9-4739-4DAC-A31E-A310FDAFA036", true, false, "Factory")]
    public interface ICustomerAliasFactory : ICacheableFactory<ICustomerAlias>
    {
        bool Delete(ICustomerAlias customerAlias);

        bool CheckDuplicatedAlias(string accountNumber, string alias);

        IEnumerable<ICustomerAlias> GetCollectionByAccountNumber(string accountNumber);
    }
}
