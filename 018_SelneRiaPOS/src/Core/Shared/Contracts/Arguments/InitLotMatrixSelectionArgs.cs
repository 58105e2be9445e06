namespace SelneRia.POS.Core.Shared.Contracts.Arguments
{
    using SelneRia.POS.Core.Shared.Contracts.Models;

    /// <summary>
    /// Extends InitRHDialogArgument with the IItemClass for lot matrix selection.
    /// </summary>
    public class InitLotMatrixSelectionArgs : InitRHDialogArgument
    {
        public IItemClass ItemClass { get; set; }
    }
}
