/*
 * Dialog view model that edits a copy of a model of type T. Setting Model keeps the caller's
 * instance and clones it into InternalModel, which the view edits. Save either copies
 * InternalModel back into Model or, in multiple-selection mode, builds one result per selected
 * item into ReturnedModels. Cancel leaves Model unchanged. Save is enabled when there is a
 * selection, or when the copy has changes and no errors.
 */
using SelneRia.CustomExtension.Framework.Data;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace SelneRia.CustomExtension.Framework.MVVM
{
    public abstract class EditorDialogViewModelBase<T> : DialogViewModelBase where T : class, IModel
    {
        /// <summary>
        /// model is the caller's instance, and internalModel is the working copy that the view
        /// binds to.
        /// </summary>
        private T model;
        private T internalModel;

        private List<T> returnedModels;
        private ObservableCollection<object> selectedItems;

        public EditorDialogViewModelBase(IDialogView view)
            :base(view)
        {
        }

        public ObservableCollection<object> SelectedItems
        {
            get
            {
                return selectedItems;
            }
            set 
            {
                if(selectedItems != value)
                {
                    selectedItems = value;
                    OnPropertyChanged("SelectedItems");
                }
            }
        }

        public T Model
        {
            get 
            { 
                return model; 
            }
            set
            {
                if(model != value)
                {
                    model = value;
                    // The value is cloned at once, so Model must not be set to null.
                    InternalModel = Model.Clone() as T;
                    // Subclasses see the new InternalModel in OnModelChanged, before any property
                    // notifications are raised.
                    OnModelChanged();
                    OnPropertyChanged("Model");
                    // IsInsertMode is computed from Model, so it has to be announced whenever
                    // Model changes.
                    OnPropertyChanged("IsInsertMode");
                }
            }
        }

        public T InternalModel
        {
            get
            {
                return internalModel;
            }
            protected set
            {
                if(internalModel != value)
                {
                    internalModel = value;
                    OnPropertyChanged("InternalModel");
                }
            }
        }

        /// <summary>
        /// Created on first use and cleared at the start of every save, so it holds only the
        /// results of the latest save.
        /// </summary>
        public List<T> ReturnedModels
        {
            get
            {
                if (returnedModels == null)
                {
                    returnedModels = new List<T>();
                }
                return returnedModels; 
            }
        }
        

        public bool SupportMultipleSelection
        {
            get;
            set;
        }
        
        public bool IsInsertMode
        {
            get
            {
                // For example, a new model whose Key is null or Guid.Empty counts as an insert. A
                // key of any other type or value counts as an edit, and a null Model throws here.
                return Model.Key == null || Model.Key.Equals(Guid.Empty);
            }
        }

        protected override void OnActive()
        {
            if (InternalModel != null)
            {
                // Errors left on the working copy are cleared each time the dialog is shown.
                InternalModel.ClearErrorStatus();
            }
            base.OnActive();
        }

        protected override void OnExecuteSaveCommand(object parameter)
        {
            ReturnedModels.Clear();
            if (!SupportMultipleSelection)
            {
                // CloneFrom writes the edits into the original instance, so every holder of Model
                // sees them.
                Model.CloneFrom(InternalModel);
            }
            else
            {
                // SelectedItems must be non-null in this mode. Items for which BuildModel returns
                // null are skipped.
                foreach (var item in SelectedItems)
                {
                    T model = BuildModel(item);
                    if (model != null)
                        ReturnedModels.Add(model);
                }
            }

            // The base sets the results and closes the dialog only after ReturnedModels or Model
            // is ready.
            base.OnExecuteSaveCommand(parameter);
        }

        protected override bool OnCanExecuteSaveCommand(object parameter)
        {
            // For example, with no selection, a copy with HasChanged true and no errors enables
            // Save. A non-empty selection enables it even if the copy is unchanged.
            return
                (
                    (
                        SelectedItems != null
                        && SelectedItems.Count > 0
                    )
                    ||
                    (
                        InternalModel != null
                        && InternalModel.HasChanged
                        && !InternalModel.HasError()
                    )
                );
        }

        protected virtual void OnModelChanged()
        {
        }

        protected virtual T BuildModel(object selectedItem)
        {
            // By default every selected item yields a fresh clone of Model, whatever the item is.
            return Model.Clone() as T;
        }
    }
}
