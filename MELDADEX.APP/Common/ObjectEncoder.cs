/*
 * Converts objects to and from binary form with BinaryFormatter and XML form with XmlSerializer. A
 * null object or null input gives null rather than an exception, and Clone copies an object by
 * serializing it and reading it back from memory.
 */
using System.IO;
using System.Xml.Serialization;
using System.Globalization;
using System.Runtime.Serialization.Formatters.Binary;
using System;

namespace MELDADEX.APP.Common
{
	public static partial class ObjectEncoder
	{
		public static byte[] Serialize(object obj)
		{
			// validate...
			if (obj == null)
				return null;

			// setup...
			using (var memory = new MemoryStream())
			{
				var formatter = new BinaryFormatter();
				formatter.Serialize(memory, obj);
				return memory.ToArray();
			}
		}
		public static object Deserialize(byte[] obj)
		{
			// validate...
			if (obj == null)
				return null;

			// setup...
			using (var memory = new MemoryStream(obj))
			{
				var formatter = new BinaryFormatter();
				// When POSAddIn is set, AddInBinder chooses the types that serialized type names
				// map to; Clone does not use this binder.
				if (POSAddIn)
				{
					formatter.Binder = new AddInBinder();
				}
				return formatter.Deserialize(memory);
			}
		}
		public static object Clone(object obj)
		{
			// validate...
			if (obj == null)
				return null;

			// setup...
			using (var memory = new MemoryStream())
			{
				var formatter = new BinaryFormatter();
				formatter.Serialize(memory, obj);
				// Rewind to the start, or Deserialize would read from the end of the stream and
				// fail.
				memory.Position = 0;
				return formatter.Deserialize(memory);
			}
		}
		public static string ToString(object obj)
		{
			// validate...
			if (obj == null)
				return null;

			// setup...
			using (var text = new StringWriter(CultureInfo.InvariantCulture))
			{
				var formatter = new XmlSerializer(obj.GetType());
				formatter.Serialize(text, obj);
				return text.ToString();
			}
		}
		public static object Parse(string obj, Type type)
		{
			// validate...
			if (string.IsNullOrEmpty(obj))
				return null;

			// setup...
			using (var text = new StringReader(obj))
			{
				var formatter = new XmlSerializer(type);
				return formatter.Deserialize(text);
			}
		}
		/// <summary>
		/// Any exception from Parse returns err, but null or empty text returns null, not err.
		/// </summary>
		public static object TryParse(string obj, Type type, object err)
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
}
