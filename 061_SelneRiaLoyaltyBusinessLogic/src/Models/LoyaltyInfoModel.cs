/*
 * Bindable summary row for one loyalty program: its name, id, type, point balance, eligibility
 * text, remaining points and the points being collected now. Each setter stores the value and
 * raises PropertyChanged with the property's name only when the value differs, so assigning an
 * equal value does not refresh bindings.
 */
using System;
using SelneRia.CustomExtension.Framework.Data;
using SelneRia.CustomExtension.Framework.MVVM;

namespace SelneRia.Loyalty.BusinessLogic.Models
{
    public class LoyaltyInfoModel : ModelBase
    {
        #region[Fields]
        private string loyaltyName;
        private Guid loyaltyID;
        private string loyaltyType;
        private double points;
        private string eligible;
        private double remainPoint;
        /// <summary>
        /// Backs PointCollecting. The notification uses the property name "PointCollecting", not
        /// this field's spelling, and that property name is what bindings match.
        /// </summary>
        private double pointCollectting;
        #endregion
        #region[Properties]
        public string LoyaltyName
        {
            get { return this.loyaltyName; }
            set
            {
                // String inequality compares by value, so assigning an equal string built
                // elsewhere raises nothing.
                if (this.loyaltyName != value)
                {
                    this.loyaltyName = value;
                    this.OnPropertyChanged("LoyaltyName");
                }
            }
        }

        public Guid LoyaltyID
        {
            get
            {
                return loyaltyID;
            }

            set
            {
                if (this.loyaltyID != value)
                {
                    loyaltyID = value;
                    this.OnPropertyChanged("LoyaltyID");
                }
            }
        }

        public string LoyaltyType
        {
            get { return this.loyaltyType; }
            set
            {
                if (this.loyaltyType != value)
                {
                    this.loyaltyType = value;
                    this.OnPropertyChanged("LoyaltyType");
                }
            }
        }

        public double Points
        {
            get { return this.points; }
            set
            {
                // The double comparison treats NaN as different from itself, so assigning NaN
                // raises a notification every time.
                if (this.points != value)
                {
                    this.points = value;
                    this.OnPropertyChanged("Points");
                }
            }
        }

        public string Eligible
        {
            get { return this.eligible; }
            set
            {
                if (this.eligible != value)
                {
                    this.eligible = value;
                    this.OnPropertyChanged("Eligible");
                }
            }
        }
        public double RemainPoint
        {
            get { return this.remainPoint; }
            set
            {
                if (this.remainPoint != value)
                {
                    this.remainPoint = value;
                    this.OnPropertyChanged("RemainPoint");
                }
            }
        }

        /// <summary>
        /// Set by PointCollectDialogViewModel.RefreshData from the matching history entry's
        /// PointsCollected.
        /// </summary>
        public double PointCollecting
        {
            get { return this.pointCollectting; }
            set
            {
                if (this.pointCollectting != value)
                {
                    this.pointCollectting = value;
                    OnPropertyChanged("PointCollecting");
                }
            }
        }
        #endregion
    }
}
