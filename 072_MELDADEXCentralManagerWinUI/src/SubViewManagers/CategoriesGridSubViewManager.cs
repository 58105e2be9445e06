/*
 * Configures the department category list grid and opens a modal category detail form for add,
 * edit and drill-down requests. Most members are explicit interface implementations, so callers
 * reach them through IGridSubViewManger or IGridSubViewManagerV2 and not through the class.
 * Initialize must run before any form opens, since the forms take their data context from the
 * stored controller. Drill-down differs from editing: it checks the category access right first
 * and builds the context from the controller's data set instead of from a grid row.
 */
namespace MELDADEX.Central.Manager.WinUI.SubViewManagers
{
    using Central.Manager.WinUI.Forms.Layout;
    using Helper;
    using Infragistics.Shared;
    using Infragistics.Win.UltraWinGrid;
    using Interfaces.Data.Sercurity;
    using IoC;
    using MELDADEX.APP.Common;
    using MELDADEX.APP.Resources;
    using Forms;
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using ViewManagers;
    using ViewModels;
    using ResAppText = MELDADEX.APP.Resources.ResAppText;

    public sealed class CategoriesGridSubViewManager : IGridSubViewManger, IGridSubViewManagerV2
    {
        #region Fields

        private Form _parentForm;
        private IGridController _controller;

        #endregion Fields


        #region Methods

        void IGridSubViewManger.Initialize(Form parentForm, IGridController controller)
        {
            _parentForm = parentForm;
            _controller = controller;
        }

        Task IGridSubViewManger.OnListGridInitializeLayoutAsync(UltraGridLayout layout)
        {
            // There is no default case, so columns other than the five named keep whatever
            // visibility and caption they already had. ID and DepartmentID are hidden and kept out
            // of the column chooser.
            foreach (var col in layout.Bands[0].Columns)
            {
                switch (col.Key)
                {
                    case "ID":
                        col.ExcludeFromColumnChooser = ExcludeFromColumnChooser.True;
                        col.Hidden = true;
                        break;

                    case "DepartmentID":
                        col.ExcludeFromColumnChooser = ExcludeFromColumnChooser.True;
                        col.Hidden = true;
                        break;

                    case "Name":
                        col.Header.Caption = AppResource.LBL_PROPERTYNAME;
                        break;

                    case "Code":
                        col.Header.Caption = AppResource.COL_CAP_CODE;
                        break;

                    case "DepartmentName":
                        col.Header.Caption = AppResource.LBL_DEPARTMENTNAME;
                        break;
                }
            }

            return Task.FromResult(0);
        }

        public rrListLayout GetGridLayout()
        {
            rrListLayout resultLayout = new rrListLayout();
            rrGridBand targetBand = resultLayout.AddBand();
            targetBand.AddColumn("HQID", 100, false, false, false);
            targetBand.AddColumn("ID", 100, false, false, false);
            targetBand.AddColumn("DepartmentID", 100, false, false, false);
            targetBand.AddColumn("Code", 200, true, false, false);
            targetBand.AddColumn("Name", 200, true, false, false);
            return resultLayout;
        }

        void IGridSubViewManger.EditRecord(IDictionary<string, object> rowData)
        {
            // The unboxing cast requires the ID to be boxed as an int; other numeric types throw.
            OpenAddOrEditCategoryForm((int)rowData["ID"]);
        }

        void IGridSubViewManger.CopyRecord(IDictionary<string, object> rowData)
        {
            MessageBox.Show("Copying category hasn't been implemented yet");
        }

        void IGridSubViewManger.AddRecord()
        {
            OpenAddOrEditCategoryForm(0);
        }

        public void DeleteRecord(IDictionary<string, object> rowData)
        {
        }

        /// <summary>
        /// Both branches show the form modally with the list form as owner, so the call returns
        /// only after the form closes. The data-set branch throws unless the controller also
        /// implements IGridMainpulatorCustom, and both branches require the context to be a
        /// ChildDetailContext.
        /// </summary>
        private void OpenAddOrEditCategoryForm(int id, bool useDataSet = false)
        {
            if (useDataSet)
            {
                new DepartmentCategoryDetailForm((ChildDetailContext)((IGridMainpulatorCustom)_controller).GenerateDataContextFromDataSet(new KeyValuePair<string, object>("ID", id)))
                {
                    Owner = _parentForm
                }.ShowDialog();
            }
            else
            {
                new DepartmentCategoryDetailForm(
                    (ChildDetailContext)_controller.GenerateDataContextForRowWithId(id))
                {
                    Owner = _parentForm
                }.ShowDialog();
            }
        }

        void IGridSubViewManagerV2.OpenByDrillDown(object field)
        {
            ISecurityManager _securityMgr = ServiceFactory.Default.Resolve<ISecurityManager>();

            // Task.Run moves the async right check onto the thread pool, so its continuations do
            // not need the UI thread, which GetResult blocks while it waits.
            Task<bool> taskGetRight = Task.Run<bool>(async () =>await _securityMgr.HasAccessRightsAsync(ManagerRights.Merchandising.MERCH_CATEGORY));

            bool hasCategoryRight = taskGetRight.GetAwaiter().GetResult();

            // A fixed role ID lets that user open the form even without the category right.
            if (hasCategoryRight || Global.LoggedUser.UserRoleID == -91933321)
            {
                // A field whose text is not an integer is ignored without any message; a null
                // field throws on ToString.
                if (int.TryParse(field.ToString(), out int findingCategoryId))
                {
                    OpenAddOrEditCategoryForm(findingCategoryId, useDataSet: true);
                }
            }
            else
            {
                Dialog.HandleError(ResAppText.ErrorAccessDenied("Category"));
            }
        }

        void IGridSubViewManagerV2.InitialzeRow(UltraGridRow row) { }

        #endregion Methods
    }
}
