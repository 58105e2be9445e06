// Stand-in for the legacy RMS forms module's builder, which the Central Manager loads by name
// ("MELDADEX.RMS.Forms.ModuleBuilder, MELDADEX.RMS.Forms"): it gives the module's context.
using System;
using MELDADEX.APP.BO;
using MELDADEX.APP.Common;
using MELDADEX.APP.Forms;

namespace MELDADEX.RMS.Forms
{
    public class ModuleBuilder : IModuleBuilderCore
    {
        public ModuleDescriptor Descriptor { get; } = new ModuleDescriptor(110, "RMS", new Version(1, 0));

        public string Title => Descriptor.Title;

        public IBusinessContext GetContext(string[] args)
        {
            return null;
        }

        public ModuleContextBase GetModule(IModuleManager manager, string param)
        {
            return new ModuleContext(manager, Descriptor);
        }
    }
}
