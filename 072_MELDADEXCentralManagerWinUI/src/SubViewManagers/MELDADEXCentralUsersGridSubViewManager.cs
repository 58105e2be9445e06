/*
 * Configures the central users list grid and opens a modal HQUserDetailForm to add or edit a user.
 * Initialize, the layout handler, EditRecord, CopyRecord and AddRecord are explicit
 * IGridSubViewManger implementations, reachable only through that interface, while GetGridLayout
 * and DeleteRecord are public. Initialize must run first, because the form helper relies on the
 * stored controller and parent form.
 */
using Infragistics.Win.UltraWinGrid;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinUI.Forms;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;
using Form = System.Windows.Forms.Form;
using ExcludeFromColumnChooser = Infragistics.Win.UltraWinGrid.ExcludeFromColumnChooser;
using MELDADEX.Central.Manager.WinUI.Forms.Layout;

namespace MELDADEX.Central.Manager.WinUI.SubViewManagers
{
    public sealed class MELDADEXCentralUsersGridSubViewManager : IGridSubViewManger
    {
        private Form _parentForm;
        private IGridController _controller;

        #region IDataGridManipulationsService implementations

        #region Initialization Functions

        void IGridSubViewManger.Initialize(Form parentForm, IGridController controller)
        {
            _parentForm = parentForm;
            _controller = controller;
        }

        /// <summary>
        /// The keys ID, Account and UserName are matched as string literals. If the bound property
        /// names change, those columns fall through to the default case and are hidden.
        /// </summary>
        Task IGridSubViewManger.OnListGridInitializeLayoutAsync(UltraGridLayout layout)
        {

            foreach (var col in layout.Bands[0].Columns)
            {
                switch (col.Key)
                {
                    case "ID":
                        col.Hidden = true;
                        col.ExcludeFromColumnChooser = ExcludeFromColumnChooser.True;
                        break;
                    case "Account":
                        col.Header.Caption = AppResource.LBL_USER_ID;
                        break;
                    case "UserName":
                        col.Header.Caption = AppResource.LBL_USER_NAME;
                        break;
                    case CentralUserModel.Property.CentralRoleName:
                        col.Header.Caption = MELDADEX.APP.Resources.CentralResource.LBL_CENTRAL_USER_ROLES;
                        break;
                    default:
                        col.Hidden = true;
                        break;
                }
            }

            return Task.FromResult(0);
        }

        public rrListLayout GetGridLayout()
        {
            return null;
        }
        #endregion

        #region Data Entry Functions

        void IGridSubViewManger.EditRecord(IDictionary<string, object> rowData)
        {
            // The row dictionary must hold an "ID" entry that unboxes to int.
            OpenAddOrEditHQUserForm((int)rowData["ID"]);
        }

        void IGridSubViewManger.CopyRecord(IDictionary<string, object> rowData)
        {
            MessageBox.Show("Copying HQUser hasn't been implemented yet");
        }

        void IGridSubViewManger.AddRecord()
        {
            OpenAddOrEditHQUserForm(0);
        }

        public void DeleteRecord(IDictionary<string, object> rowData)
        {
            throw new NotImplementedException();
        }

        #endregion

        #endregion

        #region Private functions

        /// <summary>
        /// The DetailContext from the controller is cast to CentralUserModel, so this manager works
        /// only with a controller that returns that type for user rows; any other type throws
        /// InvalidCastException. The form is shown modally with the parent form as owner.
        /// </summary>
        private void OpenAddOrEditHQUserForm(int id)
        {
            CentralUserModel model = (CentralUserModel)_controller.GenerateDataContextForRowWithId(id, false);

            var hqUserForm = new HQUserDetailForm(model) { Owner = _parentForm };

            hqUserForm.ShowDialog();

        }

        #endregion

    }
}
