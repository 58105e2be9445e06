/*
 * Holds the running points balance for one account in one loyalty program, keyed by ID. Setters
 * raise change notifications only when a value really changes. Both clone methods copy all four
 * values, so unlike PointsHistoryModel, OnCloneFrom also hands over the source's ID.
 */
namespace SelneRia.Loyalty.Common.Models
{
    #region Using Directives

    using System;

    using SelneRia.CustomExtension.Framework.Data;
    using SelneRia.CustomExtension.Framework.MVVM;
    using System.ComponentModel.DataAnnotations;
    using SelneRia.Loyalty.Common.Factories;

    #endregion

    public class PointsTotalModel : ModelBase, ICustomerRelatedModel
    {
        #region Constant and Read-only Fields

        /// <summary>
        /// These constants name the properties in change notifications and must match the property
        /// names.
        /// </summary>
        public const string AccountNumberProperty = "AccountNumber";

        public const string IDProperty = "ID";

        public const string LoyaltyProgramIDProperty = "LoyaltyProgramID";

        public const string PointsRunningProperty = "PointsRunning";

        #endregion

        #region Fields

        /// <summary>
        /// Unlike PointsHistoryModel, the account number starts as null. The setter's != comparison
        /// treats a change from null to an empty string as a real change.
        /// </summary>
        private string accountNumber;

        private Guid iD;

        private Guid loyaltyProgramID;

        private double pointsRunning;

        #endregion

        #region Properties

        public string AccountNumber
        {
            get
            {
                return this.accountNumber;
            }

            set
            {
                if (this.accountNumber != value)
                {
                    this.accountNumber = value;
                    this.OnPropertyChanged(AccountNumberProperty);
                }
            }
        }

        /// <summary>
        /// The data-annotations Key attribute marks ID as the record's key.
        /// </summary>
        [Key]
        public Guid ID
        {
            get
            {
                return this.iD;
            }

            set
            {
                if (this.iD != value)
                {
                    this.iD = value;
                    this.OnPropertyChanged(IDProperty);
                }
            }
        }

        public Guid LoyaltyProgramID
        {
            get
            {
                return this.loyaltyProgramID;
            }

            set
            {
                if (this.loyaltyProgramID != value)
                {
                    this.loyaltyProgramID = value;
                    this.OnPropertyChanged(LoyaltyProgramIDProperty);
                }
            }
        }

        /// <summary>
        /// The running balance is a double. The setter compares exactly, so even a tiny rounding
        /// difference raises a notification.
        /// </summary>
        public double PointsRunning
        {
            get
            {
                return this.pointsRunning;
            }

            set
            {
                if (this.pointsRunning != value)
                {
                    this.pointsRunning = value;
                    this.OnPropertyChanged(PointsRunningProperty);
                }
            }
        }

        protected PointsTotalFactory PointsTotalFactory
        {
            // The as cast yields null when the base Factory is not a PointsTotalFactory.
            get { return base.Factory as PointsTotalFactory; }
        }
        #endregion

        #region Methods

        protected override IModel OnClone()
        {
            // The clone copies every value including ID, so it refers to the same balance record.
            return new PointsTotalModel
                {
                    AccountNumber = this.AccountNumber,
                    ID = this.ID,
                    LoyaltyProgramID = this.LoyaltyProgramID,
                    PointsRunning = this.PointsRunning
                };
        }

        protected override void OnCloneFrom(IModel source)
        {
            // Cloning from any other model type throws, with the source's type name in the
            // message.
            var temp = source as PointsTotalModel;
            if (temp == null)
            {
                throw new Exception(string.Format("Cannot clone from \"{0}\"", source.GetType().Name));
            }

            this.AccountNumber = temp.AccountNumber;
            // ID is copied here, so after OnCloneFrom the target carries the source's key.
            this.ID = temp.ID;
            this.LoyaltyProgramID = temp.LoyaltyProgramID;
            this.PointsRunning = temp.PointsRunning;
        }

        #endregion
    }
}
