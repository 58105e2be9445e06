using MELDADEX.Store.Core.EntityFramework.Enums;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace MELDADEX.Store.Core.EntityFramework.Models
{
    public delegate void ItemModelChangingEventHandler(ItemModel item, string propertyName, CancelEventArgs e);

    public delegate void ItemModelChangedEventHandler(ItemModel item, string propertyName);

    public delegate void ItemModelSavedEventHandler(ItemModel item);

    /// <summary>
    /// A row of dbo.Item; properties map to the columns of the same name. Department, Category and
    /// Kits are filled when they are asked for (RelatedItem), and a Department with no Id is created
    /// when the item is saved.
    /// </summary>
    public partial class ItemModel
    {
        public int Id { get; set; }
        public string ItemLookupCode { get; set; }
        public string Description { get; set; }
        public string SubDescription1 { get; set; }
        public string SubDescription2 { get; set; }
        public string SubDescription3 { get; set; }
        public ItemType ItemType { get; set; }
        public DateTime DateCreated { get; set; }
        public double Quantity { get; set; }
        public decimal Price { get; set; }
        public int? DepartmentId { get; set; }
        public int? CategoryId { get; set; }

        public DepartmentModel Department { get; set; }
        public CategoryModel Category { get; set; }
        public IList<KitModel> Kits { get; set; }

        public event ItemModelChangingEventHandler ItemModelEvent_Changing;
        public event ItemModelChangedEventHandler ItemModelEvent_Changed;
        public event CancelEventHandler ItemModelEvent_Saving;
        public event ItemModelSavedEventHandler ItemModelEvent_Saved;

        /// <summary>
        /// Raises ItemModelEvent_Changing; returns true when a handler cancels the change.
        /// </summary>
        public bool OnItemEvent_Changing(string propertyName)
        {
            var e = new CancelEventArgs();
            ItemModelEvent_Changing?.Invoke(this, propertyName, e);
            return e.Cancel;
        }

        public void OnItemEvent_Changed(string propertyName)
        {
            ItemModelEvent_Changed?.Invoke(this, propertyName);
        }

        /// <summary>
        /// Raises ItemModelEvent_Saving; returns true when a handler cancels the save.
        /// </summary>
        public bool OnItemEvent_Saving()
        {
            var e = new CancelEventArgs();
            ItemModelEvent_Saving?.Invoke(this, e);
            return e.Cancel;
        }

        public void OnItemEvent_Saved()
        {
            ItemModelEvent_Saved?.Invoke(this);
        }
    }
}
