/*
 * Shows store connection counts on the dashboard. Total comes from a count of Store rows with
 * Inactive 0, queried once each time the view loads and cached in totalStores. On each non-null
 * update, Connected counts the package's hub statuses in the Connected state, and Disconnected is
 * Total minus Connected. A null package leaves all three values unchanged.
 */
using MELDADEX.Central.Communication.Assistant.ViewModels.Dashboard;
using MELDADEX.Central.Communication.Models;
using MELDADEX.Communication.Flash.Components.Services.Configurations;
using MELDADEX.Communication.Flash.Enums;
using MELDADEX.Framework.Helpers;
using MELDADEX.Framework.MVVM.Attributes;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace MELDADEX.Central.Communication.Central.Assistant.ViewModels
{
    public class StoresWidgetViewModel: DashboardWidgetViewModel
    {
        #region Fields
        int total;
        int connected;
        int disconnected;
        /// <summary>
        /// Cached result of the count query; it stays 0 until the query completes or if the query
        /// fails.
        /// </summary>
        int totalStores;

        #endregion

        #region Properties
        public int Total { get => total; set => SetProperty(ref total, value); }
        public int Connected { get => connected; set => SetProperty(ref connected, value); }
        public int Disconnected { get => disconnected; set => SetProperty(ref disconnected, value); } 

        #endregion

        #region Methods
        protected override Task OnNotifyDataChanged(MELDEZODashboardDataPackage dashboardData)
        {
            if (dashboardData != null)
            {
                // Total is taken from the cached database count, not from the package.
                this.Total = totalStores;
                this.Connected = dashboardData.OverseaHubStatuses.Count(o => o.CurrentState == MELDADEXFlashNodeStatusEnum.Connected);

                // Example: 10 active stores with 7 connected statuses gives Disconnected 3.
                this.Disconnected = this.Total - this.Connected;
            }

            return base.OnNotifyDataChanged(dashboardData);
        }

        protected override void OnViewLoaded()
        {
            base.OnViewLoaded();

            // Not awaited; updates that arrive before the count returns use totalStores 0.
            GetTotalStores();
        }

        async void GetTotalStores()
        {
            var sql = "SELECT COUNT(0) FROM [Store] WHERE [Inactive] = 0";
            try
            {
                var total = await DataHelpers.ExecuteScalarAsync(((MELDADEXFlashServiceConfig)AssistantContext.Config).MainDatabaseConnectionString, sql);
                // COUNT returns an int in SQL Server, so the result is unboxed directly to int.
                this.totalStores = (int)total;
            }
            catch (Exception)
            {
                // A failed query leaves totalStores 0.
            }
        } 
        #endregion
    }
}
