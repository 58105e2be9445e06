/*
 * Builds the list of tare configurations for a base ID by following preset tares through their
 * detail rows to MELDADEX_WaM_TareConfig. When the base's preset tare allows an open tare, an
 * in-memory "Open Tare" entry is appended to the list. It reads the preset tare through a new
 * WaM_PresetTareFactory created on each call. Any error is logged, and the method returns null
 * instead of a list.
 */
using System;
using System.ComponentModel.Composition;
using System.Data.SqlClient;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Service.Logging;
using System.Collections.ObjectModel;
using SelneRia.POS.Core.Shared.Contracts.Factories;
using SelneRia.POS.Core.Shared.Service;

namespace SelneRia.POS.Models.Transaction.Factories
{
    public class Wam_TareConfigFactory : FactoryBase<WaM_TareConfig, WaM_TareConfigModel>, SelneRia.POS.Core.Shared.Contracts.Factories.Wam_TareConfigFactory
    {
        /// <summary>
        /// The configs cover every preset tare with the base ID, reached through
        /// MELDADEX_WAM_PresetTareDetails, while the open-tare check below reads only the first
        /// preset for that base.
        /// </summary>
        private const string SQL_SELECT_MELDADEX_WAM_TARECONFIG_COLLECTION_BYBASEID 
            = @"SELECT * FROM [MELDADEX_WaM_TareConfig] where ID in
                        (SELECT TareConfigID  FROM [dbo].[MELDADEX_WAM_PresetTareDetails] 
                        where PresetTareID in (SELECT ID FROM [dbo].[MELDADEX_WAM_PresetTare] where BaseID = @BaseID))";

        protected override string TableName
        {
            get { return "MELDADEX_WaM_TareConfig"; }
        }

        public ObservableCollection<WaM_TareConfig> GetTareConfigCollectionByBaseID(int baseID)
        {
            using (SqlCommand sqlCommand = new SqlCommand(SQL_SELECT_MELDADEX_WAM_TARECONFIG_COLLECTION_BYBASEID))
            {
                sqlCommand.Parameters.AddWithValue("@BaseID", baseID);
                try
                {
                    ObservableCollection<WaM_TareConfig> collectionTare = new ObservableCollection<WaM_TareConfig>(this.OnExecuteQuery(sqlCommand));

                    //================ Add open tare =================
                    WaM_PresetTareFactory wam_PresetTareFactory = new WaM_PresetTareFactory();
                    WaM_PresetTare _entityWaM_PresetTare = wam_PresetTareFactory.GetWaMPresetTareByBaseID(baseID);
                    // A missing preset tare, or one with AllowOpenTare false, leaves the list
                    // exactly as queried.
                    if (_entityWaM_PresetTare != null && _entityWaM_PresetTare.AllowOpenTare)
                    {
                        // The open entry is never saved. It has a fixed ID, a label split across
                        // two lines and no weight or percent, so callers can tell it apart by
                        // those null values.
                        WaM_TareConfig _WaM_TareConfigOpen = new WaM_TareConfigModel();
                        _WaM_TareConfigOpen.ID = 10;
                        _WaM_TareConfigOpen.Label = "Open" + Environment.NewLine + "Tare";
                        _WaM_TareConfigOpen.Weight = null;
                        _WaM_TareConfigOpen.Percent = null;

                        collectionTare.Add(_WaM_TareConfigOpen);
                        return collectionTare;
                    }
                    else
                    {
                        return collectionTare;
                    }

                }
                catch (Exception ex)
                {
                    // Returning null here means callers must handle a null list as well as an
                    // empty one.
                    Logger.WriteException(ex);
                    return null;
                }
            }
        }

    }
}
