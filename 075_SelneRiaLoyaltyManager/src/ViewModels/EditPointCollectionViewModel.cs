/*
 * Editor dialog view model for editing a CollectionScheduleModel. It reuses AddPointCollectionView
 * as its view, which the parameterless constructor creates and passes to the base class.
 */
using SelneRia.CustomExtension.Framework.MVVM;
using SelneRia.Loyalty.Common.Models;
using SelneRia.Loyalty.Manager.Views;

namespace SelneRia.Loyalty.Manager.ViewModels
{
    public class EditPointCollectionViewModel : EditorDialogViewModelBase<CollectionScheduleModel>
    {
        #region Consutructors

        public EditPointCollectionViewModel()
            :
            this(new AddPointCollectionView())
        {
        }

        public EditPointCollectionViewModel(AddPointCollectionView view)
            :
            base(view)
        {
        }

        #endregion

    }
}
