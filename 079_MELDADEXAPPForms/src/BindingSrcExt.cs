/*
 * Wraps a BindingSource to track edits and keep bound controls in step with their data source.
 * Binding completion events set Modified after a successful write to the data source and send
 * failed writes to Dialog error handling. When ChangeNotification is already on at the moment the
 * data source is assigned, it subscribes to the source's field and property change events. A field
 * change rereads every binding on that field and is then forwarded through FieldChanged. The map
 * from field name to bindings is built lazily on the first field change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using MELDADEX.APP.BO;

namespace MELDADEX.APP.Forms
{
    public class BindingSrcExt
    {
        /// <summary>
        /// Holds the bindings for one field name. Entry holds a single Binding until a second
        /// binding appears; CreateList then moves it into List and Entry becomes null.
        /// </summary>
        private class BindingEntry
        {
            private Binding _entry;
            private List<Binding> _list;
            public BindingEntry(Binding entry)
            {
                if (entry == null)
                {
                    throw new ArgumentNullException("entry");
                }
                _entry = entry;
            }

            public Binding Entry
            {
                get
                {
                    return _entry;
                }
            }

            public List<Binding> List
            {
                get
                {
                    return _list;
                }
            }

            /// <summary>
            /// A repeated call returns at once, so the list is never rebuilt and the first binding
            /// is not lost.
            /// </summary>
            public void CreateList()
            {
                if (_list != null)
                {
                    return;
                }
                _list = new List<Binding>();
                _list.Add(_entry);
                _entry = null;
            }

            /// <summary>
            /// Entry is null only after CreateList has run, so exactly one of the two branches does
            /// work.
            /// </summary>
            public void Refresh()
            {
                if (_entry != null)
                {
                    _entry.ReadValue();
                    return;
                }
                if (_list != null)
                {
                    foreach (Binding b in _list)
                    {
                        b.ReadValue();
                    }
                }
            }
        }

        public event FieldChangedEventHandler FieldChanged;

        /// <summary>
        /// Defaults to true, so a failed write to the data source cancels the binding completion
        /// unless a caller clears CancelException.
        /// </summary>
        private bool _cancelex = true;
        public BindingSrcExt(BindingSource source)
        {
            if (source == null) { throw new ArgumentNullException("source"); }
            _source = source;
            _source.DataSourceChanged += new EventHandler(DataSourceChanged);
            _source.BindingComplete += new BindingCompleteEventHandler(BindingComplete);
        }

        private BindingSource _source;
        private Dictionary<string, BindingEntry> _blist;
        private bool _notify;
        /// <summary>
        /// This flag is read only in DataSourceChanged, so it must be true before the data source
        /// is assigned. Turning it on later does not subscribe to the current source.
        /// </summary>
        public bool ChangeNotification
        {
            get
            {
                return _notify;
            }
            set
            {
                _notify = value;
            }
        }

        private bool _modified;
        /// <summary>
        /// Set by each successful write from a control to the source. Cleared by ResetModified or
        /// by any data source change.
        /// </summary>
        public bool Modified
        {
            get
            {
                return _modified;
            }
        }

        public void ResetModified()
        {
            _modified = false;
        }

        public bool CancelException
        {
            get { return _cancelex; }
            set { _cancelex = value; }
        }

        void BindingComplete(object sender, BindingCompleteEventArgs e)
        {
            //handle error from validation
            if (e.BindingCompleteContext == BindingCompleteContext.DataSourceUpdate)
            {
                if (e.BindingCompleteState == BindingCompleteState.Success)
                {
                    _modified = true;
                }
                else
                {
                    if (e.BindingCompleteState == BindingCompleteState.Exception && e.Exception != null)
                    {
                        Dialog.HandleError(this, e.Exception);
                    }
                    else if (!string.IsNullOrEmpty(e.ErrorText))
                    {
                        Dialog.HandleError(e.ErrorText);
                    }
                    // A failed write that has neither an exception nor error text shows nothing,
                    // but it is still cancelled according to CancelException.
                    e.Cancel = _cancelex;
                }
                // Runs after both success and failure, pulling the data source value back into the
                // control. The control then shows what the source actually holds, which after a
                // rejected write is the earlier value.
                e.Binding.ReadValue();
            }
        }

        void DataSourceChanged(object sender, EventArgs e)
        {
            // Any data source change clears Modified, even when notifications are off.
            _modified = false;
            if (!_notify) { return; }
            if (sender == null) { return; }
            BindingSource bs = sender as BindingSource;
            if (bs == null) { return; }
            if (bs.DataSource == null) { return; }
            INotifyFieldChanged nfc = bs.DataSource as INotifyFieldChanged;
            if (nfc != null)
            {
                nfc.FieldChanged += new FieldChangedEventHandler(FieldChangedHandler);
            }
            INotifyPropertyChanged npc = bs.DataSource as INotifyPropertyChanged;
            if (npc != null)
            {
                npc.PropertyChanged += new PropertyChangedEventHandler(PropertyChangedHandler);
            }
        }

        void PropertyChangedHandler(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                if (e != null)
                {
                    if (FieldChanged != null)
                    {
                        // Property changes are only re-raised as FieldChanged with the property
                        // name. Unlike field changes, they do not reread bindings.
                        FieldChanged(this, new FieldChangedEventArgs(e.PropertyName));
                    }
                }
            }
            catch (Exception ex)
            {
                Dialog.HandleError(this, ex);
            }
        }

        void FieldChangedHandler(object sender, FieldChangedEventArgs e)
        {
            try
            {
                if (e == null) { return; }
                if (string.IsNullOrEmpty(e.FieldName)) { return; }

                PrepareBinding();

                BindingEntry be;
                // A field with no bound control is skipped here but is still forwarded below.
                if (_blist.TryGetValue(e.FieldName, out be))
                {
                    be.Refresh();
                }

                if (FieldChanged != null)
                {
                    FieldChanged(this, e);
                }
            }
            catch (Exception ex)
            {
                Dialog.HandleError(this, ex);
            }
        }

        void PrepareBinding()
        {
            // The map is built once from the CurrencyManager's current bindings. Bindings added
            // after that point are not picked up.
            if (_blist != null) { return; }
            _blist = new Dictionary<string, BindingEntry>();
            string fname;
            BindingEntry be;
            foreach (Binding b in _source.CurrencyManager.Bindings)
            {
                fname = b.BindingMemberInfo.BindingField;
                if (!string.IsNullOrEmpty(fname))
                {
                    if (_blist.TryGetValue(fname, out be))
                    {
                        if (be.List == null)
                        {
                            // This is the second binding for the field, so the entry is converted
                            // to list form before adding. For example, two controls bound to
                            // "Price" end up in one list of two.
                            be.CreateList();
                        }
                        be.List.Add(b);
                    }
                    else
                    {
                        _blist[fname] = new BindingEntry(b);
                    }
                }
            }
        }
    }
}
