/*
 * Declares the editable fields of a charge record: codes, descriptions, tax group and item tax,
 * priority, assignment, an inactive flag and a last-updated time.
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
    public interface IChargesDetailViewModel
    {
        DateTime LastUpdated { get; set; }
        string Code { get; set; }
        string ExtCode { get; set; }
        string Description { get; set; }
        string ExtendedDescription { get; set; }
        int TaxGroupID { get; set; }
        /// <summary>
        /// Held as IdAndName pairs, while TaxGroupID stores a single ID.
        /// </summary>
        IdAndName[] ItemTax { get; set; }
        int Priority { get; set; }
        int Assignment { get; set; }
        bool Inactive { get; set; }
    }
}
