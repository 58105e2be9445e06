/*
 * Holds the layouts section, which is a main layout name and two folder paths, and converts it to
 * and from one XML element named Layouts. Decode scans the text for Layouts elements and copies
 * their three attributes straight into the properties. Encode writes the same three properties
 * back as attributes of a single element. Initialize sets nothing, so a Decode on null or empty
 * text leaves any earlier values as they were.
 */
#region Using Directives

using System.IO; 
using System.Xml;

using MELDADEX.APP.Common;
using MELDADEX.APP.Core.Shared.Contracts; 

#endregion
namespace MELDADEX.APP.Admin.Core
{
    // Layout config section
    [Name(SECTION_NAME)]
    public class rrConfigLayout : IConfigSection
    {
        #region Public Constants

        /// <summary>
        /// Decode matches this name with case, so an element named layouts is skipped.
        /// </summary>
        public const string SECTION_NAME = "Layouts";
        #endregion

        #region Private Data Members

        private string  m_LayoutMain;
        private string m_LayoutFolder;
        private string m_PanelsFolder;
        #endregion

        #region Public Properties

        public string MainLayout
        {
            get { return m_LayoutMain; }
            set { m_LayoutMain = value; }
        }

        public string LayoutFolder
        {
            get { return m_LayoutFolder; }
            set { m_LayoutFolder = value; }
        }

        public string PanelsFolder
        {
            get { return m_PanelsFolder; }
            set { m_PanelsFolder = value; }
        }

        #endregion

        #region Construction

        public rrConfigLayout()
        {
            Initialize();
        }

        /// <summary>
        /// Empty, so the parameterless constructor leaves all three paths null.
        /// </summary>
        private void Initialize()
        {
        }

        public rrConfigLayout(string text)
        {

            Decode(text);
        }

        #endregion

        #region Public Methods

        public void Decode(string text)
        {
            Initialize();
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            using (StringReader sr = new StringReader(text))
            {
                using (XmlTextReader reader = new XmlTextReader(sr))
                {
                    reader.DtdProcessing = DtdProcessing.Ignore;
                    while (reader.Read())
                    {
                        // Each matching element overwrites all three properties. An attribute
                        // missing from that element sets its property to null, since GetAttribute
                        // returns null for an absent attribute.
                        if ((reader.NodeType == XmlNodeType.Element) && (reader.Name == SECTION_NAME))
                        {
                            MainLayout = reader.GetAttribute("MainLayout");

                            LayoutFolder = reader.GetAttribute("LayoutFolder");

                            PanelsFolder = reader.GetAttribute("PanelsFolder");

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
                    // A null property is written as an attribute with empty text. After a round
                    // trip through Decode it comes back as an empty string rather than null.
                    writer.WriteAttributeString("MainLayout", MainLayout);
                    writer.WriteAttributeString("LayoutFolder", LayoutFolder);
                    writer.WriteAttributeString("PanelsFolder", PanelsFolder);
                    writer.WriteEndElement();
                }
                // Disposing the XmlTextWriter at the end of the inner using has already flushed
                // the element into sw, so ToString sees all of it.
                sw.Flush();
                return sw.ToString();
            }
        }
        #endregion
    }
}
