using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Helpers;
using MELDADEX.Rabbit.Data;

namespace ARAddin.Core
{
}
