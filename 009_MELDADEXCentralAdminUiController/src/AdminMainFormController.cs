/*
 * Holds the settings object handed to it and an admin configuration database that callers can set.
 * Loading the form does no work: OnFormLoadedAsync finishes at once, and the controller reads
 * nothing itself.
 */
using System;
using System.Threading.Tasks;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Services.Legacy;
using MELDADEX.APP.Common;
using MELDADEX.RMSPOP.DB;
using System.Windows.Forms;
using MELDADEX.APP.Resources;

namespace MELDADEX.Central.Admin.UiControllers
{
    public sealed class AdminMainFormController : IFormController
    {
        public readonly IRHSettings RHSettings;

        public AdminMainFormController(IRHSettings rhSettings)
        {
            RHSettings = rhSettings;
        }

        public async Task OnFormLoadedAsync()
        {
            // Awaiting a finished task keeps the method async while nothing needs loading.
            await Task.FromResult(0);
        }

        public AdminUi.AdminConfigDatabase ConfigDatabase { get; set; }


    }
}
