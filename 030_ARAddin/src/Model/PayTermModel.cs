using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using MELDADEX.RMS.AR.BO;

namespace ARAddin.Model
{
    /// <summary>
    /// Lists the payment terms for a picker and tracks the selected term and the edit state.
    /// </summary>
    public class PayTermModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;        

        private IEnumerable<lorPaymentTerms> _terms;
        private boAccountCreate _accCr;
        private lorPaymentTerms _selected;

        public PayTermModel(boAccountCreate accCr)
        {
            _accCr = accCr;
        }

        public IEnumerable<lorPaymentTerms> PaymentTerms
        {
            get
            {
                // Fetched once from the dictionary; later reads reuse the first result.
                if (_terms == null)
                {                    
                    _terms = _accCr.CH.Dictionary.PaymentTerms.Select();
                }

                return _terms;
            }
        }

        public lorPaymentTerms SelectedItem
        {
            get
            {
                return _selected;
            }
            set
            {
                // Notifies on every set, even the same value, and always leaves edit mode.
                _selected = value;

                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("SelectedItem"));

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
