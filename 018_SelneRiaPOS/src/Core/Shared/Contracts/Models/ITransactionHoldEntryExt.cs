/*
 * Declares ITransactionHoldEntryExt as an IExtModel with no members of its own.
 */
using SelneRia.POS.Core.Shared.BaseClasses;

namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    public interface ITransactionHoldEntryExt : IExtModel
    {
    }
}
