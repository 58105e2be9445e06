/*
 * Declares the matrix item detail contract. It has read-write item fields and selected ids for
 * tax, department, category, barcode and supplier, each paired with an IdAndName array of choices.
 * It also holds dimension data with a count, component and quantity DataSets, and stores. Its
 * methods set captions, load and read store taxes, highlight duplicates, prepare sub-descriptions
 * asynchronously, and check a store against the current store groups. It exposes an Infragistics
 * UltraComboEditor directly, so implementers depend on that control library.
 */
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using Infragistics.Win.UltraWinEditors;
using MELDADEX.Central.Models;

namespace MELDADEX.Central.Manager.ViewModels
{
    public interface IMatrixItemDetailViewModel
    {
        string ItemLookupCode { get; set; }
        string SubDescription1 { get; set; }
        string SubDescription2 { get; set; }
        string SubDescription3 { get; set; }
        string Notes { get; set; }
        decimal Price { get; set; }
        decimal Cost { get; set; }
        int TaxID { get; set; }
        IdAndName[] Taxes { get; set; }
        int DepartmentID { get; set; }
        IdAndName[] Departments { get; set; }
        int CategoryID { get; set; }
        IdAndName[] Categories { get; set; }
        int BarcodeID { get; set; }
        IdAndName[] Barcodes { get; set; }
        int SupplierID { get; set; }
        IdAndName[] Suppliers { get; set; }
        string Description { get; set; }
        IDimensionData[] Dimensions { get; set; }
        /// <summary>
        /// DimensionsCount is set separately from Dimensions, so nothing in the contract keeps it
        /// equal to Dimensions.Length.
        /// </summary>
        int DimensionsCount { get; set; }
        DataSet DimComponent { get; set; }
        DataSet QuantitView { get; set; }
        IdAndName[] Stores { get;  set; }
        /// <summary>
        /// This method returns a Task. IStoreTaxTabStandardItemDetailViewModel declares a void
        /// SetStoreTax with the same parameters, and C# cannot overload by return type alone. A
        /// class that implements both interfaces therefore has to implement one of them explicitly.
        /// </summary>
        Task SetStoreTax(DataSet itemTaxes, IdAndName[] allItemTaxes);
        DataSet GetStoreTax { get; }
        void SetCaptions(IEnumerable<CustomCaptionModel> captions);
        UltraComboEditor cmbDisplayQty { get; }
        void HighlightDuplicateComponents(IEnumerable<string> distinctComponents);
        void HighlightDuplicateDimensionOfComponents();
        Task PrepareSubDescriptionsAsync(bool canShowPreiouslyDefinedSubDescriptions);
        bool IsValidStoreFromCurrentStoreGroups(int storeid);
    }
}
