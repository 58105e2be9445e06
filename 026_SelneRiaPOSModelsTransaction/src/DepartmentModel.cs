/*
 * A department row: cached, keyed by ID, with an HQID beside its local ID, and the name and code
 * that categories link to through DepartmentID.
 */
using System.ComponentModel.DataAnnotations;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Models.Transaction
{
    public class DepartmentModel : CacheableModelBase, IDepartment
    {
        public int HQID { get; set; }
        [Key]
        public int ID { get; set; }
        public string Name { get; set; }
        public string Code { get; set; }
    }
}
