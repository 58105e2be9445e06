/*
 * Keeps a registry of module contexts made by module builders and gives them shared services: the
 * business context, the lookup and card form managers, and the form settings, all set up at
 * construction. Add asks a builder for a context and stores it in a sorted list under its
 * descriptor key. AddCore does the same and also records that module's number as the core number.
 * Callers can then fetch a module by number, enumerate all registered modules in key order, or
 * have LookupTable search a chosen set of modules for the first one that supplies a lookup table.
 */
using System.Collections;
using System.Collections.Generic;
using MELDADEX.APP.BO;
using MELDADEX.APP.Common;
using MELDADEX.APP.Forms;

namespace MELDADEX.Central.Manager.UiControllers.ARHelper
{
    ///<summary>
    ///ManagmentStrategy
    ///Provide Services like Lookup, CardForm to known Modules.
    ///</summary>
    public class ModuleManager : IModuleManager, IEnumerable<IModuleContext>
    {
        private IBusinessContext _context;
        private LookupFormManager _lookfrm;
        private CardFormManager _cardfrm;
        /// <summary>
        /// Registered modules keyed by Descriptor.Key, kept in ascending key order, which is also
        /// the enumeration order; duplicate keys are rejected.
        /// </summary>
        private SortedList<int, ModuleContextBase> _modf;
        private SortedList<int, ModuleContextBase> _modl;
        private SortedList<int, ModuleAppMainBase> _appl;
        /// <summary>
        /// Stays 0 until AddCore registers a module.
        /// </summary>
        private int _corenumber;
        private bool _loaded;
        private SettingsFile _settings;
        private FormSettings _formdata;

        ///<summary>
        ///ModuleManager
        ///Constructor
        ///</summary>
        public ModuleManager(IBusinessContext context)
        {
            _context = context;
            // Both form managers get this manager as a back reference when they are created.
            _lookfrm = new LookupFormManager(this);
            _cardfrm = new CardFormManager(this);
            _modf = new SortedList<int, ModuleContextBase>();
            _modl = new SortedList<int, ModuleContextBase>();
            _appl = new SortedList<int, ModuleAppMainBase>();
            _formdata = new FormSettings(this);
        }

        ///<summary>
        ///this
        ///Retrieve module context by specified module number. 
        ///</summary>
        public IModuleContext this[int number]
        {
            get
            {
                ModuleContextBase context;
                // TryGetValue leaves context null for an unknown number, so the indexer returns
                // null instead of throwing.
                _modf.TryGetValue(number, out context);
                return context;
            }
        }

        ///<summary>
        ///AddCore
        ///Add core module to manager.
        ///</summary>
        public void AddCore(IModuleBuilderCore builder)
        {
            ModuleContextBase core = Add(builder);
            // If the builder yields no module, CoreNumber keeps its previous value, which is 0 on
            // a new manager; a null builder throws from Add before this point.
            if (core != null)
            {
                _corenumber = core.Descriptor.Number;
            }
        }

        ///<summary>
        ///Add
        ///Add a module to manager.
        ///</summary>
        public ModuleContextBase Add(IModuleBuilder builder)
        {
            if (builder == null)
            {
                throw new System.ArgumentNullException("builder");
            }
            // The builder creates the context and receives this manager plus null as its second
            // argument.
            ModuleContextBase context = builder.GetModule(this, null);
            if (context != null)
            {
                // SortedList.Add throws ArgumentException when a module with the same key is
                // already registered; a null context is not stored but is still returned.
                _modf.Add(context.Descriptor.Key, context);
            }
            return context;
        }

        ///<summary>
        ///Context
        ///Retrieve the current BusinessContext. 
        ///</summary>
        public IBusinessContext Context
        {
            get { return _context; }
        }

        ///<summary>
        ///CoreNumber
        ///Retrieve the core module number. 
        ///</summary>
        public int CoreNumber
        {
            get { return _corenumber; }
        }

        ///<summary>
        ///Settings
        ///Retrieve the setting file.
        /// </summary>
        public SettingsFile Settings
        {
            get { return _settings; }
        }

        ///<summary>
        ///FormData
        ///Retrieve the form setting reference.
        /// </summary>
        public FormSettings FormData
        {
            get { return _formdata; }
        }

        ///<summary>
        ///CardForm
        ///Retrieve the card form manager object.
        ///</summary>
        public CardFormManager CardForm
        {
            get { return _cardfrm; }
        }

        ///<summary>
        ///LookupForm
        ///Retrieve the lookup form manager object.
        ///</summary>
        public LookupFormManager LookupForm
        {
            get { return _lookfrm; }
        }

        ///<summary>
        ///Controller
        ///Retrieve the MDIController object.
        ///</summary>
        public IMDIController Controller
        {
            get;
        }

        ///<summary>
        ///GetEnumerator
        ///Retrieve a one pass forward IEnumerator value. 
        ///</summary>
        public IEnumerator<IModuleContext> GetEnumerator()
        {
            // Runs lazily in ascending key order; adding a module while an enumeration is in
            // progress makes the next step throw InvalidOperationException.
            foreach (ModuleContextBase m in _modf.Values)
            {
                yield return m;
            }
        }

        ///<summary>
        ///LookupTable
        ///Retrieve the specified lookup table.
        ///</summary>
        public ILookupable LookupTable(string table, int subtype, ILookupFormRule rule, string code, params int[] modules)
        {
            ILookupable data = null;
            ModuleContextBase module;
            // Modules are tried in the caller's order and the first non-null table wins. For
            // example, with modules 3 and 7, where 3 is unregistered or returns null, module 7's
            // table is returned. An empty list or no match gives null.
            foreach (int module_id in modules)
            {
                // On a miss TryGetValue resets module to null, so a module from an earlier pass is
                // never used again.
                _modf.TryGetValue(module_id, out module);
                if (module != null)
                {
                    data = module.LookupTable(table, subtype, rule, code);
                    if (data != null)
                    {
                        return data;
                    }
                }
            }
            return null;
        }

        public T QueryInterface<T>() where T : class
        {
            // Always returns null, whatever T is.
            return null;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            // The non-generic enumerator delegates to the generic iterator and keeps the same
            // order.
            return GetEnumerator();
        }
    }
}
