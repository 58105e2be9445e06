/*
 * Holds the general settings section and converts it to and from a single XML element named
 * general. Decode first resets the section to its defaults. It then scans the given text for
 * general elements and reads the exceptionMode attribute of each one. Encode writes that mode back
 * as the only attribute of one element. The Name attribute on the class carries the same section
 * name that both methods match and write.
 */
#region Using Directives

using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Data.SqlClient;

using MELDADEX.APP.Common;
using MELDADEX.APP.Core.Shared.Contracts;

#endregion

namespace MELDADEX.APP.Admin.Core
{
    // General config section
    [Name(SECTION_NAME)]
    public class rrConfigGeneral: IConfigSection
    {
        #region Public Constants

        /// <summary>
        /// Decode compares element names exactly, with case, so an element named General would be
        /// ignored.
        /// </summary>
        public const string SECTION_NAME = "general";

        #endregion

        #region Private Data Members

        private ExceptionModeEnum m_ExceptionMode = ExceptionModeEnum.Hide;

        private int m_Language = 0;

        #endregion

        #region Public Properties

        public ExceptionModeEnum ExceptionMode
        {
            get { return m_ExceptionMode; }
            set { m_ExceptionMode = value; }
        }

        public int Language
        {
            get { return m_Language; }
            set { m_Language = value; }
        }

        #endregion

        #region Construction

        public rrConfigGeneral()
        {
            Initialize();
        }

        /// <summary>
        /// Builds the section directly from XML text through Decode. Decode resets to defaults
        /// first, so null or empty text gives the same state as the parameterless constructor.
        /// </summary>
        public rrConfigGeneral(string text)
        {
            Decode(text);
        }

        private void Initialize()
        {
            ExceptionMode = ExceptionModeEnum.Hide;
            Language = 0;
        }
        #endregion

        #region Public Method

        public void Decode(string text)
        {
            // The reset comes before the empty check, so a reused instance never keeps old values
            // when it is given empty text.
            Initialize();
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            string attrText;
            using (StringReader sr = new StringReader(text))
            {
                using (XmlTextReader reader = new XmlTextReader(sr))
                {
                    reader.DtdProcessing = DtdProcessing.Ignore;
                    while (reader.Read())
                    {
                        // Matching elements are found at any depth. If several general elements
                        // appear, the last one read sets the final value.
                        if ((reader.NodeType == XmlNodeType.Element) && (reader.Name == SECTION_NAME))
                        {
                            attrText = reader.GetAttribute("exceptionMode");
                            // A missing or empty attribute leaves the mode at Hide, which
                            // Initialize set.
                            if (!string.IsNullOrEmpty(attrText))
                            {
                                // The current value is passed to TextToEnum along with the text.
                                // It is Hide here unless an earlier general element changed it.
                                ExceptionMode = attrText.TextToEnum(ExceptionMode);
                            }
                        }
                    }
                }
            }
        }

        public string Encode()
        {
            using (StringWriter sw = new StringWriter())
            {
                using (XmlTextWriter writer = new XmlTextWriter(sw))
                {
                    writer.WriteStartElement(SECTION_NAME);
                    writer.WriteAttributeString("exceptionMode", ExceptionMode.ToString());

                    writer.WriteEndElement();
                }
                // The inner using has already disposed the XmlTextWriter, which pushed its output
                // into sw. ToString therefore returns the whole element. There is no XML
                // declaration, because WriteStartDocument is never called.
                sw.Flush();
                return sw.ToString();
            }
        }
        #endregion

    }

}
