/*
 * Holds the customer links of one account for binding. The link list is opened on the first read
 * of CustomerLinks and reopened after every add or delete. Each reload raises a CustomerLinks
 * change so bound views refresh. The account id given at construction is reused for every reopen.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using MELDADEX.RMS.AR.BO;
using MELDADEX.RMS.BO;

namespace ARAddin.Model
{
    public class ARLinkModel : INotifyPropertyChanged
    {
        private boAccountLink _link;

        private int _accountId;
        private IBindingList _custLinks;

        public ARLinkModel(int accountId, boAccountLink accLink)
        {
            _link = accLink;
            _accountId = accountId;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public IBindingList CustomerLinks
        {
            get
            {
                // _custLinks serves only as a loaded flag here; the getter returns the link
                // object's current List, which Load refreshes.
                if (_custLinks == null) Load();

                return _link.List;
            }
        }

        public void AddLink(borCustomerBase customer)
        {
            _link.Add(customer);
            Load();
        }

        public void DeleteLink(borAccountLink rec)
        {
            rec.Delete();
            Load();
        }

        private void Load()
        {
            _link.Open(_accountId);
            _custLinks = _link.List;

            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs("CustomerLinks"));
        }
    }
}
