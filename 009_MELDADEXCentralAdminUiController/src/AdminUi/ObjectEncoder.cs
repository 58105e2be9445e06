/*
 * Turns objects into byte arrays and back with BinaryFormatter, and into XML text and back with
 * XmlSerializer. Every method returns null for null input instead of throwing. Clone makes a deep
 * copy by writing to one memory stream and reading back from it. The static POSAddIn flag decides
 * whether binary reads resolve types through ObjectBinder, so it must be set before Deserialize or
 * Clone runs. TryParse wraps Parse and returns a value the caller supplies when parsing fails.
 */
using System;
using System.IO;

using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization;

namespace MELDADEX.Central.Admin.UiControllers.AdminUi
{
    public static class ObjectEncoder
    {
        /// <summary>
        /// Shared by the whole process, so changing it affects every later Deserialize and Clone
        /// call on any thread.
        /// </summary>
        public static bool POSAddIn = false;
        /// <summary> 
        /// Serializes the specified object as array of bytes. 
        /// </summary> 
        /// <param name="obj">The input object.</param> 
        /// <returns>The serialized object.</returns> 
        public static byte[] Serialize(object obj)
        {
            byte[] s;
            if (obj != null)
            {

                using (MemoryStream ms = new MemoryStream())
                {
                    BinaryFormatter f = new BinaryFormatter();
                    f.Serialize(ms, obj);
                    // ToArray returns only the bytes written, not the stream's whole buffer.
                    s = ms.ToArray();
                }
            }
            else
            {
                return null;
            }
            return s;
        }

        /// <summary> 
        /// Deserializes the specified byte array as a object. 
        /// </summary> 
        /// <param name="obj">The input byte array.</param> 
        /// <returns>The deserialized object.</returns> 
        public static object Deserialize(Byte[] obj)
        {
            object result;
            if (obj != null)
            {
                using (MemoryStream ms = new MemoryStream(obj))
                {
                    BinaryFormatter f = new BinaryFormatter();
                    if (POSAddIn)
                    {
                        f.Binder = new ObjectBinder();
                    }
                    result = f.Deserialize(ms);
                }
            }
            else
            {
                return null;
            }

            return result;
        }

        public static object Clone(object obj)
        {
            object copy;
            if (obj != null)
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    BinaryFormatter f = new BinaryFormatter();

                    if (POSAddIn)
                    {
                        f.Binder = new ObjectBinder();
                    }
                    f.Serialize(ms, obj);

                    // Moves back to the start so Deserialize reads the bytes just written; left at
                    // the end, it would find no data.
                    ms.Position = 0;

                    // Every object in the graph must be serializable. The copy shares no
                    // references with the original.
                    copy = f.Deserialize(ms);

                }
            }
            else
            {
                return null;
            }

            return copy;
        }

        /// <summary>
        /// Serializes the specified object as string
        /// </summary>
        /// <param name="obj">Serializes (non null) object to Xml string</param>
        /// <returns>if the object is null, return null.</returns>
        public static string ToString(object obj)
        {
            string s;

            if (null != obj)
            {
                // The writer's encoding is UTF-16, so the XML declaration says utf-16 even if the
                // text is saved in another encoding later.
                using (StringWriter textWriter = new StringWriter(System.Globalization.CultureInfo.InvariantCulture))
                {
                    // Uses the runtime type, so a derived object is written as itself; Parse must
                    // be given that same type to read it back.
                    XmlSerializer serializer = new XmlSerializer(obj.GetType());
                    serializer.Serialize(textWriter, obj);
                    s = textWriter.ToString();
                }
            }
            else
            {
                return null;
            }

            return s;
        }

        /// <summary>
        /// Deserializes the specified string object.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <param name="type">The type.</param>
        /// <returns>Deserialized object. Null if the string is null or empty</returns>
        public static object Parse(string obj, Type type)
        {
            object o;
            // An empty string also returns null, but whitespace-only text reaches the serializer
            // and throws.
            if (!string.IsNullOrEmpty(obj))
            {
                using (StringReader textReader = new StringReader(obj))
                {
                    XmlSerializer serializer = new XmlSerializer(type);
                    o = serializer.Deserialize(textReader);
                }
            }
            else
            {
                return null;
            }

            return o;
        }

        /// <summary>
        /// Catches every exception and returns err unchanged. Null or empty text still returns
        /// null, not err, because Parse does not throw for those.
        /// </summary>
        public static object TryParse(string obj, Type type,object err)
        {
            try
            {
                return Parse(obj, type);
            }
            catch
            {
                return err;
            }
        }
    }

    class ObjectBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            // Joins the names into an assembly-qualified name such as "Ns.Type, AsmName" and lets
            // Type.GetType resolve it; the result is null when the type cannot be found.
            return Type.GetType(string.Format("{0}, {1}", typeName, assemblyName));
        }
    }
}
