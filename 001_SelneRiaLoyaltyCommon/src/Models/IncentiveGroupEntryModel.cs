/*
 * Represents one entry of an incentive group, which points either at an item by lookup code or at
 * a department, optionally narrowed to a category. The Item, Department and Category properties
 * look up their models on first read through factories obtained from ModelHelper, and keep the
 * result. OnPropertyChanged throws away a kept model whenever its code changes and raises a change
 * for the derived property as well. Validation requires an item lookup code or a department code,
 * and the parent group is looked up from IncentiveGroupID through the entry's own factory.
 */
namespace SelneRia.Loyalty.Common.Models
{
    using System;
    using System.ComponentModel.DataAnnotations;

    using SelneRia.Loyalty.Common.Factories;
    using SelneRia.CustomExtension.Framework.Data;
    using SelneRia.Loyalty.Common.PosModels;
    using SelneRia.Loyalty.Common.Validations;

    public class IncentiveGroupEntryModel : LeafModelBase<IncentiveGroupModel>
    {
				/// <summary>
				/// Yields null when the assigned Factory is some other type, and OnGetParent would
				/// then fail.
				/// </summary>
				protected IncentiveGroupEntryFactory IncentiveGroupEntryFactory { get { return Factory as IncentiveGroupEntryFactory; } }
        public const string IdProperty = "ID";
        public const string IncentiveGroupIDProperty = "IncentiveGroupID";
        public const string ItemLookupCodeProperty = "ItemLookupCode";
        public const string DepartmentCodeProperty = "DepartmentCode";
        public const string CategoryCodeProperty = "CategoryCode";

				private ItemFactory itemFactory;
				
				private DepartmentFactory departmentFactory;
				
				private CategoryFactory categoryFactory;

        private Guid id;

        private Guid incentiveGroupId;

        private string itemLookupCode;

        private string deparmentCode;

        private string categoryCode;
				
				/// <summary>
				/// Kept result of the Item lookup; OnPropertyChanged resets it to null when
				/// ItemLookupCode changes.
				/// </summary>
				private ItemModel item;
				
				private DepartmentModel department;

				private CategoryModel category;

				#region Properties

				public ItemModel Item
				{
					get
					{
						// No lookup runs while ItemLookupCode has a validation error, so an
						// invalid code reads as null. If the factory finds nothing, the field
						// stays null and every later read queries again.
						if (!this.HasError(ItemLookupCodeProperty) && this.item == null)
						{
							this.item = ItemFactory.GetItemByItemLookupCode(ItemLookupCode);
						}
						return this.item;
					}
				}
				
				public DepartmentModel Department
				{
					get
					{
						// Same caching rule as Item, keyed on DepartmentCode and cleared when that
						// code changes.
						if (!this.HasError(DepartmentCodeProperty) && this.department == null)
						{
							this.department = DepartmentFactory.GetDepartmentByCode(DepartmentCode);
						}
						return this.department;
					}
				}
				
				public CategoryModel Category
				{
					get
					{
						// Same caching rule as Item, keyed on CategoryCode and cleared when that
						// code changes.
						if (!this.HasError(CategoryCodeProperty) && this.category == null)
						{
							this.category = CategoryFactory.GetCategoryByCode(CategoryCode);
						}
						return this.category;
					}
				}

        [Key]
        public Guid ID
        {
            get { return id; }
            set { if (id != value) { id = value; OnPropertyChanged(IdProperty); } }
        }

        public Guid IncentiveGroupID
        {
            get { return incentiveGroupId; }
            set { if (incentiveGroupId != value) { incentiveGroupId = value; OnPropertyChanged(IncentiveGroupIDProperty); } }
        }

        public string ItemLookupCode
        {
            get { return itemLookupCode; }
            set { if (itemLookupCode != value) { itemLookupCode = value; OnPropertyChanged(ItemLookupCodeProperty); } }
        }

        public string DepartmentCode
        {
            get { return deparmentCode; }
            set { if (deparmentCode != value) { deparmentCode = value; OnPropertyChanged(DepartmentCodeProperty); } }
        }

        public string CategoryCode
        {
            get { return categoryCode; }
            set { if (categoryCode != value) { categoryCode = value; OnPropertyChanged(CategoryCodeProperty); } }
        }
				#endregion

				/// <summary>
				/// The factory is resolved once per instance; the as cast gives null if the
				/// registered factory for ItemModel is not an ItemFactory.
				/// </summary>
				protected ItemFactory ItemFactory
				{
					get
					{
						if (this.itemFactory == null)
						{
							this.itemFactory = ModelHelper.GetFactory<ItemModel>() as ItemFactory;
						}
						return this.itemFactory;
					}
				}

				protected DepartmentFactory DepartmentFactory
				{
					get
					{
						if (this.departmentFactory == null)
						{
							this.departmentFactory = ModelHelper.GetFactory<DepartmentModel>() as DepartmentFactory;
						}
						return this.departmentFactory;
					}
				}

