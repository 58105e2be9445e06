/*
 * Declares what an account detail form offers: opening as a dialog for a detail context, and
 * taking a record's updated fields together with its record state.
 */
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.APP.DB;
using System.Collections.Generic;

namespace MELDADEX.Central.Manager.WinUI.Forms.Account
{
  public interface IAccountDetailForm
  {
    void ShowDialog(DetailContext context);
    void OnRecordUpdatedAsync(Dictionary<string, object> fields, DataRecState recordState);
  }
}
