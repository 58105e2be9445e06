/*
 * Holds one coupon record for the loyalty layer: its number, discount rules, validity window,
 * issue and redemption details, owning account and value. It is exposed through ICoupon and
 * ICustomerRelatedModel on top of ModelBase. Every settable property follows the same pattern: it
 * compares the incoming value with its backing field and, only when they differ, stores it and
 * calls OnPropertyChanged with the matching name constant from the Property names region. OnClone
 * and OnCloneFrom copy the twenty data properties through those setters, so a notification fires
 * for each value that changes on the target. The CouponFactory accessor narrows the base Factory
 * to the coupon-specific type.
 */
#region Usings

using System; // Nullable<>
using System.ComponentModel.DataAnnotations;

using SelneRia.Loyalty.Common.Factories; // Loyalty common
using SelneRia.POS.Core.Shared.Enumerations; // From POS.CoreShared
using SelneRia.POS.Core.Shared.Contracts.Models; // From POS.CoreShared
using SelneRia.CustomExtension.Framework.Data; // Data Modeling Layer
using SelneRia.Loyalty.Common.Models;

#endregion // Usings



namespace SelneRia.Loyalty.Common.PosModels
{
    /// <summary>
    /// Fields are reached only through properties whose setters skip unchanged values, so assigning
    /// the same value twice calls OnPropertyChanged once; the class itself adds no checks on
    /// ranges, dates or redemption state.
    /// </summary>
    public class CouponModel : ModelBase, ICoupon, ICustomerRelatedModel
    {
        #region Property names

        /// <summary>
        /// Each constant holds the exact text of its property's name and is what the setter passes
        /// to OnPropertyChanged; renaming a property without updating its constant leaves
        /// notifications carrying the old name.
        /// </summary>
        public const string IDProperty = "ID";

        /// <summary>
        /// The coupon number
        /// </summary>
        public const string CouponNumberProperty = "CouponNumber";

        /// <summary>
        /// Mixbonus/Bonus Code/ Transaction
        /// </summary>
        public const string DiscountTypeProperty = "DiscountType";

        /// <summary>
        /// Whether the coupon can be used multiple times within a given period of time.
        /// </summary>
        public const string MultiUseProperty = "MultiUse";

        /// <summary>
        /// Minimum Purchase/ No Minimum Purchase
        /// </summary>
        public const string ApplicationMethodProperty = "ApplicationMethod";

        /// <summary>
        /// Item/Department/Sub Department/Entire Transaction
        /// </summary>
        public const string ApplicationScopeProperty = "ApplicationScope";

        public const string MaxCountProperty = "MaxCount";

        public const string SyncGUIDProperty = "SyncGUID";

        public const string LastUpdateProperty = "LastUpdate";

        public const string ApplicationCodeProperty = "ApplicationCode";

        public const string IsRedeemedProperty = "IsRedeemed";

        public const string RedeemedOnProperty = "RedeemedOn";

        public const string RedeemedAtStoreIDProperty = "RedeemedAtStoreID";

        public const string RedeemedTransactionNumberProperty = "RedeemedTransactionNumber";

        public const string IssuedOnProperty = "IssuedOn";

        public const string IssuedAtStoreIDProperty = "IssuedAtStoreID";

        public const string ValidFromProperty = "ValidFrom";

        public const string ValidThroughProperty = "ValidThrough";

        public const string AccountNumberProperty = "AccountNumber";

        public const string TransactionNumberProperty = "TransactionNumber";

        public const string CouponValueProperty = "CouponValue";

        #endregion // Property names

        #region Fields

        private int iD;
        /// <summary>
        /// Starts as an empty string rather than null, so a new coupon reports "" for CouponNumber,
        /// and assigning "" to it on a fresh instance does not call OnPropertyChanged.
        /// </summary>
        private string couponNumber = String.Empty;
        private CouponDiscountType discountType;
        private bool multiUse;
        private CouponApplicationMethod applicationMethod;
        private CouponApplicationScope applicationScope;
        private int maxCount;
        /// <summary>
        /// The nullable fields start as null, and the lifted != in their setters treats null
        /// against null as equal and null against any value as different, so clearing a set value
        /// back to null does notify.
        /// </summary>
        private DateTime? lastUpdate;
        private String applicationCode;
        private Boolean? isRedeemed;
        private DateTime? redeemedOn;
        private int? redeemedAtStoreID;
        private int? redeemedTransactionNumber;
        private DateTime? issuedOn;
        private int? issuedAtStoreID;
        private DateTime? validFrom;
        private DateTime? validThrough;
        private String accountNumber;
        private int? transactionNumber;
        private Decimal? couponValue;

        #endregion // Fields

        #region Properties

