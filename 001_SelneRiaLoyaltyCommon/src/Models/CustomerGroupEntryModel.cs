/*
 * Represents one customer account's membership in a customer group, as a leaf whose parent
 * CustomerGroupModel is fetched by CustomerGroupID through the CustomerGroupEntryFactory. The
 * Customer property looks up the CustomerModel for AccountNumber on first read and caches it, and
 * the OnPropertyChanged override clears that cache and announces Customer whenever AccountNumber
 * changes. The customer lookup uses a CustomerFactory obtained from ModelHelper and kept in a
 * field.
 */
namespace SelneRia.Loyalty.Common.Models
{
    using SelneRia.CustomExtension.Framework.Data;
    using SelneRia.CustomExtension.Framework.MVVM;
    using SelneRia.Loyalty.Common.Factories;
    using SelneRia.Loyalty.Common.PosModels;
    using System;
    using System.ComponentModel.DataAnnotations;
    public class CustomerGroupEntryModel : LeafModelBase<CustomerGroupModel>
    {

        #region Fields

        public const string IDProperty = "ID";

        public const string CustomerGroupIDProperty = "CustomerGroupID";

        public const string AccountNumberProperty = "AccountNumber";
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

        /// <summary>
        /// Gets or sets the value of CustomerGroupID.
        /// </summary>
        public Guid CustomerGroupID
        {
            set
            {
                if (this.customerGroupID != value)
                {
                    this.customerGroupID = value;
                    OnPropertyChanged(CustomerGroupIDProperty);
                }
            }
            get
            {
                return this.customerGroupID;
            }
        }

        /// <summary>
        /// Gets or sets the value of AccountNumber.
        /// </summary>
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
                    OnPropertyChanged(AccountNumberProperty);
                }
            }
        }


        /// <summary>
        /// Resolved with an as cast, so OnGetParent throws a NullReferenceException if Factory is
        /// missing or another type.
        /// </summary>
        protected CustomerGroupEntryFactory CustomerGroupEntryFactory
        {
            get { return this.Factory as CustomerGroupEntryFactory; }
        }

        #endregion

        #region Properties
        #endregion

        #region Methods
        /// <summary>
        /// The cached customer is not copied; the clone loads its own on its first read of
        /// Customer.
        /// </summary>
        protected override IModel OnClone()
        {
            return new CustomerGroupEntryModel
            {
                ID = this.ID,
                CustomerGroupID = this.CustomerGroupID,
                AccountNumber = this.AccountNumber
            };
        }

        protected override void OnCloneFrom(IModel source)
        {
            var model = source as CustomerGroupEntryModel;

            if (model == null)
            {
                throw new Exception(string.Format("Cannot clone from \"{0}\"", source.GetType().Name));
            }

            this.ID = model.ID;
            this.CustomerGroupID = model.CustomerGroupID;
            this.AccountNumber = model.AccountNumber;
        }

        private CustomerFactory customerFactory;

        /// <summary>
        /// Skips the lookup while AccountNumber has a validation error and keeps returning whatever
        /// is cached, which is null after any account change; once a result is stored, later reads
        /// return it without another lookup. A null lookup result is not cached, so the next read
        /// queries again.
        /// </summary>
        public CustomerModel Customer
        {
            get
            {
                if (!this.HasError(AccountNumberProperty) && (this.customer == null))
                {
                    this.customer = this.CustomerFactory.GetCustomerByAccountNumber(this.AccountNumber);
                }

                return this.customer;
            }
        }

        protected CustomerFactory CustomerFactory
        {
            get
            {
                // The ?? assignment resolves the factory on first use only; a failed cast leaves
                // the field null, so the next access tries again.
                return this.customerFactory ?? (this.customerFactory = ModelHelper.GetFactory<CustomerModel>() as CustomerFactory);
            }
        }

        /// <summary>
        /// Raising Customer calls this override again, but that name is not AccountNumberProperty,
        /// so the recursion stops after one level.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);

            if (propertyName == AccountNumberProperty)
            {
                this.customer = null;
                OnPropertyChanged("Customer");
            }
        }

        protected override CustomerGroupModel OnGetParent()
        {
            return this.CustomerGroupEntryFactory.GetParent(this.CustomerGroupID);
        }
        #endregion

        #region Private Fields

        private Guid iD;

        private Guid customerGroupID;

        private string accountNumber;

        #endregion

        private CustomerModel customer;
    }
}
