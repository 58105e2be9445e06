/*
 * Item class kinds 0 to 4; Assembly and Lot alias AssemblyItem 1 and LotMatrixItem 2.
 */
namespace SelneRia.POS.Core.Shared.Enumerations
{
    public enum ClassType
    {
        MatrixItem,
        AssemblyItem,
        LotMatrixItem,
        MatrixKeeper,
        WarrantyMatrixKeeper,
        Assembly = AssemblyItem,
        Lot = LotMatrixItem
    }
}
