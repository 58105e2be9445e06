/*
 * Tracks a loyalty batch for one account and loyalty program through a None, Open and Closed
 * lifecycle. Every property setter stores the value and raises a change notification only when it
 * differs, named by the matching constant. OpenBatch and CloseBatch are the state transitions:
 * each checks the current BatchStatus, then stamps the opening or closing time, points history ID
 * and transaction number from a PointsHistoryModel, and CloseBatch also records the closing
 * balance. The closing fields are nullable and stay null until CloseBatch runs or they are
 * assigned, while cloning copies all fourteen properties.
 */
namespace SelneRia.Loyalty.Common.Models
{
    using SelneRia.CustomExtension.Framework.Data;
    using SelneRia.CustomExtension.Framework.MVVM;
    using SelneRia.Loyalty.Common.Factories;
    using SelneRia.Loyalty.Common.Models.Enums;
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    public class LoyaltyBatchModel : ModelBase , ICustomerRelatedModel
    {

        #region Fields and Const

        /// <summary>
        /// Each constant equals its property's name and is passed to OnPropertyChanged, so renaming
        /// a property needs the matching string changed too.
        /// </summary>
        public const string IDProperty = "ID";

        public const string BatchNumberProperty = "BatchNumber";

        public const string AccountNumberProperty = "AccountNumber";

        public const string LoyaltyProgramIDProperty = "LoyaltyProgramID";

        public const string BatchStatusProperty = "BatchStatus";

        public const string BatchOpenedProperty = "BatchOpened";

        public const string BatchOpenedTransacionIDProperty = "BatchOpenedTransacionID";

        public const string BatchOpenedPointsHistoryIDProperty = "BatchOpenedPointsHistoryID";

        public const string BatchOpenedBalanceProperty = "BatchOpenedBalance";

        public const string BatchClosedProperty = "BatchClosed";

        public const string BatchClosedTransacionIDProperty = "BatchClosedTransacionID";

        public const string BatchClosedPointsHistoryIDProperty = "BatchClosedPointsHistoryID";

        public const string BatchClosedBalanceProperty = "BatchClosedBalance";

        public const string BatchCommentProperty = "BatchComment";

        /// <summary>
        /// Backing fields for the properties below; value types hold their defaults until assigned.
        /// </summary>
        private Guid iD;

        private int batchNumber;

        private string accountNumber;

        private Guid loyaltyProgramID;

        /// <summary>
        /// Starts at the enum's default value; OpenBatch accepts only a batch whose status is None.
        /// </summary>
        private LoyaltyBatchStatus batchStatus;

        private DateTime batchOpened;

        private int batchOpenedTransacionID;

        private Guid batchOpenedPointsHistoryID;

        /// <summary>
        /// Stored as double; the setter compares with exact floating-point equality, so only an
        /// identical value skips the notification.
        /// </summary>
        private double batchOpenedBalance;

        /// <summary>
        /// These four closing fields are nullable and stay null until CloseBatch fills them.
        /// </summary>
        private DateTime? batchClosed;

        private int? batchClosedTransacionID;

        private Guid? batchClosedPointsHistoryID;

        private double? batchClosedBalance;

        private string batchComment = string.Empty;
        #endregion

        #region Constructors


        [Key]
        public Guid ID
        {
            set
            {
                if (this.iD != value)
                {
                    this.iD = value;
                    OnPropertyChanged(IDProperty);
                }
            }
            get
            {
                return this.iD;
            }
        }

        public int BatchNumber
        {
            set
            {
                if (this.batchNumber != value)
                {
                    this.batchNumber = value;
                    OnPropertyChanged(BatchNumberProperty);
                }
            }
            get
            {
                return this.batchNumber;
            }
        }

        /// <summary>
        /// AccountNumber has no validation in this class, so null or empty values are stored and
        /// notified like any other.
        /// </summary>
        public string AccountNumber
        {
            set
            {
                if (this.accountNumber != value)
                {
                    this.accountNumber = value;
                    OnPropertyChanged(AccountNumberProperty);
                }
            }
            get
            {
                return this.accountNumber;
            }
        }

        public Guid LoyaltyProgramID
        {
            set
            {
                if (this.loyaltyProgramID != value)
                {
                    this.loyaltyProgramID = value;
                    OnPropertyChanged(LoyaltyProgramIDProperty);
                }
            }
            get
            {
                return this.loyaltyProgramID;
            }
        }

        public LoyaltyBatchStatus BatchStatus
        {
            set
            {
                if (this.batchStatus != value)
                {
                    this.batchStatus = value;
                    OnPropertyChanged(BatchStatusProperty);
                }
            }
            get
            {
                return this.batchStatus;
            }
        }

        /// <summary>
        /// BatchOpened is non-nullable and holds DateTime's default until OpenBatch or an
        /// assignment sets it.
        /// </summary>
        public DateTime BatchOpened
        {
            set
            {
                if (this.batchOpened != value)
                {
                    this.batchOpened = value;
                    OnPropertyChanged(BatchOpenedProperty);
                }
            }
            get
            {
                return this.batchOpened;
            }
        }

        public int BatchOpenedTransacionID
        {
            set
            {
                if (this.batchOpenedTransacionID != value)
                {
                    this.batchOpenedTransacionID = value;
                    OnPropertyChanged(BatchOpenedTransacionIDProperty);
                }
            }
            get
            {
                return this.batchOpenedTransacionID;
            }
        }

        public Guid BatchOpenedPointsHistoryID
        {
            set
            {
                if (this.batchOpenedPointsHistoryID != value)
                {
                    this.batchOpenedPointsHistoryID = value;
                    OnPropertyChanged(BatchOpenedPointsHistoryIDProperty);
                }
            }
            get
            {
                return this.batchOpenedPointsHistoryID;
            }
        }

        public double BatchOpenedBalance
        {
            set
            {
                if (this.batchOpenedBalance != value)
                {
                    this.batchOpenedBalance = value;
                    OnPropertyChanged(BatchOpenedBalanceProperty);
                }
            }
            get
            {
                return this.batchOpenedBalance;
            }
        }

        public DateTime? BatchClosed
        {
            set
            {
                // Nullable comparison is lifted: null versus a value counts as different, so going
                // from null to a date notifies, and null to null does not.
                if (this.batchClosed != value)
                {
                    this.batchClosed = value;
                    OnPropertyChanged(BatchClosedProperty);
                }
            }
            get
            {
                return this.batchClosed;
            }
        }

        public int? BatchClosedTransacionID
        {
            set
            {
                if (this.batchClosedTransacionID != value)
                {
                    this.batchClosedTransacionID = value;
                    OnPropertyChanged(BatchClosedTransacionIDProperty);
                }
            }
            get
            {
                return this.batchClosedTransacionID;
            }
        }

        public Guid? BatchClosedPointsHistoryID
        {
            set
            {
                if (this.batchClosedPointsHistoryID != value)
                {
                    this.batchClosedPointsHistoryID = value;
                    OnPropertyChanged(BatchClosedPointsHistoryIDProperty);
                }
            }
            get
            {
                return this.batchClosedPointsHistoryID;
            }
        }

        public double? BatchClosedBalance
        {
            set
            {
                // The same lifted comparison as BatchClosed applies to this nullable double.
                if (this.batchClosedBalance != value)
                {
                    this.batchClosedBalance = value;
                    OnPropertyChanged(BatchClosedBalanceProperty);
                }
            }
            get
            {
                return this.batchClosedBalance;
            }
        }

        public string BatchComment
        {
            set
            {
                if (this.batchComment != value)
                {
                    this.batchComment = value;
                    OnPropertyChanged(BatchCommentProperty);
                }
            }
            get
            {
                return this.batchComment;
            }
        }


        /// <summary>
        /// An as cast, so this is null whenever Factory is missing or not a LoyaltyBatchFactory.
        /// </summary>
        protected LoyaltyBatchFactory LoyaltyBatchFactory
        {
            get { return this.Factory as LoyaltyBatchFactory; }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Builds a full copy of all fourteen properties through the setters, so the clone starts
        /// in the same lifecycle state, including any closing values.
        /// </summary>
        protected override IModel OnClone()
        {
            return new LoyaltyBatchModel
            {
                ID = this.ID,
                BatchNumber = this.BatchNumber,
                AccountNumber = this.AccountNumber,
                LoyaltyProgramID = this.LoyaltyProgramID,
                BatchStatus = this.BatchStatus,
                BatchOpened = this.BatchOpened,
                BatchOpenedTransacionID = this.BatchOpenedTransacionID,
                BatchOpenedPointsHistoryID = this.BatchOpenedPointsHistoryID,
                BatchOpenedBalance = this.BatchOpenedBalance,
                BatchClosed = this.BatchClosed,
                BatchClosedTransacionID = this.BatchClosedTransacionID,
                BatchClosedPointsHistoryID = this.BatchClosedPointsHistoryID,
                BatchClosedBalance = this.BatchClosedBalance,
                BatchComment = this.BatchComment
            };
        }

        /// <summary>
        /// Copies every property from another LoyaltyBatchModel in declaration order; each setter
        /// notifies only for values that differ, and a source of another type throws with that
        /// type's name.
        /// </summary>
        protected override void OnCloneFrom(IModel source)
        {
            var model = source as LoyaltyBatchModel;

            if (model == null)
            {
                throw new Exception(string.Format("Cannot clone from \"{0}\"", source.GetType().Name));
            }

            this.ID = model.ID;
            this.BatchNumber = model.BatchNumber;
            this.AccountNumber = model.AccountNumber;
            this.LoyaltyProgramID = model.LoyaltyProgramID;
            this.BatchStatus = model.BatchStatus;
            this.BatchOpened = model.BatchOpened;
            this.BatchOpenedTransacionID = model.BatchOpenedTransacionID;
            this.BatchOpenedPointsHistoryID = model.BatchOpenedPointsHistoryID;
            this.BatchOpenedBalance = model.BatchOpenedBalance;
            this.BatchClosed = model.BatchClosed;
            this.BatchClosedTransacionID = model.BatchClosedTransacionID;
            this.BatchClosedPointsHistoryID = model.BatchClosedPointsHistoryID;
            this.BatchClosedBalance = model.BatchClosedBalance;
            this.BatchComment = model.BatchComment;
        }

		/// <summary>
		/// Moves a new batch from None to Open, stamping BatchOpened, BatchOpenedPointsHistoryID
		/// and BatchOpenedTransacionID from the given points history entry. Any other status
		/// throws, so a batch can be opened only once. BatchOpenedBalance is not set here and keeps
		/// whatever value it already holds.
		/// </summary>
		public void OpenBatch(PointsHistoryModel pointHistory)
        {
            // Only None passes; an Open or Closed batch throws before any field is touched,
            // leaving the batch unchanged.
            if (this.BatchStatus != LoyaltyBatchStatus.None)
            {
                throw new Exception("Cannot open the opened loyalty batch.");
            }

            // Status is set before the stamps, so the Open notification is raised ahead of the
            // three field notifications.
            this.BatchStatus = LoyaltyBatchStatus.Open;
            this.BatchOpened = pointHistory.DateTime;
            this.BatchOpenedPointsHistoryID = pointHistory.ID;
            this.BatchOpenedTransacionID = pointHistory.TransactionNumber;
        }

        /// <summary>
        /// Moves an Open batch to Closed and records the closing time, points history ID,
        /// transaction number and the supplied balance. Example: an Open batch closed with a
        /// history entry for transaction 57 and balance 120.5 ends with BatchStatus Closed,
        /// BatchClosedTransacionID 57 and BatchClosedBalance 120.5. A None or already Closed batch
        /// throws, so closing twice fails.
        /// </summary>
        public void CloseBatch(PointsHistoryModel pointHistory, double balance)
        {
            // A failed check throws before any closing field changes, so the batch keeps its
            // current status and values.
            if (this.BatchStatus != LoyaltyBatchStatus.Open)
            {
                throw new Exception("Only can close the opening batch.");
            }

            this.BatchStatus = LoyaltyBatchStatus.Closed;
            this.BatchClosed = pointHistory.DateTime;
            this.BatchClosedPointsHistoryID = pointHistory.ID;
            this.BatchClosedTransacionID = pointHistory.TransactionNumber;
            // The balance comes from the caller, not from the points history entry, so the caller
            // decides which running total is recorded.
            this.BatchClosedBalance = balance;
        }

        #endregion
    }
}
