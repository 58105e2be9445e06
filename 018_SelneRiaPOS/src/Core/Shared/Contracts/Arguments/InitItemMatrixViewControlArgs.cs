namespace SelneRia.POS.Core.Shared.Contracts.Arguments
{
    using SelneRia.POS.Core.Shared.Contracts.Models;

    /// <summary>
    /// Extends InitRHDialogArgument with the IItemClass shown by the matrix view control.
    /// </summary>
    public class InitItemMatrixViewControlArgs : InitRHDialogArgument
    {
        public IItemClass MatrixItemClass { get; set; }
    }
}
