/*
 * Builds test data: three sales taxes created through the ITransaction service, and an empty item
 * collection. Creating the taxes needs ITransaction to be registered with ServiceProvider; without
 * it CreateTestSystemSalesTaxes returns null, so callers must handle that case.
 */
using SelneRia.POS.Core.Shared.Contracts;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using System.Data.SqlClient;
using SelneRia.POS.Core.Shared.Services;
using SelneRia.POS.Core.Shared.Utilities;
using SelneRia.POS.Core.Shared.Helpers;
using System.Collections.ObjectModel;

namespace SelneRia.POS.Models.Transaction.Factories
{
  class TransactionFactory
  {
   
    public static ObservableCollection<ISalesTax> CreateTestSystemSalesTaxes()
    {
      if (ServiceProvider.Instance.IsRegistered(typeof(ITransaction)))
      {
        ITransaction transaction = (ITransaction)ServiceProvider.Instance.GetService(typeof(ITransaction));
        // Each tax comes from SalesTax_Create and is cast with as, which yields null when the
        // created object is not an ISalesTax.
        ISalesTax tax1 = transaction.SalesTax_Create() as ISalesTax;
        tax1.Percentage = 5;
        tax1.ID = 1;

        ISalesTax tax2 = transaction.SalesTax_Create() as ISalesTax;
        tax2.Percentage = 7;
        tax2.ID = 2;

        ISalesTax tax3 = transaction.SalesTax_Create() as ISalesTax;
        tax3.Percentage = 10;
        tax3.ID = 3;

        return new ObservableCollection<ISalesTax> {tax1, tax2, tax3};
      }
      return null;
    }

    /// <summary>
    /// Runs the tax setup, then always returns a new empty collection.
    /// </summary>
    public  static ObservableCollection<IItem> CreateTestItemCollection(int purchaseHistoryTransNumber)
    {
      CreateTestSystemSalesTaxes();
      return new ObservableCollection<IItem>();
    }
  }
}
