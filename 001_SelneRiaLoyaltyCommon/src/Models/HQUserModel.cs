/*
 * Holds a central user account as plain auto-properties on ModelBase, keyed by ID, with
 * credentials, privileges, security level, e-mail and optional role fields; the setters raise no
 * change notifications.
 */
using SelneRia.CustomExtension.Framework.Data;
using System.ComponentModel.DataAnnotations;


namespace SelneRia.Loyalty.Common.Models
{
    public class HQUserModel : ModelBase
    {
        [Key]
        public int ID { get; set; }

        public string Account { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        public int UserPrivileges { get; set; }

        public int SecurityLevel { get; set; }

        public string EmailAddress { get; set; }

        public int? LoginRoleID { get; set; }

        public int? CentralManagerRoleID { get; set; }
        public string CentralManagerRoleCode { get; set; }
        public string CentralManagerRolePrivileges { get; set; }
    }
}
