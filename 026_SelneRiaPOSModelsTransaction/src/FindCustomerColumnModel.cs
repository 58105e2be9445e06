/*
 * Data row that pairs a column name with its display text and a checked flag, keyed by ID, with no
 * logic of its own.
 */
using System.ComponentModel.DataAnnotations;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Models.Transaction
{
    public class FindCustomerColumnModel : BaseModel, IFindCustomerColumn
    {
        [Key]
        public int ID { get; set; }
        public string ColumnName { get; set; }
        public string DisplayText { get; set; }
        public bool IsChecked { get; set; }
    }
}
