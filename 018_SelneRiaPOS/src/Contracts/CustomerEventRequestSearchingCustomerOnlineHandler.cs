/*
 * Handler that maps one search string to a sequence of base customers.
 */
using System.Collections.Generic;

using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Contracts
{
    public delegate IEnumerable<IBaseCustomer> 
        CustomerEventRequestSearchingCustomerOnlineHandler(string searchCriteria);
}
