/*
 * Reads preset tare rows from the MELDADEX_WaM_PresetTare table by their BaseID, either the first
 * match or every match as an ObservableCollection. The class has no singleton accessor, so callers
 * create their own instances.
 */
using System.ComponentModel.Composition;
using System.Data.SqlClient;
using SelneRia.POS.Core.Shared.Service.Logging;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using System.Collections.ObjectModel;
using SelneRia.POS.Core.Shared.Contracts.Factories;

namespace SelneRia.POS.Models.Transaction.Factories
{
    public class WaM_PresetTareFactory : FactoryBase<WaM_PresetTare, WaMPresetTareModel>, SelneRia.POS.Core.Shared.Contracts.Factories.WaM_PresetTareFactory
    {
        private const string SQL_SELECT_MELDADEX_WAM_PRESETTARE = "SELECT TOP(1) * FROM [MELDADEX_WaM_PresetTare] WHERE [BaseID]=@ID";

        private const string SQL_SELECT_MELDADEX_WAM_PRESETTARE_COLLECTION_BYBASEID = "SELECT * FROM [MELDADEX_WaM_PresetTare] WHERE [BaseID]=@BaseID";

        protected override string TableName
        {
            get { return "MELDADEX_WaM_PresetTare"; }
        }

        public WaM_PresetTare GetWaMPresetTareByBaseID(int id)
        {
            // TOP(1) without ORDER BY returns one of the rows sharing the base ID, with no fixed
            // choice between them.
            using (SqlCommand sqlCommand = new SqlCommand(SQL_SELECT_MELDADEX_WAM_PRESETTARE))
            {
                sqlCommand.Parameters.AddWithValue("@ID", id);
                return this.OnGetFirstModel(sqlCommand);
            }
        }

        public ObservableCollection<WaM_PresetTare> GetWaMPresetTareCollectionByBaseID(int baseID)
        {
            using (SqlCommand sqlCommand = new SqlCommand(SQL_SELECT_MELDADEX_WAM_PRESETTARE_COLLECTION_BYBASEID))
            {
                sqlCommand.Parameters.AddWithValue("@BaseID", baseID);
                // The query result is copied into a new ObservableCollection, so changes to the
                // collection do not affect the factory.
                return new ObservableCollection<WaM_PresetTare>(this.OnExecuteQuery(sqlCommand));
            }
        }
    }
}
