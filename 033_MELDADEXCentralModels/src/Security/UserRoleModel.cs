/*
 * Synchronizable role with code, name, privileges type, privileges as text and over/short limits.
 * Every constructor stamps LastUpdated with the local time.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace MELDADEX.Central.Models.Security
{
    public class UserRoleModel : SynchronizableModel
    {
        public UserRoleModel()
        {
        }

        /// <summary>
        /// Sets only the privileges type. Privileges stays null until assigned.
        /// </summary>
        public UserRoleModel(Enums.PrivilegesType PT)
        {
            PrivilegesType = PT;
        }
        [Key]
        public int ID { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public Enums.PrivilegesType PrivilegesType { get; set; }
        public string Privileges { get; set; }

        /// <summary>
        /// The initializer runs for both constructors, so every new role starts with the current
        /// local time.
        /// </summary>
        public DateTime LastUpdated
        {
            get; set;
        } = DateTime.Now;

        public short OverShortLimitType { get; set; }
        public decimal MaxOverShortAmount { get; set; }
        public double MaxOverShortPercent { get; set; }

    }
}
