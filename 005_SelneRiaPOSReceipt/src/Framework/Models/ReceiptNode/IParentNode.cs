/*
 * Receipt node that also exposes an ordered, mutable list of child nodes.
 */
using System.Collections.Generic;

namespace SelneRia.POS.Receipt.Framework.Models.ReceiptNode
{
    public interface IParentNode : INode
    {
        List<INode> Children
        {
            get;
        }
    }
}
