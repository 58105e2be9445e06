/*
 * Turns receipt XML into HTML by applying an XSLT style sheet passed as text. Each distinct style
 * sheet is compiled once, and the compiled transform is reused on later calls with the same text.
 */
namespace SelneRia.POS.Receipt
{
    using System.Collections.Generic;
    using System.IO;
    using System.Xml;
    using System.Xml.Xsl;

    /// <summary>
    /// Rendering Manager
    /// </summary>
	internal class RenderingManager
	{
        /// <summary>
        /// System style sheet.
        /// </summary>
		public enum StyleSheetStyle
		{
			/// <summary>
			/// The common
			/// </summary>
			Common,
			/// <summary>
			/// The full page slip
			/// </summary>
			A4FullPageSlip,
			/// <summary>
			/// The seventy two millimeters slip
			/// </summary>
			SeventyTwoMillimetersSlip,
            /// <summary>
            /// X report
            /// </summary>
            XReport
		}

		/// <summary>
		/// Keyed by the full style sheet text, so sheets that differ in any character are compiled
		/// and stored separately; entries are never removed.
		/// </summary>
		private static Dictionary<string, XslCompiledTransform> cachedTransforms = new Dictionary<string, XslCompiledTransform>();

		internal static string RenderToHtml( string xml, string styleSheet)
		{
			XslCompiledTransform xslCompiledTransform = GetAndCacheTransform(styleSheet);

			using (var sw = new StringWriter())
			{
				using (var xmlReader = XmlReader.Create(new StringReader(xml)))
				{
					// A null argument list passes no XSLT parameters; the output is written to the
					// string writer.
					xslCompiledTransform.Transform(xmlReader, null, sw);
				}
				return sw.ToString();
			}
		}

		private static XslCompiledTransform GetAndCacheTransform(string xslt)
		{
			XslCompiledTransform xslCompiledTransform;
			// On a cache miss, the sheet is parsed from its text, compiled and stored before being
			// returned.
			if (!cachedTransforms.TryGetValue(xslt, out xslCompiledTransform))
			{
				xslCompiledTransform = new XslCompiledTransform();
				using (var xmlReader = XmlReader.Create(new StringReader(xslt)))
				{
					xslCompiledTransform.Load(xmlReader);
				}
				cachedTransforms.Add(xslt, xslCompiledTransform);
			}
			return xslCompiledTransform;
		}   
	}
}