        /// <summary>
        /// [Key] from DataAnnotations marks ID as the identifying property of the record.
        /// </summary>
        [Key]
        public int ID
        {
            get { return iD; }
            set {
                // Guard shared by every setter here: the field is written and OnPropertyChanged
                // called only when the value actually changes; e.g. setting ID from 0 to 5
                // notifies once, and setting 5 again does nothing.
                if (iD != value)
                {
                    iD = value;
                    OnPropertyChanged(IDProperty);
                }
            }
        }

        /// <summary>
        /// The coupon number
        /// </summary>
        public string CouponNumber
        {
            get { return this.couponNumber; }
            set
            {
                // String != compares by content with ordinal rules, so a different string instance
                // with the same characters is treated as unchanged, while a change of case only,
                // such as "a1" to "A1", counts as a change.
                if (this.couponNumber != value)
                {
                    this.couponNumber = value;
                    OnPropertyChanged(CouponNumberProperty);
                }
            }
        }

        /// <summary>
        /// Mixbonus/Bonus Code/ Transaction
        /// </summary>
        public CouponDiscountType DiscountType
        {
            get { return discountType; }
            set {
                if (discountType != value)
                {
                    discountType = value;
                    OnPropertyChanged(DiscountTypeProperty);
                }
            }
        }

        /// <summary>
        /// Whether the coupon can be used multiple times within a given period of time.
        /// </summary>
        public bool MultiUse
        {
            get { return multiUse; }
            set {
                if (multiUse != value)
                {
                    multiUse = value;
                    OnPropertyChanged(MultiUseProperty);
                }
            }
        }

        /// <summary>
        /// Minimum Purchase/ No Minimum Purchase
        /// </summary>
        public CouponApplicationMethod ApplicationMethod
        {
            get { return applicationMethod; }
            set {
                if (applicationMethod != value)
                {
                    applicationMethod = value;
                    OnPropertyChanged(ApplicationMethodProperty);
                }
            }
        }

        /// <summary>
        /// Item/Department/Sub Department/Entire Transaction
        /// </summary>
        public CouponApplicationScope ApplicationScope
        {
            get { return applicationScope; }
            set {
                if (applicationScope != value)
                {
                    applicationScope = value;
                    OnPropertyChanged(ApplicationScopeProperty);
                }
            }
        }

        /// <summary>
        /// MaxCount is a plain int with no bounds check, so zero or negative values are stored as
        /// given.
        /// </summary>
        public int MaxCount
        {
            get { return maxCount; }
            set {
                if (maxCount != value)
                {
                    maxCount = value;
                    OnPropertyChanged(MaxCountProperty);
                }
            }
        }

        public DateTime? LastUpdate
        {
            get { return lastUpdate; }
            set {
                // Nullable DateTime comparison looks only at the tick value, not the Kind, so
                // replacing a local time with a UTC time holding the same ticks is treated as no
                // change and the old Kind is kept.
                if (lastUpdate != value)
                {
                    lastUpdate = value;
                    OnPropertyChanged(LastUpdateProperty);
                }
            }
        }

        public string ApplicationCode
        {
            get { return applicationCode; }
            set {
                if (applicationCode != value)
                {
                    applicationCode = value;
                    OnPropertyChanged(ApplicationCodeProperty);
                }
            }
        }

        public Boolean? IsRedeemed
        {
            get { return isRedeemed; }
            set {
                // IsRedeemed has three states, null, true and false; going from null to false is a
                // change and notifies.
                if (isRedeemed != value)
                {
                    isRedeemed = value;
                    OnPropertyChanged(IsRedeemedProperty);
                }
            }
        }

        public DateTime? RedeemedOn
        {
            get { return redeemedOn; }
            set {
                if (redeemedOn != value)
                {
                    redeemedOn = value;
                    OnPropertyChanged(RedeemedOnProperty);
                }
            }
        }

        public int? RedeemedAtStoreID
        {
            get { return redeemedAtStoreID; }
            set {
                if (redeemedAtStoreID != value)
                {
                    redeemedAtStoreID = value;
                    OnPropertyChanged(RedeemedAtStoreIDProperty);
                }
            }
        }

        public int? RedeemedTransactionNumber
        {
            get { return redeemedTransactionNumber; }
            set {
                if (redeemedTransactionNumber != value)
                {
                    redeemedTransactionNumber = value;
                    OnPropertyChanged(RedeemedTransactionNumberProperty);
                }
            }
        }

        public DateTime? IssuedOn
        {
            get { return issuedOn; }
            set {
                if (issuedOn != value)
                {
                    issuedOn = value;
                    OnPropertyChanged(IssuedOnProperty);
                }
            }
        }

        public int? IssuedAtStoreID
        {
            get { return issuedAtStoreID; }
            set {
                if (issuedAtStoreID != value)
                {
                    issuedAtStoreID = value;
                    OnPropertyChanged(IssuedAtStoreIDProperty);
                }
            }
        }

        public DateTime? ValidFrom
        {
            get { return validFrom; }
            set {
                if (validFrom != value)
                {
                    validFrom = value;
                    OnPropertyChanged(ValidFromProperty);
                }
            }
        }

