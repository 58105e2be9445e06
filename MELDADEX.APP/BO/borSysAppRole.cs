using System.ComponentModel;

namespace MELDADEX.APP.BO
{
    /// <summary>
    /// A role of an application (RR_AppRole): its code, name and whether it is inactive.
    /// </summary>
    public class borSysAppRole : lorBase, INotifyPropertyChanged
    {
        private bool _inactive;

        public event PropertyChangedEventHandler PropertyChanged;

        [Browsable(false)]
        public int AppID { get; set; }

        public bool Inactive
        {
            get { return _inactive; }
            set { _inactive = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Inactive")); }
        }
    }
}
