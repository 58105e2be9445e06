namespace MELDADEX.Central.Models.Item
{
    /// <summary>
    /// What an item tax is computed on (ItemTaxModel.Options): the POS reads 1 as price minus
    /// cost, 2 as cost instead of price and 3 as the item's weight.
    /// </summary>
    public enum enumItemTaxOption
    {
        NONE = 0,
        Price = 1,
        Cost = 2,
        Weight = 3
    }
}
