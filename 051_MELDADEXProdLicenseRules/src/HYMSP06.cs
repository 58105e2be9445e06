/*
 * Converts objects to and from bytes with BinaryFormatter, and to and from strings with
 * XmlSerializer. Each method maps a null input to a null result instead of throwing, and XML
 * reading also does this for an empty string. Binary reading resolves every type name through
 * TypeNameBinder. DeserializeXmlOrDefault wraps the XML reader and turns any exception into a
 * fallback value that the caller supplies.
 */
using System;
using System.IO;
using System.Data.SqlClient;

static class SerializationHelper
{
    public static byte[] SerializeBinary(object serializableObject)
    {
        byte[] result;

        if (serializableObject == null)
            result = null;
        else
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                formatter.Serialize(memoryStream, serializableObject);
                // ToArray copies only the bytes that were written, not the stream's whole internal
                // buffer.
                result = memoryStream.ToArray();
            }
        }

        return result;
    }

    public static object DeserializeBinary(byte[] serializedArray)
    {
        object result;

        if (serializedArray == null)
            result = null;
        else
        {
            using (MemoryStream memoryStream = new MemoryStream(serializedArray))
            {
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                // Every type named in the stream is looked up through this binder.
                formatter.Binder = new TypeNameBinder();
                result = formatter.Deserialize(memoryStream);
            }
        }

        return result;
    }

    public static string SerializeXml(object objValue)
    {
        string result;            

        if (objValue == null)
            result = null;
        else
        {
            using (StringWriter sw = new StringWriter(System.Globalization.CultureInfo.InvariantCulture))
            {
                // The serializer is built from the runtime type, so an instance of a derived class
                // is written with its own public members and not only those of a base type.
                System.Xml.Serialization.XmlSerializer xs = new System.Xml.Serialization.XmlSerializer(objValue.GetType());
                xs.Serialize(sw, objValue);
                // Because StringWriter reports UTF-16, the XML declaration at the start of this
                // string names utf-16 as its encoding.
                result = sw.ToString();
            }
        }

        return result;
    }

    public static object DeserializeXml(string objString, Type type)
    {
        object result;

        // An empty string returns null instead of being passed to the serializer, which would fail
        // on a document that has no root element.
        if (String.IsNullOrEmpty(objString))
        {
            result = null;
        }
        else
        {
            StringReader sr = new StringReader(objString);
            try
            {
                System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(type);                    
                result = serializer.Deserialize(sr);                    
            }
            finally
            {
                // This disposal runs even when Deserialize throws, for example on malformed XML.
                if (sr != null) sr.Dispose();
            }                
        }

        return result;
    }

    public static object DeserializeXmlOrDefault(string objString, Type type, object defaultValue)
    {
        try
        {
            return DeserializeXml(objString, type);
        }
        catch
        {
            return defaultValue;
        }
    }
}

class TypeNameBinder : System.Runtime.Serialization.SerializationBinder
{
    public override Type BindToType(string assemblyName, string typeName)
    {
        Type typeToDeserialize;
            // This builds an assembly-qualified name: typeName "A.B" with assemblyName "Lib" gives
            // "A.B, Lib". Type.GetType returns null when that name cannot be resolved.
            typeToDeserialize = Type.GetType(String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}, {1}", typeName, assemblyName));
        return typeToDeserialize;
    }
}
