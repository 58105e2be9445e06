/*
 * Bindable redemption choice for one loyalty program in the redemption dialog. It links a
 * LoyaltyHelperModel to the redemption entries on offer, the entry the user picked, the customer's
 * points, a batch and predicted points per entry. SelectRedemptionDialogViewModel listens for
 * SelectedRedemption changes on these objects. Each setter notifies only when the new value
 * differs from the old one.
 */
using SelneRia.CustomExtension.Framework.Data;
using SelneRia.CustomExtension.Framework.MVVM;
using SelneRia.Loyalty.Common.Models;
using System.Collections.Generic;

namespace SelneRia.Loyalty.BusinessLogic.Models
{
    public class SufficientLoyaltyModel : ModelBase
    {
        #region [Fields]

        private LoyaltyHelperModel loyalty;

        private List<RedemptionScheduleEntryModel> redemptions;

        private RedemptionScheduleEntryModel selectedRedemption;

        private double customerPoint;

        private LoyaltyBatchModel loyaltyBatch;

        public SufficientLoyaltyModel()
        {
            // Built here and never replaced, because the property has no setter.
            this.PredictPoints = new Dictionary<RedemptionScheduleEntryModel, double>();
        }

        #endregion

        #region [Public properties]

        public LoyaltyHelperModel Loyalty
        {
            get
            {
                return this.loyalty;
            }
            set
            {
                if (this.loyalty != value)
                {
                    this.loyalty = value;
                    this.OnPropertyChanged("Loyalty");
                }
            }

        }

        /// <summary>
        /// Compared by reference: assigning another list raises Redemptions, while adding to or
        /// removing from the current list raises nothing.
        /// </summary>
        public List<RedemptionScheduleEntryModel> Redemptions
        {
            get
            {
                return this.redemptions;
            }
            set
            {
                if (this.redemptions != value)
                {
                    this.redemptions = value;
                    this.OnPropertyChanged("Redemptions");
                }
            }
        }

        /// <summary>
        /// Any change here, including a reset to null, makes SelectRedemptionDialogViewModel
        /// refresh save availability and run its overlap check against the other programs.
        /// </summary>
        public RedemptionScheduleEntryModel SelectedRedemption
        {
            get
            {
                return this.selectedRedemption;
            }
            set
            {
                if (this.selectedRedemption != value)
                {
                    this.selectedRedemption = value;
                    this.OnPropertyChanged("SelectedRedemption");
                }
            }
        }

        public LoyaltyBatchModel LoyaltyBatch
        {
            get
            {
                return this.loyaltyBatch;
            }
            set
            {
                if (this.loyaltyBatch != value)
                {
                    this.loyaltyBatch = value;
                    this.OnPropertyChanged("LoyaltyBatch");
                }
            }
        }

        public double CustomerPoint
        {
            get
            {
                return this.customerPoint;
            }
            set
            {
                if (this.customerPoint != value)
                {
                    this.customerPoint = value;
                    this.OnPropertyChanged("CustomerPoint");
                }
            }
        }

        /// <summary>
        /// The same dictionary lives as long as the model. Callers fill or clear it in place, and
        /// those edits raise no change notification.
        /// </summary>
        public Dictionary<RedemptionScheduleEntryModel, double> PredictPoints { get; }
        #endregion
    }
}
