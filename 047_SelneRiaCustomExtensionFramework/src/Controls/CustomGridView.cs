/*
 * Extends RadGridView so that row edits and new rows go through a TransactionModelBase. When a row
 * edit ends, inserted or edited IModel items are passed to the transaction model's InsertModel or
 * UpdateModel. An exception from that call becomes a row error, and for edits the old values are
 * put back. New rows are created by the transaction model from the item type of ItemsSource.
 * Handlers are attached on Loaded and detached on Unloaded. Without a TransactionModel, commits
 * are refused and the adding and edit-end handlers return at once.
 */
using SelneRia.CustomExtension.Framework.Data;
using System;
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace SelneRia.CustomExtension.Framework.Controls
{
    public class CustomGridView : RadGridView
    {
        public static readonly DependencyProperty TransactionModelProperty = DependencyProperty.Register(
            nameof(TransactionModel),
            typeof(TransactionModelBase),
            typeof(CustomGridView));

        public static readonly DependencyProperty IsMultipleSelectionProperty =
            DependencyProperty.Register(nameof(IsMultipleSelection),
                typeof(bool),
                typeof(CustomGridView),
                new PropertyMetadata(false));

        public static readonly DependencyProperty ConfigNameProperty = DependencyProperty.Register(
            nameof(ConfigName),
            typeof(string),
            typeof(CustomGridView),
            new PropertyMetadata(string.Empty));

        static CustomGridView()
        {
            // Points the default style key at this type, so themes look for a CustomGridView style
            // rather than reusing RadGridView's.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CustomGridView), new FrameworkPropertyMetadata(typeof(CustomGridView)));
        }

        public CustomGridView()
        {
            this.Loaded += this.CustomGridView_Loaded;
        }

        /// <summary>
        /// Đối tượng <see cref="Model"/> của đối tượng TransactionModel dùng chung cho hệ thống.
        /// Property này bắt buộc cấu hình để chúng ta có thể thực hiện thao tác Add/Edit/Remove đối tượng Model trong hệ thống một cách an toàn.
        /// </summary>
        public TransactionModelBase TransactionModel
        {
            get => (TransactionModelBase)this.GetValue(TransactionModelProperty);
            set => this.SetValue(TransactionModelProperty, value);
        }

        /// <summary>
        /// Cho phép thao tác chọn lựa nhiều đối tượng.
        /// </summary>
        public bool IsMultipleSelection
        {
            get => (bool)this.GetValue(IsMultipleSelectionProperty);
            set => this.SetValue(IsMultipleSelectionProperty, value);
        }

        public string ConfigName
        {
            get => (string)this.GetValue(ConfigNameProperty);
            set => this.SetValue(ConfigNameProperty, value);
        }

        public override bool CommitRowEdit(GridViewRow gridViewRow)
        {
            // Returning false here means base.CommitRowEdit never runs while no transaction model
            // is set.
            if (this.TransactionModel == null)
            {
                return false;
            }

            var result = base.CommitRowEdit(gridViewRow);
            if (result)
            {
                // Only IModel items are passed to UpdateModel after a successful base commit; any
                // other item is committed by the base grid alone.
                if (gridViewRow.Item is IModel model)
                {
                    this.TransactionModel.UpdateModel(model);
                }
            }

            return result;
        }

        protected override void OnItemsCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsCollectionChanged(sender, e);

            // Only Add actions with at least one new item move the selection, and with several new
            // items the first one is selected. Remove, Reset and other actions leave the selection
            // alone.
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add
                && e.NewItems != null
                && e.NewItems.Count > 0)
            {
                this.SelectedItem = e.NewItems[0];
                this.ScrollIntoView(this.SelectedItem);
            }
        }

        internal void SetupControl()
        {
            // Detaching first means that a later Loaded, for example after the grid is taken out
            // of the tree and put back, does not attach each handler a second time.
            this.TeardownControl();
            this.RowEditEnded += this.CustomGridView_RowEditEnded;
            this.AddingNewDataItem += this.CustomGridView_AddingNewDataItem;
        }

        internal void TeardownControl()
        {
            this.RowEditEnded -= this.CustomGridView_RowEditEnded;
            this.AddingNewDataItem -= this.CustomGridView_AddingNewDataItem;
        }

        private void CustomGridView_Loaded(object sender, RoutedEventArgs e)
        {
            this.Unloaded += this.CustomGridView_Unloaded;
            this.SetupControl();
        }

        private void CustomGridView_Unloaded(object sender, RoutedEventArgs e)
        {
            this.TeardownControl();
        }

        private void CustomGridView_RowEditEnded(object sender, GridViewRowEditEndedEventArgs e)
        {
            if (this.TransactionModel == null)
            {
                return;
            }
            // Only IModel rows are forwarded, and operation types other than Insert and Edit match
            // no case, so nothing happens for them.
            if (e.NewData is IModel model)
            {
                try
                {
                    switch (e.EditOperationType)
                    {
                        case GridViewEditOperationType.Insert:
                            {
                                this.TransactionModel.InsertModel(model);
                                break;
                            }
                        case GridViewEditOperationType.Edit:
                            {
                                this.TransactionModel.UpdateModel(model);
                                break;
                            }
                    }
                }
                catch (Exception ex)
                {
                    // The exception message is shown as a row error. Only edits are rolled back; a
                    // failed insert is left as it is.
                    e.UserDefinedErrors.Add(ex.Message);
                    if (e.EditOperationType == GridViewEditOperationType.Edit)
                    {
                        this.RollBack(model, e.OldValues);
                    }
                }
            }
        }

        private void CustomGridView_AddingNewDataItem(object sender, GridViewAddingNewEventArgs e)
        {
            if (this.TransactionModel == null)
            {
                return;
            }
            var modelType = this.GetCurrentModelType();
            if (modelType != null)
            {
                e.NewObject = this.TransactionModel.GetNewItem(modelType);
            }
            else
            {
                e.Cancel = true;
            }
        }

        private void RollBack(IModel model, System.Collections.Generic.IDictionary<string, object> oldValues)
        {
            // Each old value is written back by reflection to the public property with the same
            // name. Keys with no such property on the model's runtime type are skipped.
            var type = model.GetType();
            foreach (var key in oldValues.Keys)
            {
                System.Reflection.PropertyInfo prop = type.GetProperty(key);
                if (prop != null)
                {
                    prop.SetValue(model, oldValues[key]);
                }
            }
        }

        private Type GetCurrentModelType()
        {
            // Uses the first generic argument of the source's runtime type. For example, an
            // ObservableCollection<Order> gives Order, while an array or another non-generic
            // source gives no arguments and so returns null, which cancels the add.
            if (this.ItemsSource == null)
            {
                return null;
            }
            var types = this.ItemsSource.GetType().GetGenericArguments();
            return types?.Length > 0 ? types[0] : null;
        }
    }
}
