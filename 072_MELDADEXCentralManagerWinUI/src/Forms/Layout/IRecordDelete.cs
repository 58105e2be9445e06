/*
 * Two small contracts: records that expose an integer ID, and objects with a parameterless Delete.
 */
using MELDADEX.APP.Core.Shared;

namespace MELDADEX.Central.Manager.WinUI.Forms.Layout
{
  public interface IRecord
  {
    int ID { get; }
  }

  public interface IRecordDelete
  {
    void Delete();
  }
}
