/*
 * Holds one customer's account number, name, postal address, phone and email for the loyalty layer
 * on top of ModelBase. Each property stores into a private field and calls OnPropertyChanged with
 * its name constant only when the new value differs. OnClone builds a fresh instance and
 * OnCloneFrom overwrites this one, both through those setters, so change notifications follow the
 * copied values. The CustomerFactory accessor narrows the base Factory to the customer-specific
 * type.
 */
#region Using Declarations

using System;
using System.Linq;
using System.ComponentModel.DataAnnotations;

using SelneRia.Loyalty.Common.Factories;
using SelneRia.CustomExtension.Framework.Data;
using SelneRia.Loyalty.Common.Models;

#endregion // Using Declarations



namespace SelneRia.Loyalty.Common.PosModels
{
    /// <summary>
    /// CustomerModel
    /// </summary>
    public class CustomerModel : ModelBase
    {
        #region Property Names

        /// <summary>
        /// Name constants passed to OnPropertyChanged; each must keep matching the text of its
        /// property's name.
        /// </summary>
        public const string AccountNumberProperty = "AccountNumber";

        public const string Address2Property = "Address2";

        public const string StateProperty = "State";

        public const string IDProperty = "ID";

        public const string FirstNameProperty = "FirstName";

        public const string LastNameProperty = "LastName";

        public const string AddressProperty = "Address";

        public const string CityProperty = "City";

        public const string ZipProperty = "Zip";

        public const string PhoneNumberProperty = "PhoneNumber";

        public const string EmailAddressProperty = "EmailAddress";

        #endregion // Property Names

        #region Fields

        /// <summary>
        /// All string fields start as null, so a new customer reports null, not an empty string,
        /// for every text property.
        /// </summary>
        private string accountNumber;
        private string address2;
        private string state;
        private int iD;
        private string firstName;
        private string lastName;
        private string address;
        private string city;
        private string zip;
        private string phoneNumber;
        private string emailAddress;

        #endregion // Fields

        #region Properties

        public string AccountNumber
        {
            get { return accountNumber; }
            // String != compares by content, so assigning an equal string held in another instance
            // does not notify, while changing null to "" does, since null and empty are different
            // values.
            set {
                if (accountNumber != value)
                {
                    accountNumber = value;
                    OnPropertyChanged(AccountNumberProperty);
                }
            }
        }

        public string Address2
        {
            get { return address2; }
            set {
                if (address2 != value)
                {
                    address2 = value;
                    OnPropertyChanged(Address2Property);
                }
            }
        }

        public string State
        {
            get { return state; }
            set {
                if (state != value)
                {
                    state = value;
                    OnPropertyChanged(StateProperty);
                }
            }
        }

        /// <summary>
        /// [Key] marks ID as the identifying property; it is an int starting at 0 and no range is
        /// enforced here.
        /// </summary>
        [Key]
        public int ID
        {
            get { return iD; }
            set {
                if (iD != value)
                {
                    iD = value;
                    OnPropertyChanged(IDProperty);
                }
            }
        }

        public string FirstName
        {
            get { return firstName; }
            set {
                if (firstName != value)
                {
                    firstName = value;
                    OnPropertyChanged(FirstNameProperty);
                }
            }
        }

        public string LastName
        {
            get { return lastName; }
            set {
                if (lastName != value)
                {
                    lastName = value;
                    OnPropertyChanged(LastNameProperty);
                }
            }
        }

        public string Address
        {
            get { return address; }
            set {
                if (address != value)
                {
                    address = value;
                    OnPropertyChanged(AddressProperty);
                }
            }
        }

        public string City
        {
            get { return city; }
            set {
                if (city != value)
                {
                    city = value;
                    OnPropertyChanged(CityProperty);
                }
            }
        }

        public string Zip
        {
            get { return zip; }
            set {
                if (zip != value)
                {
                    zip = value;
                    OnPropertyChanged(ZipProperty);
                }
            }
        }

        public string PhoneNumber
        {
            get { return phoneNumber; }
            set {
                if (phoneNumber != value)
                {
                    phoneNumber = value;
                    OnPropertyChanged(PhoneNumberProperty);
                }
            }
        }

        public string EmailAddress
        {
            get { return emailAddress; }
            set {
                if (emailAddress != value)
                {
                    emailAddress = value;
                    OnPropertyChanged(EmailAddressProperty);
                }
            }
        }

        /// <summary>
        /// As-cast of the base Factory; yields null when the factory is absent or of another type.
        /// </summary>
        protected CustomerFactory CustomerFactory
        {
            get { return (Factory as CustomerFactory); }
        }

        #endregion // Properties

        #region IModel Overrides

        /// <summary>
        /// Implementation for cloning 
        /// </summary>
        protected override IModel OnClone()
        {
            // The clone's setters start from null strings and ID 0, so only non-null strings and a
            // non-zero ID call OnPropertyChanged on the new instance.
            return new CustomerModel()
            {
                AccountNumber = this.AccountNumber,
                Address2 = this.Address2,
                State = this.State,
                ID = this.ID,
                FirstName = this.FirstName,
                LastName = this.LastName,
                Address = this.Address,
                City = this.City,
                Zip = this.Zip,
                PhoneNumber = this.PhoneNumber,
                EmailAddress = this.EmailAddress,
            };
        }

        /// <summary>
        /// Implementation for cloning from a specified source object
        /// </summary>
        protected override void OnCloneFrom(IModel source)
        {
            // Accepts a CustomerModel or a subclass; any other type fails below with a general
            // Exception naming it, and a null source throws NullReferenceException from GetType()
            // instead.
            var sourceT = source as CustomerModel;
            if (sourceT == null)
            {
                throw new Exception(String.Format("Cannot clone from \"{0}\"", source.GetType().Name));
            }

            // Copies run in declaration order, not key first, so while AccountNumber, Address2 and
            // State are being set and notified, ID still holds its old value.
            this.AccountNumber = sourceT.AccountNumber;
            this.Address2 = sourceT.Address2;
            this.State = sourceT.State;
            this.ID = sourceT.ID;
            this.FirstName = sourceT.FirstName;
            this.LastName = sourceT.LastName;
            this.Address = sourceT.Address;
            this.City = sourceT.City;
            this.Zip = sourceT.Zip;
            this.PhoneNumber = sourceT.PhoneNumber;
            this.EmailAddress = sourceT.EmailAddress;
        }

        #endregion // IModel Overrides
    }
}
