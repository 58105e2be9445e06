/*
 * Declares an item custom property detail view: its name, and an integer type picked from the
 * id-and-name list of property types. It also holds list value text, an inactive flag, and whether
 * the type combo box is enabled.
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
    public interface IItemCustomPropertyDetailsViewModel
    {
        bool Inactive { get; set; }
        IdAndName[] ItemCustomPropertyType { get; set; }
        string ListValue { get; set; }
        string Name { get; set; }
        int Type { get; set; }
        bool TypeComboBoxEnabled { get; set; }
    }
}
