/*
 * Central user account for synchronization, with credentials, role and a UserPrivileges bit mask.
 * The worksheet and admin rights are read-only views of single bits, counted from 0 at the least
 * significant bit, so to change a right you set UserPrivileges. Three worksheet rights are
 * explicit interface members and can be read only through IUserPrivileges.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace MELDADEX.Central.Models.Security
{
    public class HQUserModel : SynchronizableModel, IUserPrivileges
    {
        private const int ApproveWorksheetIndex = 0;
        private const int AcknowledgeWorksheetIndex = 1;
        private const int CreateAndEditWorksheetIndex = 2;
        private const int DeleteWorksheetIndex = 3;
        private const int AdminPrivilegesIndex = 6;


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
        /// Example: UserPrivileges 69 (binary 1000101) sets bit 0, bit 2 and bit 6. So
        /// ApproveWorksheet, CreateAndEditWorksheet and AdminPrivileges read true, while
        /// AcknowledgeWorksheet and DeleteWorksheet read false.
        /// </summary>
        public bool ApproveWorksheet => ((UserPrivileges >> ApproveWorksheetIndex) & 1) == 1;
        bool IUserPrivileges.AcknowledgeWorksheet => ((UserPrivileges >> AcknowledgeWorksheetIndex) & 1) == 1;
        bool IUserPrivileges.CreateAndEditWorksheet => ((UserPrivileges >> CreateAndEditWorksheetIndex) & 1) == 1;
        bool IUserPrivileges.DeleteWorksheet => ((UserPrivileges >> DeleteWorksheetIndex) & 1) == 1;

        public bool AdminPrivileges => ((UserPrivileges >> AdminPrivilegesIndex) & 1) == 1;

        public string CentralRoleCode { get; set; }
        public string CentralRoleName { get; set; }


        public int FailedLogonAttempts { get; set; }
        public DateTime? PasswordChangedDate { get; set; }
        public bool PasswordResetFlag { get; set; }
    }
}
