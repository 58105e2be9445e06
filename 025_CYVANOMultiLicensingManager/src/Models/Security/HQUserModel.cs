/*
 * Synchronizable HQ user account whose privileges are packed as bits of the UserPrivileges integer
 * and read back as separate IUserPrivileges flags.
 */
using MELDADEX.Central.Models;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace CYVANO.MultiLicensingManager.Models.Security {
  public class HQUserModel : SynchronizableModel, IUserPrivileges {

    #region Constants

    /// <summary>
    /// Bit positions in UserPrivileges. Bits 4 and 5 are not read by any member here.
    /// </summary>
    private const int ApproveWorksheetIndex = 0;
    private const int AcknowledgeWorksheetIndex = 1;
    private const int CreateAndEditWorksheetIndex = 2;
    private const int DeleteWorksheetIndex = 3;
    private const int AdminPrivilegesIndex = 6;

    #endregion Constants
    #region Properties
    [Key]
    public int ID { get; set; }
    public int Select { get; set; }
    public string Account { get; set; }
    public string UserName { get; set; }
    public string Password { get; set; }
    public int UserPrivileges { get; set; }
    public int SecurityLevel { get; set; }
    public string EmailAddress { get; set; }
    public int UserRoleID { get; set; }

    /// <summary>
    /// These are explicit interface members, so they are reachable only through an IUserPrivileges
    /// reference. Each one tests a single bit: UserPrivileges = 65 sets bits 0 and 6, which makes
    /// ApproveWorksheet and AdminPrivileges true and the other three false.
    /// </summary>
    bool IUserPrivileges.ApproveWorksheet {
      get {
        return (UserPrivileges & (1 << ApproveWorksheetIndex)) == (1 << ApproveWorksheetIndex);
      }
    }

    bool IUserPrivileges.AcknowledgeWorksheet {
      get {
        return (UserPrivileges & (1 << AcknowledgeWorksheetIndex)) == (1 << AcknowledgeWorksheetIndex);
      }
    }

    bool IUserPrivileges.CreateAndEditWorksheet {
      get {
        return (UserPrivileges & (1 << CreateAndEditWorksheetIndex)) == (1 << CreateAndEditWorksheetIndex);
      }
    }

    bool IUserPrivileges.DeleteWorksheet {
      get {
        return (UserPrivileges & (1 << DeleteWorksheetIndex)) == (1 << DeleteWorksheetIndex);
      }
    }

    bool IUserPrivileges.AdminPrivileges {
      get {
        return (UserPrivileges & (1 << AdminPrivilegesIndex)) == (1 << AdminPrivilegesIndex);
      }
    }

    #endregion Properties
  }
}
