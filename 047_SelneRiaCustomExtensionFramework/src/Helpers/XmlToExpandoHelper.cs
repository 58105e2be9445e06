/*
 * Loads an XML file into a tree of dynamic ExpandoObjects. Parse(string) returns null if loading
 * fails for any reason. The private recursive Parse groups each node's children by name. Leaf-like
 * children become strings, or a List<string> when the name repeats. Children with element content
 * become nested ExpandoObjects, always wrapped in a List<object>, even when there is only one. Add
 * and HasProperty work through ExpandoObject's IDictionary<string, object> view.
 */
using System.Collections.Generic;
using System.Dynamic;
using System.Xml;

namespace SelneRia.CustomExtension.Framework.Helpers
{
    public static class XmlToExpandoHelper
    {
        /// <summary>
        /// A name that is already present makes Add throw ArgumentException, as with any dictionary
        /// key.
        /// </summary>
        public static void Add(this ExpandoObject obj, string propertyName, object value)
        {
            ((IDictionary<string, object>)obj).Add(propertyName, value);
        }

        public static bool HasProperty(object obj, string propertyName)
        {
            // obj must implement IDictionary<string, object>, such as an ExpandoObject, otherwise
            // the as-cast gives null and the call throws.
            return (obj as IDictionary<string, object>).ContainsKey(propertyName);
        }

        public static ExpandoObject Parse(string xmlFileName)
        {
            var doc = new XmlDocument();
            // With no resolver, loading does not fetch external resources such as DTDs or
            // entities.
            doc.XmlResolver = null;
            try
            {
                doc.Load(xmlFileName);
            }
            catch
            {
                return null;
            }

            dynamic result = new ExpandoObject();
            // The document node is passed, so its top-level nodes, including the root element,
            // become the members of the result.
            Parse(result, doc);

            return result;
        }

        private static void Parse(ExpandoObject obj, XmlNode node)
        {
            Dictionary<string, List<object>> keys = new Dictionary<string, List<object>>();
            Dictionary<string, List<string>> tempValues = new Dictionary<string, List<string>>();
            // ChildNodes does not include attributes, so attribute values never appear in the
            // result.
            foreach (XmlNode childNode in node.ChildNodes)
            {
                // text node already has a value property
                if (!childNode.HasChildNodes || (childNode.ChildNodes.Count == 1 && !(childNode.FirstChild is XmlElement)))
                {
                    // Elements with no children, or with a single child that is not an element
                    // (such as a text node), become their InnerText.
                    if (!tempValues.ContainsKey(childNode.Name))
                    {
                        tempValues.Add(childNode.Name, new List<string>());
                    }

                    tempValues[childNode.Name].Add(childNode.InnerText);
                }
                else
                {
                    dynamic child = new ExpandoObject();
                    // The recursion runs once for each level of nesting, and the child gets its
                    // members before it is stored.
                    XmlToExpandoHelper.Parse(child, childNode);

                    if (!keys.ContainsKey(childNode.Name))
                    {
                        keys.Add(childNode.Name, new List<object>());
                    }

                    keys[childNode.Name].Add(child);
                }
            }

            // Element groups are added first and text groups second, so a name used in both ways,
            // as in <a>x</a><a><b/></a>, reaches Add twice and throws.
            foreach (KeyValuePair<string, List<object>> pair in keys)
            {
                Add(obj, pair.Key, pair.Value);
            }

            foreach (KeyValuePair<string, List<string>> pair in tempValues)
            {
                if (pair.Value.Count != 0)
                {
                    // For example, <r><n>1</n><n>2</n><m>x</m></r> gives r.n as a list holding "1"
                    // and "2", and r.m as the string "x".
                    if (pair.Value.Count == 1)
                    {
                        Add(obj, pair.Key, pair.Value[0]);
                    }
                    else
                    {
                        Add(obj, pair.Key, pair.Value);
                    }
                }
            }
        }
    }
}