        public DateTime? ValidThrough
        {
            get { return validThrough; }
            set {
                if (validThrough != value)
                {
                    validThrough = value;
                    OnPropertyChanged(ValidThroughProperty);
                }
            }
        }

        public String AccountNumber
        {
            get { return accountNumber; }
            set {
                if (accountNumber != value)
                {
                    accountNumber = value;
                    OnPropertyChanged(AccountNumberProperty);
                }
            }
        }

        public int? TransactionNumber
        {
            get { return transactionNumber; }
            set {
                if (transactionNumber != value)
                {
                    transactionNumber = value;
                    OnPropertyChanged(TransactionNumberProperty);
                }
            }
        }

        public Decimal? CouponValue
        {
            get { return couponValue; }
            set {
                // Decimal equality ignores scale, so changing CouponValue from 5.0 to 5.00
                // compares equal, keeps the stored 5.0 and raises no notification.
                if (couponValue != value)
                {
                    couponValue = value;
                    OnPropertyChanged(CouponValueProperty);
                }
            }
        }

        /// <summary>
        /// Narrows the base Factory with an as-cast; the result is null when Factory is not a
        /// CouponFactory, so callers must not assume it is set.
        /// </summary>
        protected CouponFactory CouponFactory
        {
            get { return Factory as CouponFactory; }
        }

        #endregion // Properties



        #region IModel Overrides

        /// <summary>
        /// Implementation for cloning 
        /// </summary>
        protected override IModel OnClone()
        {
            // The new instance is filled through its setters, so each copied value that differs
            // from the fresh defaults (empty CouponNumber, zero or false for value types, null for
            // the rest) calls OnPropertyChanged on the clone; only the twenty listed data
            // properties are copied.
            return new CouponModel()
            {
                ID = this.ID,
                CouponNumber = this.CouponNumber,
                DiscountType = this.DiscountType,
                MultiUse = this.MultiUse,
                ApplicationMethod = this.ApplicationMethod,
                ApplicationScope = this.ApplicationScope,
                MaxCount = this.MaxCount,
                LastUpdate = this.LastUpdate,
                ApplicationCode = this.ApplicationCode,
                IsRedeemed = this.IsRedeemed,
                RedeemedOn = this.RedeemedOn,
                RedeemedAtStoreID = this.RedeemedAtStoreID,
                RedeemedTransactionNumber = this.RedeemedTransactionNumber,
                IssuedOn = this.IssuedOn,
                IssuedAtStoreID = this.IssuedAtStoreID,
                ValidFrom = this.ValidFrom,
                ValidThrough = this.ValidThrough,
                AccountNumber = this.AccountNumber,
                TransactionNumber = this.TransactionNumber,
                CouponValue = this.CouponValue,
            };
        }

        /// <summary>
        /// Implementation for cloning from a specified source object
        /// </summary>
        protected override void OnCloneFrom(IModel source)
        {
            // The as-cast accepts a CouponModel or any subclass of it; any other IModel type
            // yields null and is rejected below.
            var sourceT = source as CouponModel;
            if (sourceT == null)
            {
                // A non-coupon source fails with a general Exception naming the source's type; a
                // null source also takes this branch, but source.GetType() then throws
                // NullReferenceException before the message is built.
                throw new Exception(String.Format("Cannot clone from \"{0}\"", source.GetType().Name));
            }
            // Properties are copied one by one in declaration order through the setters, so the
            // target notifies only for values that differ from the source, and IDs, store and
            // transaction numbers are taken as they are without checks.
            this.ID = sourceT.ID;
            this.CouponNumber = sourceT.CouponNumber;
            this.DiscountType = sourceT.DiscountType;
            this.MultiUse = sourceT.MultiUse;
            this.ApplicationMethod = sourceT.ApplicationMethod;
            this.ApplicationScope = sourceT.ApplicationScope;
            this.MaxCount = sourceT.MaxCount;
            this.LastUpdate = sourceT.LastUpdate;
            this.ApplicationCode = sourceT.ApplicationCode;
            this.IsRedeemed = sourceT.IsRedeemed;
            this.RedeemedOn = sourceT.RedeemedOn;
            this.RedeemedAtStoreID = sourceT.RedeemedAtStoreID;
            this.RedeemedTransactionNumber = sourceT.RedeemedTransactionNumber;
            this.IssuedOn = sourceT.IssuedOn;
            this.IssuedAtStoreID = sourceT.IssuedAtStoreID;
            this.ValidFrom = sourceT.ValidFrom;
            this.ValidThrough = sourceT.ValidThrough;
            this.AccountNumber = sourceT.AccountNumber;
            this.TransactionNumber = sourceT.TransactionNumber;
            this.CouponValue = sourceT.CouponValue;
        }

        #endregion // IModel Overrides
    }
}
