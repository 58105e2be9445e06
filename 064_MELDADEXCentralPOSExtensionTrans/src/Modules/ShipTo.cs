/*
 * Re-sends a customer's complete record to GlobalCatalog whenever one of its shipping addresses is
 * added, changed or removed. Both public entry points resolve the customer from the address's
 * CustomerID and call the same private method. That method gathers the customer, its aliases and
 * all of its shipping addresses into one InsertOrUpdate job from the V2 ShipTo rule file.
 * Addresses with CustomerID 0 are ignored. The module is reached through a lazily created shared
 * instance.
 */
using System.Collections.Generic;
using SelneRia.POS.Core.Shared.Contracts.Models;
using MELDADEX.Central.Communication.Generators;
using MELDADEX.Central.Communication.Helpers;
using MELDADEX.Central.FlashBridge.Components;
using MELDADEX.Communication.Core.Models.Enums;

namespace MELDADEX.Central.POS.Extension.Transaction.Modules
{
    internal class ShipTo : MELDEZODataModuleBase
    {
        private static ShipTo instance;

        /// <summary>
        /// Created on first access and reused afterwards.
        /// </summary>
        public static ShipTo Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ShipTo();
                }
                return instance;
            }
        }

        public void InsertOrUpdate(IShippingAddress shipto)
        {
            // An address with CustomerID 0 sends nothing.
            if (shipto.CustomerID != 0)
            {
                this.InsertOrUpdate(shipto.CustomerID);
            }
        }

        public void Remove(IShippingAddress shipto)
        {
            if (shipto.CustomerID != 0)
            {
                // Removal sends the same full upsert as an insert or update, built from the
                // customer's current address collection.
                this.InsertOrUpdate(shipto.CustomerID);
            }
        }

        private void InsertOrUpdate(int customerID)
        {
            // The customer is loaded through the transaction, and its collections decide what gets
            // sent.
            ICustomer customer = this.Transaction.Customer_Get(customerID);
            SyncGuidHelpers.GenerateSyncGuidFromCurrentSettings();
            var objects = new List<object>
                              {
                                  customer
                              };
            // Aliases are only included when the collection is present and not empty.
            if (customer.CustomerAliasCollection != null && customer.CustomerAliasCollection.Count>0)
            {
                objects.AddRange(customer.CustomerAliasCollection);
            }
            if (customer.ShippingAddressCollection != null && customer.ShippingAddressCollection.Count > 0)
            {
                foreach (var sa in customer.ShippingAddressCollection)
                {
                    // Each address is changed in place before sending: StoreID is set to 0 and
                    // CustomerID to the loaded customer's ID.
                    sa.StoreID = 0;
                    sa.CustomerID = customer.ID;
                }
                objects.AddRange(customer.ShippingAddressCollection);
            }
            using (var connection = RHSqlConnectionHelper.CreateSqlConnection(MELDADEXFlashBridge.Instance.ConnectionString))
            {
                connection.Open();
                using (var bo = new MELDEZOClientJobGenerator(connection))
                {
                    // One job carries the customer, its aliases and its addresses, in that order.
                    var cst = bo.GenerateJob(@"Extensions\MELDADEX Central\RuleFiles\V2\ShipTo.xml",
                                  JobOperation.InsertOrUpdate,
                                  MELDADEXFlashBridge.Instance.OriginalSource,
                                  objects.ToArray());
                    cst.Name = "Update Shipping address for Customer (Account Number: " + customer.AccountNumber + ")";
                    cst.ModuleName = CentralController.Modulename;
                    // Goes to GlobalCatalog rather than Central, unlike the other modules.
                    MELDADEXFlashBridge.Instance.AddJobToHolderSync(cst, MELDADEX.Communication.Core.Models.Destination.GlobalCatalog);
                }
            }
        }
    }
}
