/*
 * Offers finance charges for selection, reading them from the dictionary into an array on first
 * access and caching that array. Setting SelectedItem always notifies and then turns editing off.
 * That raises IsEditing only if editing was on.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using MELDADEX.RMS.AR.BO;

namespace ARAddin.Model
{
    public class FinanceChargesModel : INotifyPropertyChanged
    {
        private IEnumerable<lorFinanceCharge> _finCharges;

        private boAccountCreate _accCr;
        private lorFinanceCharge _selected;

        public FinanceChargesModel(boAccountCreate accCr)
        {
            _accCr = accCr;
        }

        //Notification when a property changes
        public event PropertyChangedEventHandler PropertyChanged;

        public IEnumerable<lorFinanceCharge> FinanceCharges
        {
            get
            {
                if (_finCharges == null)
                {
                    // Copied to an array once; later dictionary changes are not seen by this
                    // model.
                    _finCharges = _accCr.CH.Dictionary.FinanceCharges.ToArray();
                }

                return _finCharges;
            }
        }

        public lorFinanceCharge SelectedItem
        {
            get
            {
                return _selected;
            }
            set
            {
                _selected = value;

                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("SelectedItem"));

                // This runs after the SelectedItem notification, so handlers of that event still
                // see the previous editing state.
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
                // Skips the notification when the value is unchanged, so repeated sets of false
                // are silent.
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
}
