namespace MELDADEX.Central.Models.Security
{
    /// <summary>
    /// Interface for UserPrivileges and its properties
    /// </summary>
    public interface IUserPrivileges
    {
        /// <summary>
        /// Only UserPrivileges is settable; the other members are read-only here.
        /// </summary>
        int UserPrivileges { get; set; }
        bool ApproveWorksheet { get; }
        bool AcknowledgeWorksheet { get; }
        bool CreateAndEditWorksheet { get; }
        bool DeleteWorksheet { get; }
        bool AdminPrivileges { get; }
    }
}
