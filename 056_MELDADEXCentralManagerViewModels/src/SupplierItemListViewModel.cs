using System;
using System.Collections.Generic;
namespace MELDADEX.Central.Manager.ViewModels
{
    /// <summary>
    /// An item of a supplier as the supplier item list shows it.
    /// </summary>
    public class SupplierItemListViewModel : MELDADEX.Central.Models.SupplierItemModel
    {
    }
}