				protected CategoryFactory CategoryFactory
				{
					get
					{
						if (this.categoryFactory == null)
						{
							this.categoryFactory = ModelHelper.GetFactory<CategoryModel>() as CategoryFactory;
						}
						return this.categoryFactory;
					}
				}

				/// <summary>
				/// Display text in priority order: the item code, then department with category,
				/// then department alone. For example, DepartmentCode "D1" and CategoryCode "C2"
				/// give "{ D1 \ C2 }", and "D1" alone gives "{ D1 }".
				/// </summary>
				public override string ToString()
				{
					if (!string.IsNullOrWhiteSpace(this.ItemLookupCode))
					{
						return this.ItemLookupCode;
					}
					if (!string.IsNullOrWhiteSpace(this.CategoryCode))
					{
						return string.Format("{{ {0} \\ {1} }}", this.DepartmentCode, this.CategoryCode);
					}
					if (!string.IsNullOrWhiteSpace(this.DepartmentCode))
					{
						return string.Format("{{ {0} }}", this.DepartmentCode);
					}
					return string.Empty;
				}

				/// <summary>
				/// The base notification runs first, so listeners see the code change before the
				/// derived property change. The nested call for "Item", "Department" or "Category"
				/// comes back through this override but matches none of the branches.
				/// </summary>
				protected override void OnPropertyChanged(string propertyName)
				{
					base.OnPropertyChanged(propertyName);
					if (propertyName == ItemLookupCodeProperty)
					{
						this.item = null;
						OnPropertyChanged("Item");
						return;
					}
					if (propertyName == DepartmentCodeProperty)
					{
						this.department = null;
						OnPropertyChanged("Department");
						return;
					}
					if (propertyName == CategoryCodeProperty)
					{
						this.category = null;
						OnPropertyChanged("Category");

					}
				}

        #region Methods
        /// <summary>
        /// Only the codes and ids are copied; the copy starts with no cached models or factories
        /// and looks them up again on first read.
        /// </summary>
        protected override IModel OnClone()
        {
            return new IncentiveGroupEntryModel
                   {
                       ID = this.ID,
                       ItemLookupCode = this.ItemLookupCode,
                       IncentiveGroupID = this.IncentiveGroupID,
                       DepartmentCode = this.DepartmentCode,
                       CategoryCode = this.CategoryCode
                   };
        }

        protected override void OnCloneFrom(IModel source)
        {
            IncentiveGroupEntryModel lModel = source as IncentiveGroupEntryModel;
            if (lModel == null)
            {
                throw new Exception(string.Format("Cannot clone from \"{0}\"", source.GetType().Name));
            }
            
            #region CloneFrom

            // Assigning through the setters raises change notifications, which also clears this
            // instance's cached Item, Department and Category.
            this.ID = lModel.ID;
            this.ItemLookupCode = lModel.ItemLookupCode;
            this.IncentiveGroupID = lModel.IncentiveGroupID;
            this.DepartmentCode = lModel.DepartmentCode;
            this.CategoryCode = lModel.CategoryCode;
            
            #endregion
        }

        protected override string OnValidate(string propertyName)
        {
					string error = base.OnValidate(propertyName);
					if (!string.IsNullOrWhiteSpace(error))
					{
						return error;
					}
					switch (propertyName)
					{
						// The item-or-department rule is checked under both properties, so the
						// error shows on whichever field is being validated; the format check runs
						// only if that rule passes.
						case ItemLookupCodeProperty: 
							if(string.IsNullOrWhiteSpace(this.DepartmentCode) && string.IsNullOrWhiteSpace(this.ItemLookupCode))
							{
								error = "The entry must have Item Lookup Code or Deparment Code";	
							}
							if(string.IsNullOrWhiteSpace(error))
							{
								error = DataValidationHelper.ValidateItemLookupCode(ItemLookupCode);
							}
							break;
						case DepartmentCodeProperty: 
							if(string.IsNullOrWhiteSpace(this.DepartmentCode) && string.IsNullOrWhiteSpace(this.ItemLookupCode))
							{
								error = "The entry must have Item Lookup Code or Deparment Code";	
							}
							
							if(string.IsNullOrWhiteSpace(error))
							{
								error = DataValidationHelper.ValidateDepartmentCode(DepartmentCode);	
							}
							break;
						// Category is checked on its own format only; it is never required.
						case CategoryCodeProperty:
							error = DataValidationHelper.ValidateCategoryCode(CategoryCode);
							break;
					}
					return error;
        }

				/// <summary>
				/// Resolved from IncentiveGroupID on every call, with no caching here.
				/// </summary>
				protected override IncentiveGroupModel OnGetParent()
				{
					return this.IncentiveGroupEntryFactory.GetParent(this.IncentiveGroupID);
				}
        #endregion
    }
}
