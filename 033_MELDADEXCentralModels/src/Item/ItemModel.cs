using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.Models.Interface;
using MELDADEX.Framework.Attributes;

namespace MELDADEX.Central.Models.Item
{
	/// <summary>
	/// Full item record. Only Quantity has a backing field and raises change notification; every
	/// other property is a plain auto-property.
	/// </summary>
	public class ItemModel : SynchronizableModel, IEntityStoreGroupAssociatedStores, IEqualityComparer<ItemModel>
	{
		double _quantity;

		public bool IsScaleItem { get; set; }

		#region IEntityStoreGroupAssosicatedStores
		[IgnoreField]
		Func<IEnumerable<int>> IEntityStoreGroupAssociatedStores.Stores { get; set; }
		bool IEntityStoreGroupAssociatedStores.IsPrimaryEntity
		{
			get { return true; }
		}

		#endregion

		public string BinLocation { get; set; }
		public decimal BuydownPrice { get; set; }
		public double BuydownQuantity { get; set; }

		public decimal CommissionAmount { get; set; }
		public decimal CommissionMaximum { get; set; }
		public CommissionMode CommissionMode { get; set; }
		public float CommissionPercentProfit { get; set; }
		public float CommissionPercentSale { get; set; }
		public string Description { get; set; }
		public bool FoodStampable { get; set; }
		public int HQID { get; set; }
		public bool ItemNotDiscountable { get; set; }
		[IgnoreField]
		public DateTime? LastReceived { get; set; }
		public DateTime LastUpdated { get; set; }

		public string Notes { get; set; }

		public bool IsInStock
		{
			// Uses the raw difference with no rounding, unlike AvailableQuantity. It is true only
			// when the difference is strictly above zero.
			get { return Quantity - QuantityCommitted > 0; }
		}

		public double QuantityCommitted { get; set; }
		public int SerialNumberCount { get; set; }
		public double TareWeightPercent { get; set; }

		#region IItemModel Members

		[Key]
		public int ID { get; set; }

		[ToStringField(DisplayName = "ILC")]
		public string ItemLookupCode { get; set; }

		public int DepartmentID { get; set; }

		public int CategoryID { get; set; }
		public string ItemMessage { get; set; }
		public int MessageID { get; set; }

		public decimal Price { get; set; }
		public decimal PriceA { get; set; }
		public decimal PriceB { get; set; }
		public decimal PriceC { get; set; }
		public decimal SalePrice { get; set; }

		public DateTime? SaleStartDate { get; set; }

		public DateTime? SaleEndDate { get; set; }

		public int QuantityDiscountID { get; set; }

		public int TaxID { get; set; }

		public ItemType ItemType { get; set; }

		public decimal Cost { get; set; }

		public double Quantity
		{
			get { return _quantity; }
			set
			{
				if (_quantity != value)
				{
					_quantity = value;
					// Unlike BaseItemModel, this raises no AvailableQuantity notification.
					NotifyPropertyChanged("Quantity");
				}
			}
		}

		public double ReorderPoint { get; set; }

		public double RestockLevel { get; set; }

		public double TareWeight { get; set; }

		public int SupplierID { get; set; }

		public int TagAlongItem { get; set; }

		public double TagAlongQuantity { get; set; }

		public int ParentItem { get; set; }

		public double ParentQuantity { get; set; }

		public BarcodeFormat BarcodeFormat { get; set; }

		public decimal PriceLowerBound { get; set; }

		public decimal PriceUpperBound { get; set; }

		public string PictureName { get; set; }

		[IgnoreField]
		public DateTime? LastSold { get; set; }

		public string ExtendedDescription { get; set; }

		public string SubDescription1 { get; set; }

		public string SubDescription2 { get; set; }

		public string SubDescription3 { get; set; }

		public string UnitOfMeasure { get; set; }

		public int SubCategoryID { get; set; }

		public bool QuantityEntryNotAllowed { get; set; }

		public bool PriceMustBeEntered { get; set; }

		public string BlockSalesReason { get; set; }

		public DateTime? BlockSalesAfterDate { get; set; }

		public double Weight { get; set; }

		public bool Taxable { get; set; }

		public DateTime? BlockSalesBeforeDate { get; set; }

		[IgnoreField]
		public decimal LastCost { get; set; }

		public decimal ReplacementCost { get; set; }

		public bool WebItem { get; set; }

		public BlockSalesType BlockSalesType { get; set; }

		public int BlockSalesScheduleID { get; set; }

		public SaleType SaleType { get; set; }

		public int SaleScheduleID { get; set; }

		public bool Consignment { get; set; }

		public bool Inactive { get; set; }

