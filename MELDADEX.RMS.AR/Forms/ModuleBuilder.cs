// Stand-in for the legacy AR module's builder, which the Central Manager loads by name
// ("MELDADEX.RMS.AR.Forms.ModuleBuilder, MELDADEX.RMS.AR.Forms"): module 111, "AR".
using System;
using MELDADEX.APP.Common;
using MELDADEX.APP.Forms;

namespace MELDADEX.RMS.AR.Forms
{
    public class ModuleBuilder : IModuleBuilder
    {
        public ModuleDescriptor Descriptor { get; } = new ModuleDescriptor(111, "AR", new Version(1, 0));

        public ModuleContextBase GetModule(IModuleManager manager, string param)
        {
            return new ModuleContext(manager, Descriptor);
        }
    }
}
