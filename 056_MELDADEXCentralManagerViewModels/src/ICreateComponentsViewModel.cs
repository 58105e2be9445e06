/*
 * Declares the inputs and previews for building component codes. These are a Saperater text with
 * its checkSaperater flag, three DataTables each for lookup parts and description parts, the two
 * preview strings and DiamensionCount.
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
    public interface ICreateComponentsViewModel
    {
        string Saperater { get; set; }
        bool checkSaperater { get; set; }
        DataTable Lookup1 { get; set; }
        DataTable Lookup2 { get; set; }
        DataTable Lookup3 { get; set; }
        DataTable Description1 { get; set; }
        DataTable Description2 { get; set; }
        DataTable Description3 { get; set; }
        string lookupPreview { get; set; }
        string descPreview { get; set; }
        int DiamensionCount { get; set; }
    }
}
