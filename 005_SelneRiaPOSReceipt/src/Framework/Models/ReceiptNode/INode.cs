/*
 * Common contract for receipt nodes: the source XmlNode, a settable parent and value, a free Tag
 * object, the type name, content text and XML output.
 */
using System.Xml;

namespace SelneRia.POS.Receipt.Framework.Models.ReceiptNode
{
    public interface INode
    {
        XmlNode Source
        {
            get;
        }

        string Value
        {
            get;
            set;
        }

        IParentNode Parent
        {
            get;
            set;
        }

        object Tag
        {
            get;
            set;
        }

        string NodeType
        {
            get;
        }

        string ContentValue
        {
            get;
            set;
        }

        string GetXml();
    }
}
