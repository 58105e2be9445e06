/*
 * Presents account groups for selection and display, wrapping each raw group record in an
 * AccountGroup that resolves its payment term and finance charge IDs to names. The group, term and
 * charge dictionaries are read once, on the first AccountGroups read, and the built array is
 * cached, so later reads return the same objects. Choosing a SelectedItem raises a change and then
 * switches editing off, so IsEditing changes only when it was true.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using MELDADEX.APP.BO;
using MELDADEX.RMS.AR.BO;
using MELDADEX.RMS.BO;

namespace ARAddin.Model
{
    public class AccGroupModel : INotifyPropertyChanged
    {
        private boAccountCreate _acc;
        private IEnumerable<AccountGroup> _grps;
        private AccountGroup _selectedItem;
        
        public AccGroupModel(boAccountCreate acc)
        {
            _acc = acc;
        }        

        public IEnumerable<AccountGroup> AccountGroups
        {
            get
            {
                // Cached after the first build, so dictionary changes made later are not reflected
                // here.
                if (_grps != null) return _grps;

                var grparr = _acc.CH.Dictionary.AccountGroups.ToArray();
                // Terms and charges are copied to arrays once and shared by every AccountGroup
                // built in this pass, so name lookups do not query the dictionary again.
                var paytrms = _acc.CH.Dictionary.PaymentTerms.ToArray();
                var finChrg = _acc.CH.Dictionary.FinanceCharges.ToArray();

                var list = new List<AccountGroup>();
                AccountGroup grp = null;

                foreach (var item in grparr)
                {
                    grp = new AccountGroup(item, paytrms, finChrg);
                    list.Add(grp);
                }

                _grps = list.ToArray();
                return _grps;
            }
        }

        //Notification when a property changes
        public event PropertyChangedEventHandler PropertyChanged;

        public AccountGroup SelectedItem
        {
            get
            {
                return _selectedItem;
            }
            set
            {
                _selectedItem = value;

                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("SelectedItem"));

                // This runs after the SelectedItem notification, so a listener reacting to
                // SelectedItem still sees the old editing state.
                IsEditing = false;
            }
        }

        #region editing control

        private bool _isEditing;

        /// <summary>
        /// Gets or sets a value indicating whether something is being edited or not.
        /// </summary>
        /// <value><c>true</c> if this instance is editing; otherwise, <c>false</c>.</value>
        public bool IsEditing
        {
            get
            {
                return _isEditing;
            }
            set
            {
                // IsEditing is raised only on an actual change, unlike SelectedItem, which
                // notifies on every set even when the value is the same.
                if (!_isEditing.Equals(value))
                {
                    _isEditing = value;

                    if (PropertyChanged != null)
                        PropertyChanged(this, new PropertyChangedEventArgs("IsEditing"));
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Read-only display wrapper over one group record; nothing here writes back to the record.
    /// </summary>
    public class AccountGroup
    {
        private lorAccountGroup _rec;
        private lorFinanceCharge[] _finCharges;
        private lorPaymentTerms[] _payTerms;

        public AccountGroup(lorAccountGroup accGrp, lorPaymentTerms[] payTerms, lorFinanceCharge[] finCharges)
        {
            _rec = accGrp;
            _payTerms = payTerms;
            _finCharges = finCharges;
        }

        /// <summary>
        /// Exposes the underlying record itself, typed as object.
        /// </summary>
        public object data
        {
            get { return _rec; }
        }

        public int ID
        {
            get
            {
                return _rec.ID;
            }
        }

        public string Code
        {
            get
            {
                return _rec.Code;
            }
        }

        public string Name
        {
            get
            {
                return _rec.Name;
            }
        }

        public string FinanceCharge
        {
            get
            {
                // An ID of 0 means no charge and yields an empty string without searching. An ID
                // with no match also yields an empty string: FinChargeID 7 with charges 3 and 5
                // gives "".
                if (_rec.FinChargeID == 0) return string.Empty;

                var fcharge = _finCharges.FirstOrDefault((fc)=> 
                {
                    return fc.ID == _rec.FinChargeID;
                });

                if (fcharge != null) return fcharge.Name;
                return string.Empty;
            }
        }

        public string PaymentTerm
        {
            get
            {
                // Same lookup rule as FinanceCharge: 0 or an unmatched ID gives an empty string;
                // otherwise the first term whose ID matches supplies the name.
                if (_rec.PayTermsID == 0) return string.Empty;

                var payT = _payTerms.FirstOrDefault((payTerm) =>
                {
                    return payTerm.ID == _rec.PayTermsID;
                });

                if (payT != null) return payT.Name;
                return string.Empty;
            }
        }

        public decimal CreditLimit
        {
            get
            {
                return _rec.CreditLimit;
            }
        }
    }
}
