/*
 * Holds register settings, which are a number, a language code, a store logo path and a store
 * picture, and converts them to and from one XML element named register. Initialize sets the
 * defaults, including a logo path that GetLogoPath builds from the running assembly's location.
 * Decode starts from those defaults and then reads each register element in the text. Encode
 * writes all four properties back as attributes. The class is also declared as an IActiveRegister.
 */
#region Using Directives

using System;

using System.IO;
using System.Xml;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Reflection;

using MELDADEX.APP.Common;
using MELDADEX.APP.Core.Shared.Contracts;

#endregion

namespace MELDADEX.APP.Admin.Core
{
    // Register config section
    [Name(SECTION_NAME)]
    public class rrConfigRegister : IConfigSection,IActiveRegister
    {
        #region Public Constants

        public const string SECTION_NAME = "register";
        #endregion

        #region Private Data Members

        /// <summary>
        /// Defaults to 1, both here and in Initialize. Only a present, non-empty number attribute
        /// changes it.
        /// </summary>
        private int m_Number = 1;

        private string  m_Language = null;

        private string m_StoreLogo;

        private string m_StorePicture = "";
        #endregion

        #region Public Properties

        public int Number
        {
            get { return m_Number; }
            set { m_Number = value; }
        }

        public string Language
        {
            get { return m_Language; }
            set { m_Language = value; }
        }

        public string StoreLogo
        {
            get { return m_StoreLogo; }
            set { m_StoreLogo = value; }
        }

        public string StorePicture
        {
            get { return m_StorePicture; }
            set { m_StorePicture = value; }
        }

        #endregion

        #region Construction

        public rrConfigRegister()
        {
            Initialize();
        }

        public rrConfigRegister(string text)
        {

            Decode(text);
        }

        /// <summary>
        /// StoreLogo is the only default computed at run time. The other three are constants.
        /// </summary>
        private void Initialize()
        {
                Number = 1;
                Language = null;
                StoreLogo = GetLogoPath();
                StorePicture = "";
        }

        /// <summary>
        /// Builds the logo path from the full path of the executing assembly. If that path contains
        /// Debug (case-sensitive), everything from the first Debug onward is removed, so
        /// C:\App\bin\Debug\app.dll becomes C:\App\bin\. Otherwise the assembly's folder plus a
        /// separator is used, so C:\App\app.dll gives C:\App\. In both cases
        /// Debug\Pictures\StoreLogo.jpg is appended.
        /// </summary>
        private string GetLogoPath()
        {
            int StringLength = Assembly.GetExecutingAssembly().Location.Length;
            int  IndexofReleasewordstart = Assembly.GetExecutingAssembly().Location.IndexOf("Debug");
            string sPath;

            if (IndexofReleasewordstart >= 0)
             sPath = Assembly.GetExecutingAssembly().Location.Remove(IndexofReleasewordstart, (StringLength - IndexofReleasewordstart));
            else
             sPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + Path.DirectorySeparatorChar;

            return sPath + @"Debug\Pictures\StoreLogo.jpg";
        }

        #endregion

        #region Public Methods

        public void Decode(string text)
        {
             Initialize();
            // Null or empty text keeps the Initialize defaults, including the computed logo path.
            if (!string.IsNullOrEmpty(text))
            {
                string attrText;
                using (StringReader sr = new StringReader(text))
                {
                    using (XmlTextReader reader = new XmlTextReader(sr))
                    {
                        reader.DtdProcessing = DtdProcessing.Ignore;
                        while (reader.Read())
                        {
                            if ((reader.NodeType == XmlNodeType.Element) && (reader.Name == SECTION_NAME))
                            {
                                attrText = reader.GetAttribute("number");
                                // A missing or empty number keeps 1. Non-numeric text makes
                                // Convert.ToInt32 throw.
                                if (!string.IsNullOrEmpty(attrText))
                                {
                                    Number = Convert.ToInt32(attrText);
                                }

                                // Assigned unconditionally, so an absent language attribute leaves
                                // null.
                                Language = reader.GetAttribute("language");


                                // These are assigned unconditionally as well. A register element
                                // without storelogo therefore replaces the computed default path
                                // with null.
                                StoreLogo = reader.GetAttribute("storelogo");
                                StorePicture = reader.GetAttribute("storePicture");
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
                    writer.WriteAttributeString("number", Number.ToString());
                    // Null strings are written as attributes with empty text, so they decode back
                    // as empty strings.
                    writer.WriteAttributeString("language", Language);
                    writer.WriteAttributeString("storelogo", StoreLogo);
                    writer.WriteAttributeString("storePicture", StorePicture);
                    writer.WriteEndElement();
                }
                // Disposing the XmlTextWriter at the end of the inner using has already moved its
                // output into sw.
                sw.Flush();
                return sw.ToString();
            }
        }
        #endregion
    }
}
