/*
 * Extends InitRHDialogArgument with a search criteria string for matrix lookup.
 */
namespace SelneRia.POS.Core.Shared.Contracts.Arguments
{
    public class InitItemMatrixLookupControlArgs : InitRHDialogArgument
    {
        public string SearchCriteria { get; set; }
    }
}
