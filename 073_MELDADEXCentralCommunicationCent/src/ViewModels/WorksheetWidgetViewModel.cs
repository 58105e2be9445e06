/*
 * Shows worksheet counts on the dashboard. While the service is running, each dashboard update
 * runs one SQL query and blocks until the mapped result is assigned to WorksheetInfo. The query
 * counts Status 2 rows split by whether EffectiveDate falls before today or on or after it, and
 * counts Status 3 rows regardless of date. WorksheetInfoModel holds the three counts as notifying
 * properties.
 */
using MELDADEX.Central.Communication.Assistant.ViewModels.Dashboard;
using MELDADEX.Central.Communication.Models;
using MELDADEX.Communication.Flash.Components.Services.Configurations;
using MELDADEX.Communication.Flash.Enums;
using MELDADEX.Framework.Helpers;
using MELDADEX.Framework.MVVM.Attributes;
using MELDADEX.Framework.UI.MVVM;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace MELDADEX.Central.Communication.Central.Assistant.ViewModels
{
    public class WorksheetWidgetViewModel : DashboardWidgetViewModel
    {
        WorksheetInfoModel worksheetInfo;

        public WorksheetInfoModel WorksheetInfo { get => worksheetInfo; set => SetProperty(ref worksheetInfo, value); }

        protected override Task OnNotifyDataChanged(MELDEZODashboardDataPackage dashboardData)
        {
            // When the service is not running, WorksheetInfo keeps its previous value.
            if (this.IsServiceRunning)
            {
                // The query runs on a pool thread, and GetResult blocks this call until it
                // finishes; an exception from the query is rethrown here.
                WorksheetInfo = Task.Run(async () => await GetWorksheetInfo(((MELDADEXFlashServiceConfig)AssistantContext.Config).MainDatabaseConnectionString)).GetAwaiter().GetResult();
            }
            return base.OnNotifyDataChanged(dashboardData);
        }

        public async Task<WorksheetInfoModel> GetWorksheetInfo(string connectionString)
        {
            // Both sides are converted to DATE, so the time of day is ignored. For example, a
            // Status 2 row dated yesterday counts as PastDue, while one dated today at 23:00
            // counts as Processed.
            var sql = "SELECT \r\n" +
                "(SELECT COUNT(1) FROM [Worksheet] WITH (NOLOCK) WHERE CONVERT(DATE,EffectiveDate) < CONVERT(Date,GETDATE()) AND [Status] = 2) as PastDue,\r\n" +
                "(SELECT COUNT(1) FROM [Worksheet] WITH (NOLOCK) WHERE CONVERT(DATE,EffectiveDate) >= CONVERT(Date,GETDATE()) AND [Status] = 2) as Processed,\r\n" +
                "(SELECT COUNT(1) FROM [Worksheet] WITH (NOLOCK) WHERE [Status] = 3) as Processing\r\n";

            var mapTask = await DataHelpers.Map<WorksheetInfoModel>(connectionString, sql);



            // If no row comes back, a new model with all three counts at 0 is returned instead of
            // null.
            return mapTask.FirstOrDefault() ?? new WorksheetInfoModel();
        }
    }

    /// <summary>
    /// Derives from ViewModelBase so that each count raises its own change notification through
    /// SetProperty.
    /// </summary>
    public class WorksheetInfoModel : ViewModelBase
    {
        int pastDue;
        int processed;
        int processing;

        public int PastDue { get => pastDue; set => SetProperty(ref pastDue, value); }
        public int Processed { get => processed; set => SetProperty(ref processed, value); }
        public int Processing { get => processing; set => SetProperty(ref processing, value); }
    }
}