		[IgnoreField]
		public DateTime? LastCounted { get; set; }

		public bool DoNotOrder { get; set; }

		public decimal MSRP { get; set; }

		[ExcludedPropertyFromUpdated]
		public DateTime DateCreated { get; set; }

		public string Content { get; set; }

		public string UsuallyShip { get; set; }

		public string NumberFormat { get; set; }

		public bool? ItemCannotBeRet { get; set; }

		public bool? ItemCannotBeSold { get; set; }

		public bool? IsAutogenerated { get; set; }

		public bool IsGlobalvoucher { get; set; }

		public bool? DeleteZeroBalanceEntry { get; set; }

		public int TenderID { get; set; }

		#endregion

		#region IBaseItemModel Members
		[IgnoreField]
		public double? ProfitMargin { get; set; }

		/// <summary>
		/// Rounded to 8 places to hide double noise, for example 0.3 - 0.1 shows as 0.2. The result
		/// can be negative.
		/// </summary>
		public double AvailableQuantity
		{
			get { return Math.Round(Quantity - QuantityCommitted, 8); }
		}

		public string CategoryName { get; set; }

		public string CategoryCode { get; set; }

		public string DepartmentName { get; set; }

		public string DepartmentCode { get; set; }

		/// <summary>
		/// Three lines joined with \n. Code "A1", description "Mug" and 4 available gives
		/// "A1\nMug\n4".
		/// </summary>
		public string MatrixTitle
		{
			get { return string.Format("{0}\n{1}\n{2}", ItemLookupCode, Description, AvailableQuantity); }
		}

		public string Detail1 { get; set; }

		public string Detail2 { get; set; }

		public string Detail3 { get; set; }

		public string Alias { get; set; }
		#endregion

		public decimal ComponentPrice { get; set; }
		public double ComponentQuantity { get; set; }
		public bool IsUseComponentPrice { get; set; }
		public double KitQuantity { get; set; }
		public bool WholeNumber { get; set; }
		public bool IsCustomerDiscount { get; set; }
		public decimal PriceDiscountA { get; set; }
		public decimal PriceDiscountB { get; set; }
		public decimal PriceDiscountC { get; set; }

		/// <summary>
		/// Reached only through an IEqualityComparer&lt;ItemModel&gt; reference, such as one passed
		/// to Distinct. Lookup codes match ignoring case. A null x, y or x.ItemLookupCode throws.
		/// </summary>
		bool IEqualityComparer<ItemModel>.Equals(ItemModel x, ItemModel y)
		{
			return x.ItemLookupCode.Equals(y.ItemLookupCode, StringComparison.InvariantCultureIgnoreCase);
		}

		/// <summary>
		/// Throws if obj or its ItemLookupCode is null.
		/// </summary>
		int IEqualityComparer<ItemModel>.GetHashCode(ItemModel obj)
		{
			return obj.ItemLookupCode.GetHashCode();
		}

		/// <summary>
		/// MemberwiseClone copies field values only. Reference members such as the Stores delegate
		/// end up shared by both objects.
		/// </summary>
		public ItemModel ShallowCopy()
		{
			return (ItemModel)this.MemberwiseClone();
		}

		/// <summary>
		/// The item's row for one store (ItemDynamic): its prices, costs, tax, sale and reorder
		/// levels, under the given sync guid; the quantities are copied only when asked.
		/// </summary>
		public ItemDynamicModel CloneAsItemDynamic(int storeId, Guid syncGuid, bool copyQuantities = true)
		{
			return new ItemDynamicModel
			{
				ItemID = ID,
				StoreID = storeId,
				SyncGuid = syncGuid,
				TaxID = TaxID,
				Quantity = copyQuantities ? Quantity : 0,
				QuantityCommitted = copyQuantities ? QuantityCommitted : 0,
				ReorderPoint = ReorderPoint,
				RestockLevel = RestockLevel,
				LastReceived = LastReceived,
				LastSold = LastSold,
				Price = Price,
				Cost = Cost,
				PriceLevelA = PriceA,
				PriceLevelB = PriceB,
				PriceLevelC = PriceC,
				MSRP = MSRP,
				SalePrice = SalePrice,
				SaleType = (int)SaleType,
				SaleStartDate = SaleStartDate,
				SaleEndDate = SaleEndDate,
				LowerBound = PriceLowerBound,
				UpperBound = PriceUpperBound,
				BuydownPrice = BuydownPrice,
				BuydownQuantity = BuydownQuantity
			};
		}
        public int LanguageID { get; set; }
        public string MultiLanguageDescription { get; set; }
        public int StyleID { get; set; }
    }
}
