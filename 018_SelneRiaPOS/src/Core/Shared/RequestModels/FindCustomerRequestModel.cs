/*
 * Carries the search text for a customer lookup, together with a list of customer attribute
 * strings.
 */
namespace SelneRia.POS.Core.Shared.RequestModels
{
    #region Namespaces
    using System.Collections.Generic;

    #endregion

    public class FindCustomerRequestModel
    {
        #region Properties

        public string SearchCriteria { get; set; }

        public List<string> CustomerAttribute { get; set; }

        #endregion
    }
}
