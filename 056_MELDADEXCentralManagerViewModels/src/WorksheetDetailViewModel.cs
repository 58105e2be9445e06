/*
 * Contracts a controller uses to drive worksheet screens. They cover a detail view with header
 * fields and three DataSets, optional sales-tax and purchase-order add-ons, a purchase-order
 * header, and the worksheet creation wizard. Every member is declared only, so all behavior lives
 * in the implementing views. The detail and wizard contracts both expose Title and EffectiveDate,
 * but the wizard's versions are get-only.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using System.Xml.Serialization;
using MELDADEX.APP.DB;
using MELDADEX.ProdLicense.Rules;
using MELDADEX.RMSPOP.Forms;
using MELDADEX.APP.Common;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinEditors;
using System.Windows.Forms;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.Models.Item;
using System.Data.SqlClient;

namespace MELDADEX.Central.Manager.ViewModels
{
    public interface IWorksheetDetailViewModel
    {
        string Title { get; set; }
        string Style { get; set; }
        string Reference { get; set; }
        string Status { get; set; }
        DateTime? EffectiveDate { get; set; }
        string Notes { get; set; }
        bool CanApprove { get; set; }

        DataSet Stores { get; set; }
        DataSet Contents { get; set; }
        DataSet History { get; set; }
        /// <summary>
        /// This has no setter, so the sort string comes from the implementation.
        /// </summary>
        string ContentsSort { get; }

        /// <summary>
        /// Returns a Task, so a caller awaits it before relying on the refreshed data.
        /// </summary>
        Task RefreshAfterAddNewRowAsync();

        /// <summary>
        /// This is write-only and separate from the readable CanApprove above.
        /// </summary>
        bool CanApproveWorksheet { set; }

        /// <summary>
        /// Takes the GMROIViewOption to format by, and returns a Task to await.
        /// </summary>
        Task FormatGridData(GMROIViewOption viewOption);
    }
    /// <summary>
    /// Lets a view receive per-store tax data as a DataSet, along with every item tax as IdAndName.
    /// </summary>
    public interface IWorksheetItemsSalesTax
    {
        void SetStoreTax(DataSet ds, IdAndName[] allItemTaxes);
    }

    /// <summary>
    /// Purchase-order extras for a worksheet view: a master reference, the supplier locale id and a
    /// Charges DataSet.
    /// </summary>
    public interface IWorksheetPODetailViewModel
    {

        void SetMasterReference(string masterRef);
        void RefreshCultureForSelectedSupplier(int localeId);
        Task RefreshOrderingGuidanceAsync();
        DataSet Charges { get; set; }
    }


    /// <summary>
    /// In this purchase-order header, Charges is a decimal total, unlike the Charges DataSet in
    /// IWorksheetPODetailViewModel.
    /// </summary>
    public interface IWorksheetHeaderPurchaseOrderViewModel
    {

        string Title { get; set; }

        int WorksheetID { get; set; }

        string PONumber { get; set; }

        DateTime DateCreated { get; set; }

        string To { get; set; }

        string ShipTo { get; set; }

        string Requisitioner { get; set; }

        string ShipVia { get; set; }

        string FOBPoint { get; set; }

        string Terms { get; set; }

        float TaxRate { get; set; }

        string Freight { get; set; }

        DateTime RequiredDate { get; set; }

        string ConfirmingTo { get; set; }

        string Remarks { get; set; }

        string Currency { get; set; }

        double ExchangeRate { get; set; }

        Int32 MasterPOId { get; set; }

        decimal SubTotal { get; set; }

        decimal SalesTax { get; set; }

        decimal Charges { get; set; }
    }

    /// <summary>
    /// PageIndex can be set, while MinPageIndex and MaxPageIndex are get-only.
    /// </summary>
    public interface IWorksheetWizardViewModel
    {
        int PageIndex { get; set; }
        int MinPageIndex { get; }
        int MaxPageIndex { get; }
        WizardFilterType Filter { get; }
        bool CreateWorksheet308PerStore { get; }
        bool ExcludeInactived { get; }
        DateTime? EffectiveDate { get; }
        string Title { get; }
        int style { get; }
        IdAndName[] SelectedStores { get; }
        int[] SelectedFilterIds { get; }
        string SelectedItemFilter { get; }
        /// <summary>
        /// The Set and Initialize methods load stores, filters, matrix items and store groups in,
        /// and the Selected properties read the choices back.
        /// </summary>
        void SetStores(IdAndName[] stores);
        void SetFilterCheckboxes(IdAndName[] departments);
        void FinishWizard(WorksheetWizardState state);
        void SetMatrixItems(ItemClassModel[] itemClassModel);
        int[] SelectedMatrixCompItemsID { get; }
        void SetClearItemsList();
        void InitializeStoreGroups(IEnumerable<EntityStoreGroupModel> storeGroups);
        IEnumerable<string> FilterFields { get; }
    }

}
