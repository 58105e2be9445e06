/*
 * Loads the central manager's customers, leaving out any whose extended XML data flags them
 * Inactive with a bit value of 1.
 */
namespace SelneRia.Loyalty.CentralManager.Factories
{
    using System.Collections.ObjectModel;

    using SelneRia.Loyalty.Common.Factories;
    using SelneRia.Loyalty.Common.PosModels;

    public class CentralCustomerFactory : CustomerFactory
    {
        protected override ObservableCollection<CustomerModel> OnGetAll()
        {
            // Customers without an Inactive property stay listed.
            return this.GetItems("SELECT * FROM [Customer] WITH(NOLOCK) WHERE [Customer].AutoID not in (SELECT CustomerExt.CustomerId FROM  CustomerExt WHERE CustomerExt.XmlData.value('(/ExtendedProperties/Property[@Name = \"Inactive\"])[1]', 'bit') = '1')");
        }
    }
}
