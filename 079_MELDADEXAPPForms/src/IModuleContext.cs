/*
 * Gives one module's descriptor, manager, business context, settings and form data. It also offers
 * Execute by key, a remote flag, lookup access, and QueryInterface, whose constraint limits the
 * requested type to reference types.
 */
using MELDADEX.APP.BO;
using MELDADEX.APP.Common;
using System;

namespace MELDADEX.APP.Forms
{
    public interface IModuleContext
    {
        ModuleDescriptor Descriptor { get; }
        IModuleManager Manager { get; }
        IBusinessContext Context { get; }
        SettingsFile Settings { get; }
        FormSettings FormData { get; }

        /// <summary>
        /// When a caller omits filter, it is passed as null.
        /// </summary>
        void Execute(String key, String param, object filter = null);
        Boolean IsRemote { get; }
        ILookupFormRule LookupRule { get; }
        ILookupable LookupTable(String table, Int32 subtype, ILookupFormRule rule, String code);
        IModuleLookup Lookup { get; }

        T QueryInterface<T>() where T : class;
    }
}
