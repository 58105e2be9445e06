using System.Collections.Generic;
using System.Xml;

namespace SelneRia.POS.Receipt.Framework.Models.ReceiptNode
{
    /// <summary>
    /// Source is the XML node this one was built from. Parent and Tag are settable, so the tree can
    /// be relinked after serialization.
    /// </summary>
    public interface INode
    {
        XmlNode Source { get; }

        string Value { get; set; }

        IParentNode Parent { get; set; }

        object Tag { get; set; }

        string NodeType { get; }

        string ContentValue { get; set; }

        string GetXml();
    }

    /// <summary>
    /// Children is the live list, so callers edit the tree through it.
    /// </summary>
    public interface IParentNode : INode
    {
        List<INode> Children { get; }
    }
}
