/*
 * Declares SetUOM for unit choices, a set-only EntryTypes list, and a get-only currentEntryType.
 */
using System.Collections.Generic;
using MELDADEX.Central.Models;

namespace MELDADEX.Central.Manager.ViewModels
{
    public interface ISupplierDiscountAddDetailViewModel
    {
        void SetUOM(IEnumerable<IdAndName> uoms);
        IdAndName[] EntryTypes { set; }
        IdAndName currentEntryType { get; }
    }
}
