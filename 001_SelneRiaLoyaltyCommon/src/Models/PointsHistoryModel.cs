/*
 * Records the points collected in one transaction: the loyalty program and batch, the transaction,
 * account and store numbers, a timestamp and the points amount. The class derives from ModelBase
 * and implements ICustomerRelatedModel. Each setter raises a change notification, named by the
 * matching constant, only when the value actually differs. OnClone copies every field including
 * ID. OnCloneFrom copies everything but ID, so the receiving record keeps its own key.
 */
namespace SelneRia.Loyalty.Common.Models
{
    #region Using Directives

    using System;
    using System.ComponentModel.DataAnnotations;

    using SelneRia.CustomExtension.Framework.Data;
    using SelneRia.CustomExtension.Framework.MVVM;
    using SelneRia.Loyalty.Common.Factories;
    using SelneRia.Loyalty.Common.Helpers;
    using SelneRia.Loyalty.Resources;

    #endregion

    public class PointsHistoryModel : ModelBase, ICustomerRelatedModel
    {
        #region Constant and Read-only Fields

        /// <summary>
        /// These names are what the setters pass to OnPropertyChanged. Renaming a property without
        /// updating its constant would report the change under the old name.
        /// </summary>
        public const string IDProperty = "ID";

        public const string LoyaltyProgramIDProperty = "LoyaltyProgramID";

        public const string LoyaltyBatchIDProperty = "LoyaltyBatchID";

        public const string TransactionNumberProperty = "TransactionNumber";

        public const string AccountNumberProperty = "AccountNumber";

        public const string StoreNumberProperty = "StoreNumber";

        public const string DateTimeProperty = "DateTime";

        public const string PointsCollectedProperty = "PointsCollected";

        #endregion

        #region Fields

        private Guid iD;
        private Guid loyaltyProgramID;
        private Guid loyaltyBatchID;
        private int transactionNumber;

        /// <summary>
        /// The account number starts as an empty string, unlike PointsTotalModel, where it starts
        /// as null.
        /// </summary>
        private string accountNumber = string.Empty;

        private int storeNumber;

        private DateTime dateTime;

        /// <summary>
        /// Points are stored as a double. The setter compares with exact equality, so any
        /// difference, however small, counts as a change and raises a notification.
        /// </summary>
        private double pointsCollected;

        #endregion

        #region Properties

        /// <summary>
        /// The data-annotations Key attribute marks ID as the record's key.
        /// </summary>
        [Key]

        public Guid ID
        {
            get { return this.iD; }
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
            get { return this.loyaltyProgramID; }
            set
            {
                if (this.loyaltyProgramID != value)
                {
                    this.loyaltyProgramID = value;
                    this.OnPropertyChanged(LoyaltyProgramIDProperty);
                }
            }
        }

        public Guid LoyaltyBatchID
        {
            get { return this.loyaltyBatchID; }
            set
            {
                if (this.loyaltyBatchID != value)
                {
                    this.loyaltyBatchID = value;
                    this.OnPropertyChanged(LoyaltyBatchIDProperty);
                }
            }
        }

        public int TransactionNumber
        {
            get { return this.transactionNumber; }
            set
            {
                if (this.transactionNumber != value)
                {
                    this.transactionNumber = value;
                    this.OnPropertyChanged(TransactionNumberProperty);
                }
            }
        }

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
                    this.OnPropertyChanged(PointsHistoryModel.AccountNumberProperty);
                }
            }
        }

        public int StoreNumber
        {
            get { return this.storeNumber; }
            set
            {
                if (this.storeNumber != value)
                {
                    this.storeNumber = value;
                    this.OnPropertyChanged(StoreNumberProperty);
                }
            }
        }

        public DateTime DateTime
        {
            get { return this.dateTime; }
            set
            {
                if (this.dateTime != value)
                {
                    this.dateTime = value;
                    this.OnPropertyChanged(DateTimeProperty);
                }
            }
        }

        public double PointsCollected
        {
            get { return this.pointsCollected; }
            set
            {
                if (this.pointsCollected != value)
                {
                    this.pointsCollected = value;
                    this.OnPropertyChanged(PointsCollectedProperty);
                }
            }
        }

        /// <summary>
        /// The as cast yields null when the base Factory is not a PointsHistoryFactory.
        /// </summary>
        protected PointsHistoryFactory PointsHistoryFactory
        {
            get { return base.Factory as PointsHistoryFactory; }
        }
        #endregion

        #region Methods

        protected override IModel OnClone()
        {
            // The copy includes ID, so the clone identifies the same history record.
            return new PointsHistoryModel
                {
                    ID = this.ID,
                    LoyaltyProgramID = this.LoyaltyProgramID,
                    LoyaltyBatchID = this.LoyaltyBatchID,
                    TransactionNumber = this.TransactionNumber,
                    AccountNumber = this.AccountNumber,
                    StoreNumber = this.StoreNumber,
                    DateTime = this.DateTime,
                    PointsCollected = this.PointsCollected
                };
        }

        protected override void OnCloneFrom(IModel source)
        {
            // Cloning from any other model type throws, with the source's type name in the
            // message.
            var temp = source as PointsHistoryModel;
            if (temp == null)
            {
                throw new Exception(string.Format("Cannot clone from \"{0}\"", source.GetType().Name));
            }

            // ID is left out on purpose of the copy here. The receiving record keeps its own key
            // and takes every other value from the source.
            this.LoyaltyProgramID = temp.LoyaltyProgramID;
            this.LoyaltyBatchID = temp.LoyaltyBatchID;
            this.TransactionNumber = temp.TransactionNumber;
            this.AccountNumber = temp.AccountNumber;
            this.StoreNumber = temp.StoreNumber;
            this.DateTime = temp.DateTime;
            this.PointsCollected = temp.PointsCollected;
        }

        #endregion
    }
}
