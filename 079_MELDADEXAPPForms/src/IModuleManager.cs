/*
 * Enumerates module contexts and indexes them by Int32 number. It also exposes the shared business
 * context, settings, form data, card and lookup form managers, the MDI controller and
 * QueryInterface.
 */
using MELDADEX.APP.BO;
using MELDADEX.APP.Common;
using System;
using System.Collections;
using System.Collections.Generic;

namespace MELDADEX.APP.Forms
{
    public interface IModuleManager : IEnumerable<IModuleContext>
    {
        IBusinessContext Context { get; }
        Int32 CoreNumber { get; }
        IModuleContext this[Int32 number] { get; }
        SettingsFile Settings { get; }
        FormSettings FormData { get; }
        CardFormManager CardForm { get; }
        LookupFormManager LookupForm { get; }

        /// <summary>
        /// Because modules is a params array, callers may pass any number of module numbers, or
        /// none at all.
        /// </summary>
        ILookupable LookupTable(String table, Int32 subtype, ILookupFormRule rule, String code, params Int32[] modules);

        IMDIController Controller { get; }
        T QueryInterface<T>() where T : class;
    }
}
