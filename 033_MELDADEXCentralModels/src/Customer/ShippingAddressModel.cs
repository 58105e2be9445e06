/*
 * Holds one customer shipping address as a synchronizable record and formats it for display. Most
 * properties read and write plain fields with no change notification. IsPrimary raises a
 * notification only when its value actually changes, and NotifyAll raises one for every public
 * property at once. Equals and GetHashCode compare records by ids and address text, ignoring
 * timestamps and state flags. The constructor sets every text field to empty, so FullAddress and
 * Equals start from empty strings, not null.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Reflection;

namespace MELDADEX.Central.Models.Customer
{
    public class ShippingAddressModel : SynchronizableModel
    {
        /// <summary>
        /// Backing field for IsPrimary, the only property here whose setter raises a change
        /// notification.
        /// </summary>
        private bool _isPrimary;
        private string _address;
        private string _address2;
        private string _city;
        private string _company;
        private string _country;
        private int _customerId;
        private int _hqid;
        private DateTime _lastUpdated;
        private string _name;
        private string _state;
        private int _storeId;
        private string _zip;
        private string _emailAddress;
        private string _phoneNumber;
        private string _faxNumber;

        public string Address
        {
            get
            {
                return _address;
            }

            set
            {
                this._address = value;
            }
        }

        public string Address2
        {
            get
            {
                return _address2;
            }

            set
            {
                this._address2 = value;
            }
        }

        public string City
        {
            get
            {
                return _city;
            }

            set
            {
                this._city = value;
            }
        }

        public string Company
        {
            get
            {
                return _company;
            }

            set
            {
                this._company = value;
            }
        }

        public string Country
        {
            get
            {
                return _country;
            }

            set
            {
                this._country = value;
            }
        }

        public int CustomerID
        {
            get
            {
                return this._customerId;
            }

            set
            {
                this._customerId = value;
            }
        }

        public int HQID
        {
            get
            {
                return this._hqid;
            }

            set
            {
                this._hqid = value;
            }
        }

        public DateTime LastUpdated
        {
            get
            {
                return _lastUpdated;
            }

            set
            {
                this._lastUpdated = value;
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }

            set
            {
                this._name = value;
            }
        }

        public string State
        {
            get
            {
                return _state;
            }

            set
            {
                this._state = value;
            }
        }

        public int StoreID
        {
            get
            {
                return _storeId;
            }

            set
            {
                this._storeId = value;
            }
        }

        public string Zip
        {
            get
            {
                return _zip;
            }

            set
            {
                this._zip = value;
            }
        }

        /// <summary>
        /// ID is compared in Equals and hashed, while the [Key] AutoID below is neither, so two
        /// rows with different AutoID values can still be equal.
        /// </summary>
        public int ID { get; set; }

        [Key]
        public int AutoID
        {
            get;
            set;
        }

        public string EmailAddress
        {
            get
            {
                return _emailAddress;
            }

            set
            {
                _emailAddress = value;
            }
        }

        public string PhoneNumber
        {
            get
            {
                return _phoneNumber;
            }

            set
            {
                _phoneNumber = value;
            }
        }

        public string FaxNumber
        {
            get
            {
                return _faxNumber;
            }

            set
            {
                _faxNumber = value;
            }
        }

        public bool IsPrimary
        {
            get
            {
                return _isPrimary;
            }

            set
            {
                // Raising only on a real change means assigning the current value again notifies
                // nobody.
                if (_isPrimary != value)
                {
                    _isPrimary = value;
                    NotifyPropertyChanged(nameof(IsPrimary));
                }
            }
        }

        /// <summary>
        /// Joins the non-blank parts, each followed by a space, with ", " after City. Example:
        /// Address "1 Main", blank Address2, City "Springfield", State "IL", Zip "62701", empty
        /// Country gives "1 Main Springfield, IL 62701 ". The trailing space is kept. With every
        /// part blank the result is ", ".
        /// </summary>
        public string FullAddress
        {
            get
            {

                string fullAddress = string.Empty;
                if (!string.IsNullOrWhiteSpace(Address))
                {
                    fullAddress += Address + " ";
                }
                if (!string.IsNullOrWhiteSpace(Address2))
                {
                    fullAddress += Address2 + " ";
                }
                if (!string.IsNullOrWhiteSpace(City))
                {
                    fullAddress += City;
                }
                // The separator is appended even when City is blank, so an address with no city
                // still shows ", " before the state.
                fullAddress += ", ";
                if (!string.IsNullOrWhiteSpace(State))
                {
                    fullAddress += State + " ";
                }
                if (!string.IsNullOrWhiteSpace(Zip))
                {
                    fullAddress += Zip + " ";
                }
                if (!string.IsNullOrWhiteSpace(Country))
                {
                    fullAddress += Country + " ";
                }
                return fullAddress;

            }
        }

        /// <summary>
        /// Plain auto-property, so changing it raises no notification.
        /// </summary>
        public bool IsUpdating
        {
            get; set;
        }

        /// <summary>
        /// GetType() returns the runtime type, so a derived type's public properties are also
        /// announced, including computed ones such as FullAddress.
        /// </summary>
        public void NotifyAll()
        {
            PropertyInfo[] properties = this.GetType().GetProperties();
            foreach (var item in properties)
            {
                NotifyPropertyChanged(item.Name);
            }
        }
        /// <summary>
        /// Matches any ShippingAddressModel, including derived types, on ids and all text fields
        /// using case-sensitive ordinal ==. Null and empty strings count as different. AutoID,
        /// LastUpdated, IsPrimary, IsDeleted and IsUpdating are not compared.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is ShippingAddressModel)
            {
                ShippingAddressModel model = obj as ShippingAddressModel;
                return model.ID == ID && model.CustomerID == CustomerID && model.HQID == HQID && model.StoreID == StoreID &&
                    model.Address == Address && model.Address2 == Address2 && model.City == City && model.Company == Company &&
                    model.EmailAddress == EmailAddress && model.FaxNumber == FaxNumber && model.Country == Country &&
                    model.Name == Name && model.PhoneNumber == PhoneNumber && model.State == State && model.Zip == Zip;
            }
            return false;
        }
        /// <summary>
        /// Uses only ID, CustomerID, HQID, StoreID, Address and Zip. All of these are also compared
        /// in Equals, so equal objects get equal hashes. unchecked lets the multiply-and-add wrap
        /// on overflow instead of throwing. The hash changes when any of these properties change,
        /// so do not alter them while the model is a dictionary key or a set member.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                int hash = 17;
                hash = hash * 31 + ID;
                hash = hash * 31 + CustomerID;
                hash = hash * 31 + HQID;
                hash = hash * 31 + StoreID;
                hash = hash * 31 + (Address == null ? 0 : Address.GetHashCode());
                hash = hash * 31 + (Zip == null ? 0 : Zip.GetHashCode());
                return hash;
            }
        }
        /// <summary>
        /// DateTime.Now stamps local time at construction. HQID = 0 only restates the int default.
        /// </summary>
        public ShippingAddressModel()
        {
            HQID = 0;
            Address = string.Empty;
            Address2 = string.Empty;
            City = string.Empty;
            Company = string.Empty;
            EmailAddress = string.Empty;
            FaxNumber = string.Empty;
            Country = string.Empty;
            Name = string.Empty;
            PhoneNumber = string.Empty;
            State = string.Empty;
            Zip = string.Empty;
            LastUpdated = DateTime.Now;
        }
        public bool IsDeleted { get; set; }
    }
}
