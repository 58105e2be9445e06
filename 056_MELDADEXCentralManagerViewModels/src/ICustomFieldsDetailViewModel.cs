/*
 * Declares a style number and a caption, plus three settable DataSets named for items, suppliers
 * and customers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.Manager.ViewModels.Enums;

namespace MELDADEX.Central.Manager.ViewModels
{
    /// <summary>
    /// TODO
    /// </summary>
    public interface ICustomFieldsDetailViewModel
    {
        int Style { get; set; }
        string Caption { get; set; }
        DataSet _Item { get; set; }
        DataSet _Supplier { get; set; }
        DataSet _Customer { get; set; }
    }
}
