/*
 * Extends InitRHDialogArgument with item lookup inputs: search criteria, a substitute IItem, a
 * DepCatFilter string, and separate department and category codes.
 */
namespace SelneRia.POS.Core.Shared.Contracts.Arguments
{
    using SelneRia.POS.Core.Shared.Contracts.Models;

    public class InitItemLookupControlArgs : InitRHDialogArgument
    {
        public string SearchCriteria { get; set; }

        public IItem SubstituteItem { get; set; }

        public string DepCatFilter { get; set; }

        public string DepartmentCode { get; set; }

        public string CategoryCode { get; set; }
    }
}
