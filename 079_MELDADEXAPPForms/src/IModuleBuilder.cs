/*
 * Describes a module and builds its context from a manager and a string parameter.
 */
using MELDADEX.APP.Common;
using System;


namespace MELDADEX.APP.Forms
{
    public interface IModuleBuilder
    {
        ModuleDescriptor Descriptor { get; }
        ModuleContextBase GetModule(IModuleManager manager, String param);
    }
}
