/*
 * Records one line of a points history: the item id, the sale price, the quantity, the points
 * earned and the rule set text that produced them, linked to its history by PointsHistoryID. It is
 * a plain ModelBase without parent lookup or validation of its own, so the history link is only an
 * id. Clone and CloneFrom copy all seven data properties.
 */
namespace SelneRia.Loyalty.Common.Models
{
    using System;
    using System.ComponentModel.DataAnnotations;

    using SelneRia.CustomExtension.Framework.Data;
    using SelneRia.Loyalty.Common.Factories;

    public class PointsHistoryEntryModel : ModelBase
    {
				/// <summary>
				/// Yields null if the assigned Factory is of another type.
				/// </summary>
				protected PointsHistoryEntryFactory PointsHistoryEntryFactory { get { return Factory as PointsHistoryEntryFactory; } }
        public const string IDProperty = "ID";
        public const string PointsHistoryIDProperty = "PointsHistoryID";
        public const string ItemIdProperty = "ItemId";
        public const string SalePriceProperty = "SalePrice";
        public const string PointsTotalProperty = "PointsTotal";
        public const string AppliedRuleSetProperty = "AppliedRuleSet";
        public const string QuantityProperty = "Quantity";

        /// <summary>
        /// Starts empty rather than null; it is free text naming the rules that were applied.
        /// </summary>
        private string appliedRuleSet = string.Empty;

        private Guid iD;

        private int itemId;

        private Guid pointsHistoryID;

        /// <summary>
        /// The price is a decimal while quantity and points are doubles, so arithmetic that mixes
        /// them needs an explicit conversion.
        /// </summary>
        private decimal salePrice;

        private double pointsTotal;

				private double quantity;

        #region Properties

        [Key]
        public Guid ID
        {
            get { return iD; }
            set { if (iD != value) { iD = value; OnPropertyChanged(IDProperty); } }
        }

        /// <summary>
        /// Only an id; nothing in this class loads the parent history from it.
        /// </summary>
        public Guid PointsHistoryID
        {
            get { return pointsHistoryID; }
            set { if (pointsHistoryID != value) { pointsHistoryID = value; OnPropertyChanged(PointsHistoryIDProperty); } }
        }

        public int ItemId
        {
            get { return itemId; }
            set { if (itemId != value) { itemId = value; OnPropertyChanged(ItemIdProperty); } }
        }

        public decimal SalePrice
        {
            get { return salePrice; }
            set { if (salePrice != value) { salePrice = value; OnPropertyChanged(SalePriceProperty); } }
        }

        public double PointsTotal
        {
            get { return pointsTotal; }
            set { if (pointsTotal != value) { pointsTotal = value; OnPropertyChanged(PointsTotalProperty); } }
        }

        public string AppliedRuleSet
        {
            get { return appliedRuleSet; }
            set { if (appliedRuleSet != value) { appliedRuleSet = value; OnPropertyChanged(AppliedRuleSetProperty); } }
        }

        public double Quantity
        {
            get { return quantity; }
            set { if (quantity != value) { quantity = value; OnPropertyChanged(QuantityProperty); } }
        }
				#endregion

				#region Methods
				/// <summary>
				/// Factory is not copied, so the copy carries data only.
				/// </summary>
				protected override IModel OnClone()
        {
            return new PointsHistoryEntryModel
                   {
                       ID = this.ID, 
                       PointsHistoryID = this.PointsHistoryID, 
                       ItemId = this.ItemId,
                       SalePrice = this.SalePrice,
                       PointsTotal = this.PointsTotal,
											 Quantity = this.Quantity,
											 AppliedRuleSet= this.AppliedRuleSet
                   };
        }

        /// <summary>
        /// Throws before changing anything if the source is a different model type.
        /// </summary>
        protected override void OnCloneFrom(IModel source)
        {
            PointsHistoryEntryModel lModel = source as PointsHistoryEntryModel;
            if (lModel == null)
            {
                throw new Exception(string.Format("Cannot clone from \"{0}\"", source.GetType().Name));
            }
            // Assigns through the setters, so each changed property raises its notification.
            this.ID = lModel.ID;
            this.PointsHistoryID = lModel.PointsHistoryID;
            this.ItemId = lModel.ItemId;
            this.SalePrice = lModel.SalePrice;
            this.PointsTotal = lModel.PointsTotal;
						this.Quantity = lModel.Quantity;
						this.AppliedRuleSet= lModel.AppliedRuleSet;
        }
				#endregion
    }
}
