/*
 * Offers the account managers from the dictionary for selection. It follows the same
 * select-then-leave-editing pattern as the other lookup models: setting SelectedItem notifies and
 * then forces IsEditing to false.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using MELDADEX.RMS.AR.BO;

namespace ARAddin.Model
{
    public class AccManagerModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;        

        private IEnumerable<lorAccountManager> _mgrs;
        private boAccountCreate _accCr;
        private lorAccountManager _selected;

        public AccManagerModel(boAccountCreate accCr)
        {
            _accCr = accCr;
        }

        public IEnumerable<lorAccountManager> AccountManagers
        {
            get
            {
                if (_mgrs == null)
                {                    
                    // The Select() result is fetched on the first read and kept for every later
                    // read.
                    _mgrs = _accCr.CH.Dictionary.AccountManagers.Select();
                }

                return _mgrs;
            }
        }

        public lorAccountManager SelectedItem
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

                // Any new selection ends editing; the IsEditing setter notifies only when editing
                // was previously true.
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
                // The Equals guard suppresses IsEditing notifications when the value is unchanged,
                // so repeated sets of false are silent.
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
