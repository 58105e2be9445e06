using System.ComponentModel;
using MELDADEX.APP.DB;

namespace MELDADEX.APP.BO
{
    /// <summary>
    /// The business object behind a list form: the records it shows, the table view its
    /// filters, sort order and record limit go into, and the page it loaded.
    /// </summary>
    public abstract class boBaseList
    {
        private readonly IBusinessContext _context;
        private readonly rrTableView _view;

        protected boBaseList(IBusinessContext context, rrTable table)
        {
            _context = context;
            _view = new rrTableView(table);
            Pages = 1;
            State = ListLoadState.Complete;
        }

        public BusinessContext Context
        {
            get { return _context as BusinessContext; }
        }

        protected IBusinessContext BusinessContext
        {
            get { return _context; }
        }

        protected SqlDatabase Database
        {
            get { return ((IDatabaseContext)_context).Database; }
        }

        public rrTableView View
        {
            get { return _view; }
        }

        public abstract IBindingList List { get; }

        public int Pages { get; protected set; }

        public int CurrentPage { get; protected set; }

        public ListLoadState State { get; protected set; }

        /// <summary>
        /// Called once the form's settings (the record limit) are in the view.
        /// </summary>
        public virtual void Prepare()
        {
        }

        public void Load(int page)
        {
            CurrentPage = page;
            OnLoad(page);
        }

        /// <summary>
        /// Loads the page that holds the text in the sorted column; only a partly loaded list
        /// can, and says so.
        /// </summary>
        public virtual bool Load(string text)
        {
            return false;
        }

        /// <summary>
        /// Reads the list again after the record of the key changed; true when the record is in it.
        /// </summary>
        public virtual bool Resync(int key)
        {
            OnLoad(CurrentPage);
            return true;
        }

        public virtual bool AccessOK(AccessTokenType access)
        {
            return true;
        }

        protected abstract void OnLoad(int page);
    }
}
