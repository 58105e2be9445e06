/*
 * Declares the item screen's general tab: the item's codes and descriptions, and its type,
 * department, category and barcode. Each of those four has a selected value and an id-and-name
 * list to choose from. It also holds price, cost and profit margin, group memberships, language
 * and style, and two setup calls: SetCaptions takes custom captions and
 * PrepareSubDescriptionsAsync readies the sub-description fields.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;

namespace MELDADEX.Central.Manager.ViewModels
{
    /// <summary>
    /// The general tab of the item screen: codes, descriptions, type, department, category,
    /// barcode, price and cost.
    /// </summary>
    public interface IGeneralTabStandardItemDetailViewModel
    {
        string FormTitle { get; set; }
        string ItemLookupCode { get; set; }
        string Description { get; set; }
        string SubDescription1 { get; set; }
        string SubDescription2 { get; set; }
        string SubDescription3 { get; set; }
        string ExtendedDescription { get; set; }
        ItemType ItemType { get; set; }
        IdAndName[] ItemTypes { get; set; }
        int DepartmentID { get; set; }
        IdAndName[] Departments { get; set; }
        int CategoryID { get; set; }
        IdAndName[] Categories { get; set; }
        int BarcodeID { get; set; }
        IdAndName[] Barcodes { get; set; }
        decimal Price { get; set; }
        decimal Cost { get; set; }
        /// <summary>
        /// Nullable, so the margin can be left unset, unlike Price and Cost which always hold a
        /// value.
        /// </summary>
        double? ProfitMargin { get; set; }
        ItemTypeAndCode[] MemberOf { get; set; }
        void SetCaptions(IEnumerable<CustomCaptionModel> captions);
        /// <summary>
        /// The flag decides whether previously defined sub-descriptions may be offered.
        /// </summary>
        Task PrepareSubDescriptionsAsync(bool canShowPreiouslyDefinedSubDescriptions);
        int CurrItemID { get; set; }
        int LanguageID { get; set; }
        IdAndName[] Languages { get; set; }
        string MultiLanguage { get; set; }
        int StyleID { get; set; }
    }
}
