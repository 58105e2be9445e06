/*
 * Sets up the discount list grid so that only the description is visible, and opens a modal
 * discount detail dialog for add and edit. Initialize stores the owner form and controller that
 * the dialog needs, so it must run first. Unlike the other interface members, it is implemented
 * publicly.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTree;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.Services;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinUI.Forms.Layout;

namespace MELDADEX.Central.Manager.WinUI.SubViewManagers
{
	public sealed class DiscountsGridSubViewManager : IGridSubViewManger
	{
		private Form _parentForm;
		private IGridController _manipulator;

		public void Initialize(Form parentForm, IGridController controll)
		{
            _parentForm = parentForm;
			_manipulator = controll;
		}

		Task IGridSubViewManger.OnListGridInitializeLayoutAsync(UltraGridLayout layout)
		{
			// Header clicks sort on multiple columns, and all columns resize to fit the grid
			// width.
			layout.Override.HeaderClickAction = HeaderClickAction.SortMulti;
			layout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
			foreach (var column in layout.Bands[0].Columns)
			{
				switch (column.Key)
				{
					// ID is hidden and kept out of the chooser, though EditRecord still reads it
					// from the row data.
					case "ID":
						column.ExcludeFromColumnChooser = ExcludeFromColumnChooser.True;
						column.Hidden = true;
						break;
					case "Description":
						column.Header.Caption = AppResource.LBL_GENERAL_DESCRIPTION;
						break;
					// Unlisted columns are hidden but, unlike ID, stay in the column chooser.
					default:
						column.Hidden = true;
						break;
				}
			}
			return Task.FromResult(0);
		}

		public rrListLayout GetGridLayout()
		{
			// No predefined layout is supplied for discounts.
			return null;
		}

		private void OpenAddOrEditDiscountForm(int id)
		{
			var discDetailform = new DiscountDetailForm(_manipulator.GenerateDataContextForRowWithId(id));
			discDetailform.Owner = _parentForm;
			discDetailform.ShowDialog();
	}

		void IGridSubViewManger.AddRecord()
	{
		// Id 0 refers to no existing discount row, unlike the ID read in EditRecord.
		OpenAddOrEditDiscountForm(0);
	}


        void IGridSubViewManger.CopyRecord(IDictionary<string, object> rowData)
		{
			MessageBox.Show("Copying discount hasn't been implemented yet");
		}

		void IGridSubViewManger.EditRecord(IDictionary<string, object> rowData)
		{
			// ID must hold a boxed int for this cast to succeed.
			OpenAddOrEditDiscountForm((int)rowData["ID"]);
		}

        public void DeleteRecord(IDictionary<string, object> rowData)
        {
            throw new NotImplementedException();
        }
    }
}
