/*
 * Loads and saves a list of selected column names, stored as XML inside one app-data record whose
 * ID and lookup number are both AppDataID. Call GetAppData before SaveAppData. GetAppData fetches
 * the record into _AppData, or builds an unsaved model with a new sync GUID when none exists, and
 * returns the SELECTEDCOLUMNS text split into lines. SaveAppData rebuilds the XML from the text it
 * is given and inserts or updates the record in one transaction. The grid-manipulator interface
 * members are implemented only to throw NotSupportedException.
 */
using System;
using System.Threading.Tasks;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models;
using MELDADEX.RMSPOP.Forms;

namespace MELDADEX.Central.Manager.UiControllers
{
    public class ChooseColumnsDetailController : BaseDetailController<DetailContext>, IParentGridManipulator
    {
        #region Fields

        private readonly IDataProvider _data;
        private readonly IRR_AppDataQueries _queries;
        private readonly IRR_AppDataCommands _commands;
        private readonly ISyncGuidGenerator _syncGuidGenerator;
        /// <summary>
        /// This is null until GetAppData runs, and SaveAppData and UnloadXMLData write straight
        /// into it, so GetAppData must be called first.
        /// </summary>
        private AppDataModel _AppData;
        #endregion

        #region Constructors

        public ChooseColumnsDetailController(IDataProvider data, IRR_AppDataQueries queries, IRR_AppDataCommands commands, ISyncGuidGenerator syncGuidGenerator)
        {
            _data = data;
            _queries = queries;
            _commands = commands;
            _syncGuidGenerator = syncGuidGenerator;
        }
        #endregion

        #region Public Methods
        const string cxmlConfiguration = "Configuration";
        const string cxmlOptions = "CONFIGURATIONXML";
        const string cxmlColumns = "SELECTEDCOLUMNS";
        const int AppDataID = 101100008;

        public async Task<string[]> GetAppData()
        {
            var retrun = new string[] { };
            _AppData = await _queries.GetAppDataByNumberAsync(AppDataID);
            if (_AppData == null)
            {
                // This model exists only in memory; it reaches the store the first time
                // SaveAppData inserts it.
                _AppData = new AppDataModel
                {
                    ID = AppDataID,
                    SyncGuid = _syncGuidGenerator.GenerateSyncGuid(0)
                };
            }
            else
            {
                string _sData = _AppData.Data;
                retrun = LoadXMLData(_sData);
            }

            return retrun;
        }

        /// <summary>
        /// Returns an empty array when the stored data is null or empty, or when the
        /// SELECTEDCOLUMNS value is empty.
        /// </summary>
        private string[] LoadXMLData(string sData)
        {

            string[] strResult = new string[] { };
            if (!string.IsNullOrEmpty(sData))
            {
                XML pXML = new XML(sData);
                System.Xml.XmlNode pNode = pXML.DocumentElement.SelectSingleNode(cxmlOptions);
                string _sResult = pXML.XMLString(pNode, cxmlColumns);
                if (!string.IsNullOrEmpty(_sResult))
                {
                    // The split uses each newline character on its own, so on Windows "A\r\nB"
                    // becomes "A", "", "B", with an empty entry between the names.
                    strResult=_sResult.Split(Environment.NewLine.ToCharArray());
                }
            }
            return strResult;
        }

        /// <summary>
        /// Builds the Configuration/CONFIGURATIONXML/SELECTEDCOLUMNS nesting that LoadXMLData reads
        /// back, and replaces any earlier Data on the record.
        /// </summary>
        private void UnloadXMLData(string sData)
        {
            var pXML = new XML();
            System.Xml.XmlNode pNode = pXML.CreateDocumentElement(cxmlConfiguration);
            System.Xml.XmlNode pNodeOptions = pXML.AddChildNode(pNode, cxmlOptions);
           pXML.AddChildNode(pNodeOptions, pXML.Element(cxmlColumns, Convert.ToString(sData)));
           _AppData.Data = pXML.XMLConfigOptions;
        }
        
        public async Task SaveAppData(string sData)
        {               
            // Number and Text are reset on every save, whether the record is inserted or updated.
            _AppData.Number = 0;
            _AppData.Text = "";
            UnloadXMLData(sData);

            using (var context = await _data.StartTransactionContextAsync())
                try
                {

                    // The query's answer decides between insert and update. After an insert, the
                    // model the insert returns replaces _AppData, so a later save in the same
                    // session works on that copy.
                    if (!await _queries.HasOtherAppDataWithNumAsync(AppDataID))
                        _AppData = await _commands.InsertAppDataAsync(context, _AppData);
                    else
                        await _commands.UpdateAppDataAsync(context, _AppData);
                    await context.EndTransactionAsync();
                }
                catch (Exception ex)
                {
                    // On failure the exception is stored on the context and then rethrown.
                    // EndTransactionAsync is then never reached.
                    context.Error = ex;
                    throw;
                }

        }
        #endregion
        #region Overrides
        DetailContext IParentGridManipulator.GenerateDataContextForRowWithId(int rowId, bool _IsCopy)
        {
            throw new NotSupportedException();
        }

        Task IParentGridManipulator.RefreshDataAsync()
        {
            throw new NotSupportedException();
        }

        void IParentGridManipulator.SelectRecordWithID(object currentRecordId)
        {
            throw new NotSupportedException();
        }
        #endregion

    }
}
