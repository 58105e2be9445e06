/*
 * Declares a get-only entity name and visible-columns string, plus a read-write sequence of
 * ISGAssignableEntityModel entries.
 */
using System.Collections.Generic;
using MELDADEX.Central.Models;

namespace MELDADEX.Central.Manager.ViewModels
{
    public interface ISGSupportedEntityViewModel
    {
        string EntityName { get; }
        string VisibleColumns { get; }
        IEnumerable<ISGAssignableEntityModel> Entries { get; set; }

    }
}
