/*
 * Describes an item: alias, description, lookup code, type, and the IDs of the department and
 * category it belongs to. Scalar setters store and notify only when a value changes, and the clone
 * methods copy those seven values. Department and Category are read-only bindings that lazily
 * resolve the IDs into DepartmentModel and CategoryModel objects. They use factories that the
 * class fetches from ModelHelper on first use and then caches.
 */
#region Using Declarations

using System;
using System.Linq;
using System.ComponentModel.DataAnnotations;

using Telerik.Windows.Controls;

using SelneRia.Loyalty.Common.Factories;
using SelneRia.CustomExtension.Framework.Data;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.Loyalty.Common.Models;

#endregion // Using Declarations



namespace SelneRia.Loyalty.Common.PosModels
{
    /// <summary>
    /// ItemModel
    /// </summary>
    public class ItemModel : ModelBase
    {
        #region Property Names

        public const string AliasProperty = "Alias";

        public const string DescriptionProperty = "Description";

        public const string IDProperty = "ID";

        public const string ItemLookupCodeProperty = "ItemLookupCode";

        public const string DepartmentIDProperty = "DepartmentID";

        public const string CategoryIDProperty = "CategoryID";

        public const string ItemTypeProperty = "ItemType";

        #endregion // Property Names

        #region Fields


        private string alias;
        private string description;
        private int iD;
        private string itemLookupCode;
        private int departmentID;
        private int categoryID;
        private ItemType itemType;
        /// <summary>
        /// Cache fields for the lazy factory and model lookups; OnClone and OnCloneFrom do not copy
        /// them, so a clone resolves its own Department and Category on first read.
        /// </summary>
        private DepartmentFactory departmentFactory;
        private DepartmentModel department;
        private CategoryFactory categoryFactory;
        private CategoryModel category;

        #endregion // Fields

        #region Properties

        public string Alias
        {
            get { return alias; }
            set {
                if (alias != value)
                {
                    alias = value;
                    OnPropertyChanged(AliasProperty);
                }
            }
        }

        public string Description
        {
            get { return description; }
            set {
                if (description != value)
                {
                    description = value;
                    OnPropertyChanged(DescriptionProperty);
                }
            }
        }

        [Key]
        public int ID
        {
            get { return iD; }
            set {
                if (iD != value)
                {
                    iD = value;
                    OnPropertyChanged(IDProperty);
                }
            }
        }

        public string ItemLookupCode
        {
            get { return itemLookupCode; }
            set {
                if (itemLookupCode != value)
                {
                    itemLookupCode = value;
                    OnPropertyChanged(ItemLookupCodeProperty);
                }
            }
        }

        public int DepartmentID
        {
            get { return departmentID; }
            set {
                if (departmentID != value)
                {
                    departmentID = value;
                    OnPropertyChanged(DepartmentIDProperty);
                }
            }
        }

        public int CategoryID
        {
            get { return categoryID; }
            set {
                if (categoryID != value)
                {
                    categoryID = value;
                    OnPropertyChanged(CategoryIDProperty);
                }
            }
        }

        public ItemType ItemType
        {
            get { return itemType; }
            set {
                if (itemType != value)
                {
                    itemType = value;
                    OnPropertyChanged(ItemTypeProperty);
                }
            }
        }

        #endregion // Properties

        #region IModel Overrides

        /// <summary>
        /// Implementation for cloning 
        /// </summary>
        protected override IModel OnClone()
        {
            return new ItemModel()
            {
                Alias = this.Alias,
                Description = this.Description,
                ID = this.ID,
                ItemLookupCode = this.ItemLookupCode,
                DepartmentID = this.DepartmentID,
                CategoryID = this.CategoryID,
                ItemType = this.ItemType,
            };
        }

        /// <summary>
        /// Implementation for cloning from a specified source object
        /// </summary>
        protected override void OnCloneFrom(IModel source)
        {
            // Accepts ItemModel or a subclass; other types throw a general Exception naming the
            // type, and a null source throws NullReferenceException from GetType().
            var sourceT = source as ItemModel;
            if (sourceT == null)
            {
                throw new Exception(String.Format("Cannot clone from \"{0}\"", source.GetType().Name));
            }
            
            this.Alias = sourceT.Alias;
            this.Description = sourceT.Description;
            this.ID = sourceT.ID;
            this.ItemLookupCode = sourceT.ItemLookupCode;
            this.DepartmentID = sourceT.DepartmentID;
            this.CategoryID = sourceT.CategoryID;
            this.ItemType = sourceT.ItemType;
        }

        #endregion // IModel Overrides

        #region Data Binding Properties

        public DepartmentModel Department
        {
            get
            {
                // The lookup runs only while nothing is cached and no error is recorded under
                // "DepartmentCode"; while that error exists and nothing is cached, the getter
                // returns null without querying.
                if (department == null && !HasError("DepartmentCode"))
                {
                    // A null result is not remembered, so each later read with nothing cached
                    // queries again; e.g. DepartmentID 7 with no match repeats
                    // GetSpecificItemByKey(7) on every read.
                    department = DepartmentFactory.GetSpecificItemByKey(DepartmentID);
                }

                return department;
            }
        }

        public CategoryModel Category
        {
            get
            {
                // Same pattern as Department, keyed on CategoryID and gated by an error recorded
                // under "CategoryCode".
                if (category == null && !HasError("CategoryCode"))
                {
                    category = CategoryFactory.GetSpecificItemByKey(CategoryID);
                }

                return category;
            }
        }

        #endregion // Data Binding Properties

        #region Factories

        /// <summary>
        /// This factory comes from ModelHelper.GetFactory&lt;DepartmentModel&gt;(), not from this
        /// item's own Factory, and is cached after the first non-null cast.
        /// </summary>
        protected DepartmentFactory DepartmentFactory
        {
            get
            {
                if (departmentFactory == null)
                {
                    // If GetFactory returns null or a different type, the as-cast gives null,
                    // nothing is cached and the next access tries again; Department would then
                    // throw NullReferenceException on GetSpecificItemByKey.
                    departmentFactory = ModelHelper.GetFactory<DepartmentModel>() as DepartmentFactory;
                }

                return departmentFactory;
            }
        }

        protected CategoryFactory CategoryFactory
        {
            get
            {
                if (categoryFactory == null)
                {
                    // Resolved the same way for CategoryModel; the Category getter needs it to be
                    // non-null.
                    categoryFactory = ModelHelper.GetFactory<CategoryModel>() as CategoryFactory;
                }

                return categoryFactory;
            }
        }

        #endregion // Factories
    }
}
