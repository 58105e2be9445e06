/*
 * Keeps one grid layout in Layoutgrid.xml under the shared application data folder. SaveLayout
 * serializes a layout into that file and GetListData reads it back. Both ignore the object id, and
 * SaveLayout ignores the layout number, so every list that uses these settings reads and
 * overwrites the same single layout. The constructor sets AutoFit to All and turns on the search
 * box.
 */
using MELDADEX.APP.Common;
using MELDADEX.APP.Forms;

namespace CYVANO.MultiLicensingManager.Helper
{
    using Common;
    using CYVANO.MultiLicensingManager.Forms;
    using System.Collections.Generic;
    using System.IO;
    using System.Windows.Forms;
    using System.Xml;

    public class FormLayoutSettings : FormSettings
    {
        private int _maxlistrows;
        private rrListSettings _settings;        
        private rrListPrinting _printing;
        private rrListLayout _layouts;

        //INITIALISATION

        public FormLayoutSettings()
        {
            _settings = new rrListSettings();
            _settings.AutoFit = rrGridAutoFit.All;
            _settings.SearchBox = true;
            _printing = new rrListPrinting(0, false);
        }

        //PUBLIC
        public int MaxListRows
        {
            get { return _maxlistrows; }
        }
        public rrListSettings Settings
        {
            get { return _settings; }
        }
        public rrListLayout Layouts
        {
            get
            {
                return _layouts;
            }
        }
        public rrListPrinting Printing
        {
            get { return _printing; }
        }
        
        #region GetListData

        /// <summary>
        /// Returns an empty rrListData with Layouts unset when the file is missing or
        /// ObjectEncoder.TryParse yields null. Otherwise Layouts holds that one stored layout.
        /// </summary>
        public override rrListData GetListData(string objectid)
        {
            List<rrListLayout> lo = new List<rrListLayout>();
            rrListLayout xmlOL;

            rrListData ld = new rrListData();

            if (File.Exists(Application.CommonAppDataPath + "\\Layoutgrid.xml"))
            {
                xmlOL = (rrListLayout)ObjectEncoder.TryParse(File.ReadAllText(Application.CommonAppDataPath + "\\Layoutgrid.xml"), typeof(rrListLayout), null);
                if (xmlOL != null)
                {
                    // The list starts empty, so after this insert it holds at most the single
                    // parsed layout.
                    lo.Insert(0, xmlOL);
                }
                if (lo.Count > 0)
                {
                    ld.Layouts = lo.ToArray();
                }

                return ld;
            }
            return ld;
        }
        #endregion GetListData
        
        /// <summary>
        /// A null layout throws before the file is touched. The serialized text passes through
        /// XmlDocument before saving, so text that is not well-formed XML throws in LoadXml and the
        /// existing file stays as it was; valid text replaces the file.
        /// </summary>
        public override void SaveLayout(string objectid, byte number, rrListLayout layout)
        {
            if (layout == null) throw new System.ArgumentNullException("layout");
            string strXML;
            strXML = ObjectEncoder.ToString(layout);
            XmlDocument xd = new XmlDocument();
            xd.LoadXml(strXML);
            xd.Save(Application.CommonAppDataPath + "\\Layoutgrid.xml");
        }
    }
}
