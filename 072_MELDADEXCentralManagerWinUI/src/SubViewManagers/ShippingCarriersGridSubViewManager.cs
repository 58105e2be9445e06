/*
 * Configures the shipping carrier list grid and opens a modal ShippingCarrierDetailForm to add or
 * edit a carrier. Every member except GetGridLayout and DeleteRecord is an explicit
 * IGridSubViewManger implementation, callable only through the interface. Initialize must run
 * before AddRecord or EditRecord, which both go through OpenAddOrEditForm. In the layout only Name
 * starts visible; the other known columns get captions but start hidden.
 */
using Infragistics.Win.UltraWinGrid;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models;
using MELDADEX.Central.Manager.WinUI.Forms;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;

using ExcludeFromColumnChooser = Infragistics.Win.UltraWinGrid.ExcludeFromColumnChooser;
using MELDADEX.Central.Manager.WinUI.Forms.Layout;

namespace MELDADEX.Central.Manager.WinUI.SubViewManagers
{
    public sealed class ShippingCarriersGridSubViewManager : IGridSubViewManger
    {
        private Form _parentForm;
        private IGridController _controller;

        #region IGridSubViewManipulator

        #region Initialization Functions

        void IGridSubViewManger.Initialize(Form parentForm, IGridController controller)
        {
            _parentForm = parentForm;
            _controller = controller;
        }

        Task IGridSubViewManger.OnListGridInitializeLayoutAsync(UltraGridLayout layout)
        {

            // Only the first band is configured. Code, LastUpdated and the three URL columns are
            // hidden but keep their captions and stay in the column chooser, so a user who shows
            // them sees localized headers. ID alone is removed from the chooser.
            foreach (var col in layout.Bands[0].Columns)
            {
                switch (col.Key)
                {
                    case ShippingCarrierModel.Property.ID:
                        col.ExcludeFromColumnChooser = ExcludeFromColumnChooser.True;
                        col.Hidden = true;
                        break;
                    case ShippingCarrierModel.Property.Name:
                        col.Header.Caption = AppResource.FRM_SELECT_NAME;
                        break;
                    case ShippingCarrierModel.Property.Code:
                        col.Header.Caption = AppResource.COL_CAP_CODE;
                        col.Hidden = true;
                        break;
                    case ShippingCarrierModel.Property.LastUpdated:
                        col.Header.Caption = AppResource.LOTMATRIX_PREV_LASTUPDATE;
                        col.Hidden = true;
                        break;
                    case ShippingCarrierModel.Property.ShippingURL:
                        col.Header.Caption = CentralResource.LBL_SHIPPING_URL;
                        col.Hidden = true;
                        break;
                    case ShippingCarrierModel.Property.TrackingURL:
                        col.Header.Caption = CentralResource.LBL_TRACKING_URL;
                        col.Hidden = true;
                        break;
                    case ShippingCarrierModel.Property.URL:
                        col.Header.Caption = AppResource.COL_URL;
                        col.Hidden = true;
                        break;
                    // Unknown columns are hidden with no caption but are not excluded from the
                    // column chooser.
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
            // Unboxes the ID cell to int, so a null or differently typed value throws.
            OpenAddOrEditForm((int)rowData[ShippingCarrierModel.Property.ID]);
        }

        void IGridSubViewManger.CopyRecord(IDictionary<string, object> rowData)
        {
            MessageBox.Show("Copying Shipping Carrier hasn't been implemented yet");
        }

        void IGridSubViewManger.AddRecord()
        {
            OpenAddOrEditForm(0);
        }

        public void DeleteRecord(IDictionary<string, object> rowData)
        {
            throw new NotImplementedException();
        }

        #endregion

        #endregion

        #region Private functions

        /// <summary>
        /// AddRecord passes 0 and EditRecord passes the row's ID. ShowDialog keeps the dialog modal
        /// over the parent form until it closes, and the result is not read.
        /// </summary>
        private void OpenAddOrEditForm(int id)
        {
            DetailContext model = _controller.GenerateDataContextForRowWithId(id, false);

            var shippingCarrierForm = new ShippingCarrierDetailForm(model) { Owner = _parentForm };

            shippingCarrierForm.ShowDialog();

        }

        #endregion
    }
}
