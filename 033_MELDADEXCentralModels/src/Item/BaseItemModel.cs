/*
 * Item record with change notification. Every setter on a backing field compares the incoming
 * value with the stored one and calls the inherited NotifyPropertyChanged only when they differ,
 * so reassigning the same value raises nothing. AvailableQuantity has no field and is computed on
 * each read from Quantity and QuantityCommitted, so the setters of those two inputs also raise a
 * notification for it. The five DB timestamp properties are auto-properties and raise no
 * notification. ItemLookupCode, not ID, carries the [Key] attribute.
 */
using System;
using System.ComponentModel.DataAnnotations;
using MELDADEX.Central.Models.Enums;

namespace MELDADEX.Central.Models.Item
{
    public class BaseItemModel : SynchronizableModel
    {
        #region Fields

        /// <summary>
        /// The @ is C#'s verbatim-identifier prefix; the field is named alias, and the property
        /// reads and writes it like any other field.
        /// </summary>
        private string @alias;
        private string categoryCode;
        private string categoryName;
        private string departmentCode;
        private string departmentName;
        private string description;
        private int id;
        private bool inactive;
        private string itemLookupCode;
        private ItemType itemType;
        private decimal price;
        private double quantity;
        private decimal cost;
        private double quantityCommitted;
        private int tenderID;
        #endregion

        public string Alias
        {
            get { return @alias; }
            set
            {
                // Strings compare by value here, so assigning an equal string held in another
                // instance raises no event. Going from null to null also raises nothing, while
                // going from null to an empty string does.
                if (@alias != value)
                {
                    @alias = value;
                    NotifyPropertyChanged("Alias");
                }
            }
        }

        public double AvailableQuantity
        {
            // Rounding to 8 decimal places strips noise from the double subtraction: 0.3 - 0.1
            // gives 0.19999999999999998 and is returned as 0.2. There is no clamp, so with
            // Quantity 2 and QuantityCommitted 5 the result is -3.
            get { return Math.Round(Quantity - QuantityCommitted, 8); }
        }

        public string CategoryCode
        {
            get { return categoryCode; }
            set
            {
                if (categoryCode != value)
                {
                    categoryCode = value;
                    NotifyPropertyChanged("CategoryCode");
                }
            }
        }

        public string CategoryName
        {
            get { return categoryName; }
            set
            {
                if (categoryName != value)
                {
                    categoryName = value;
                    NotifyPropertyChanged("CategoryName");
                }
            }
        }

        public string DepartmentCode
        {
            get { return departmentCode; }
            set
            {
                if (departmentCode != value)
                {
                    departmentCode = value;
                    NotifyPropertyChanged("DepartmentCode");
                }
            }
        }

        public string DepartmentName
        {
            get { return departmentName; }
            set
            {
                if (departmentName != value)
                {
                    departmentName = value;
                    NotifyPropertyChanged("DepartmentName");
                }
            }
        }

        public string Description
        {
            get { return description; }
            set
            {
                if (description != value)
                {
                    description = value;
                    NotifyPropertyChanged("Description");
                }
            }
        }

        public int ID
        {
            get { return id; }
            set
            {
                if (id != value)
                {
                    id = value;
                    NotifyPropertyChanged("ID");
                }
            }
        }

        public bool Inactive
        {
            get { return inactive; }
            set
            {
                if (inactive != value)
                {
                    inactive = value;
                    NotifyPropertyChanged("Inactive");
                }
            }
        }

        /// <summary>
        /// [Key] sits on ItemLookupCode, so annotation-driven consumers identify an item by this
        /// string; ID is an ordinary notifying property.
        /// </summary>
        [Key]
        public string ItemLookupCode
        {
            get { return itemLookupCode; }
            set
            {
                if (itemLookupCode != value)
                {
                    itemLookupCode = value;
                    NotifyPropertyChanged("ItemLookupCode");
                }
            }
        }

        public ItemType ItemType
        {
            get
            {
                return itemType;
            }
            set
            {
                if (itemType != value)
                {
                    itemType = value;
                    NotifyPropertyChanged("ItemType");
                }
            }
        }

        public decimal Price
        {
            get { return price; }
            set
            {
                // Decimal comparison is exact and ignores scale, so 1.0m and 1.00m count as equal
                // and raise nothing.
                if (price != value)
                {
                    price = value;
                    NotifyPropertyChanged("Price");
                }
            }
        }

        public double Quantity
        {
            get { return quantity; }
            set
            {
                // Double comparison is exact, and NaN never equals itself, so assigning NaN again
                // still passes this check and notifies each time.
                if (quantity != value)
                {
                    quantity = value;
                    NotifyPropertyChanged("Quantity");
                    // AvailableQuantity depends on this value but has no setter of its own, so
                    // without this second call bound views would keep showing the old available
                    // figure. Both notifications fire after the field is updated, so a listener
                    // that reads AvailableQuantity sees the new result.
                    NotifyPropertyChanged("AvailableQuantity");
                }
            }
        }

        public decimal Cost
        {
            get { return cost; }
            set
            {
                if (cost != value)
                {
                    cost = value;
                    NotifyPropertyChanged("Cost");
                }
            }
        }

        public double QuantityCommitted
        {
            get { return quantityCommitted; }
            set
            {
                if (quantityCommitted != value)
                {
                    quantityCommitted = value;
                    NotifyPropertyChanged("QuantityCommitted");
                    // AvailableQuantity is derived from this value as well as from Quantity: with
                    // Quantity 10, changing this from 3 to 4 moves it from 7 to 6.
                    NotifyPropertyChanged("AvailableQuantity");
                }
            }
        }

        public int TenderID
        {
            get { return tenderID; }
            set
            {
                if (tenderID != value)
                {
                    tenderID = value;
                    NotifyPropertyChanged("TenderID");
                }
            }
        }

        /// <summary>
        /// The timestamp auto-properties bypass NotifyPropertyChanged, so assigning them never
        /// raises a change event.
        /// </summary>
        public ulong DBTimeStamp
        {
            get;
            set;
        }

        public ulong CategoryDBTimeStamp
        {
            get;
            set;
        }

        public ulong ClassDBTimeStamp
        {
            get;
            set;
        }

        public ulong DepartmentDBTimeStamp
        {
            get;
            set;
        }

        public ulong AliasDBTimeStamp
        {
            get;
            set;
        }
    }
}
