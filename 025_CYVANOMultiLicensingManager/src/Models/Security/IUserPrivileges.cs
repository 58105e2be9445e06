/*
 * Pairs a settable integer privilege value with five read-only yes/no rights for worksheets and
 * admin.
 */
namespace CYVANO.MultiLicensingManager.Models.Security
{
    public interface IUserPrivileges
    {
        int UserPrivileges { get; set; }
        bool ApproveWorksheet { get; }
        bool AcknowledgeWorksheet { get; }
        bool CreateAndEditWorksheet { get; }
        bool DeleteWorksheet { get; }
        bool AdminPrivileges { get; }
    }
}
