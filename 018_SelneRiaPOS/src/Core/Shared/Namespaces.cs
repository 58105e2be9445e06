// Namespaces of this assembly that parts of the POS import and that hold no type of their own here.
namespace SelneRia.POS.Core.Shared.Models { }
namespace SelneRia.POS.Core.Shared.Constants { }
namespace SelneRia.POS.Core.Shared.Interfaces { }
namespace SelneRia.POS.Core.Shared.ViewModels { }
