// Stand-in for the legacy AR module's context: it offers no applications of its own; its lookup
// finds accounts.
using MELDADEX.APP.Common;
using MELDADEX.APP.Forms;

namespace MELDADEX.RMS.AR.Forms
{
    public class ModuleContext : ModuleContextBase
    {
        private readonly ModuleDescriptor _descriptor;

        public ModuleContext(IModuleManager manager, ModuleDescriptor descriptor) : base(manager)
        {
            _descriptor = descriptor;
        }

        public override ModuleDescriptor Descriptor => _descriptor;

        public override void Execute(string key, string param, object filters = null)
        {
        }

        public override IModuleLookup Lookup => new ModuleLookup(Context);

        public override ModuleAppBase[] GetApplications()
        {
            return new ModuleAppBase[0];
        }
    }
}
