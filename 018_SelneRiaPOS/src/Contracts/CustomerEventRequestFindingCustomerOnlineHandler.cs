/*
 * Handler that takes criteria text and a list of attribute names and returns matching base
 * customers, from its last subscriber only.
 */
using System.Collections.Generic;

using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Contracts
{
    public delegate IEnumerable<IBaseCustomer> CustomerEventRequestFindingCustomerOnlineHandler(
            string customerCriteria,
            List<string> customerAttribute);
}
