/*
 * Reads tare configurations and checks whether a tare other than taresId already uses a given
 * label.
 */
using MELDADEX.Central.Models;

using System.Collections.Generic;

using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data.Tares
{
  public interface ITaresQueries
  {
    Task<IEnumerable<WaM_TareConfigModel>> GetTaresAsync();
    Task<WaM_TareConfigModel> GetTaresByIdAsync(int iD);
    Task<bool> HasOtherTaresWithLabelAsync(int taresId, string lbl);
  }
}
