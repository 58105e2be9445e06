/*
 * Contract for the item tab of an ICW detail screen, plus the toolbar members it inherits from
 * IBaseToolbarViewModel. It exposes the item's editable fields alongside IdAndName arrays to
 * choose from. Id properties such as DepartmentID pair with lookup arrays such as Departments, and
 * get-only name properties give text back for display. Write-only members let a controller push
 * labels, enablement and user-field definitions in. The user-field string arrays are only read
 * back out.
 */
using MELDADEX.APP.DB;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using MELDADEX.RMSPOP.Forms;
using MELDADEX.Reports.Core;
using System.Collections.Generic;

namespace MELDADEX.Central.Manager.ViewModels
{
    public interface ItemTabICWDetailViewModel : IBaseToolbarViewModel
    {
        int FormModeID { get; set; }
        string ItemLookupCode { get; set; }
        string Description { get; set; }
        string ExtendedDescription { get; set; }
        string BinLocation { get; set; }
        string SubDescription1 { get; set; }
        string SubDescription2 { get; set; }
        string SubDescription3 { get; set; }
        /// <summary>
        /// There is one IdAndName list for each of the three subdescription strings above, and each
        /// list is set separately.
        /// </summary>
        IdAndName[] SubDescription1_List { get; set; }
        IdAndName[] SubDescription2_List { get; set; }
        IdAndName[] SubDescription3_List { get; set; }
        int DepartmentID { get; set; }
        IdAndName[] Departments { get; set; }
        /// <summary>
        /// This has no setter, so a caller changes DepartmentID and reads the name from here.
        /// </summary>
        string DepartmentName { get; }
        IdAndName[] Categories { get; set; }
        string CategorieName { get; }
        int CategoryID { get; set; }
        int TaxID { get; set; }
        IdAndName[] ItemTax { get; set; }
        /// <summary>
        /// The barcode format is exposed both as an enum and as an integer id, and each has its own
        /// setter.
        /// </summary>
        BarcodeFormat BarcodeFormat { get; set; }
        int BarcodeFormatID { get; set; }
        double Weight { get; set; }
        ItemType ItemType { get; set; }
        int SupplierID { get; set; }
        decimal SupplierCost { get; set; }
        /// <summary>
        /// Costs and prices each come as a pair with a _1 twin of the same decimal type, and both
        /// halves can be set independently.
        /// </summary>
        decimal SupplierCost_1 { get; set; }
        IdAndName[] Suppliers { get; set; }
        string SupplierName { get; }
        decimal Cost { get; set; }
        decimal Cost_1 { get; set; }
        decimal ReplacementCost { get; set; }
        decimal ReplacementCost_1 { get; set; }
        decimal Price { get; set; }
        decimal Price_1 { get; set; }
        decimal PriceA { get; set; }
        decimal PriceA_1 { get; set; }
        decimal PriceB { get; set; }
        decimal PriceB_1 { get; set; }
        decimal PriceC { get; set; }
        decimal PriceC_1 { get; set; }
        IdAndName[] ItemTypes { get; set; }
        IdAndName[] Barcodes { get; set; }
        string ReorderNumber { get; set; }
        int MasterPackQuantity { get; set; }
        int ParentItem { get; set; }
        double ParentQuantity { get; set; }
        double Quantity { get; set; }
        /// <summary>
        /// Unlike the other ids, StoreID is get-only, so this contract cannot change the store.
        /// </summary>
        int StoreID { get; }
        string MatrixLookupCode { get; set; }
        string MatrixDescription { get; set; }
        IdAndName[] MatrixList { get; set; }
        /// <summary>
        /// These flags are write-only, so a controller sets them but cannot read them back.
        /// </summary>
        bool ItemAlias { set; }
        bool MatrixControlsEnable { set; }

        string lblSupplierCost { set; }
        string lblCost { set; }
        /// <summary>
        /// User-field definitions go in through SetUserFields, and values come back as four
        /// get-only string arrays.
        /// </summary>
        List<borUserField> SetUserFields { set; }
        string[] txtUserField { get; }
        string[] numUserField { get; }
        string[] chkUserField { get; }
        string[] lstUserField { get; }
    }
}
