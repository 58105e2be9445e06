namespace SelneRia.POS.Core.Shared.Enumerations
{
    /// <summary>
    /// Standard is 0; Charge, the last member, is 10.
    /// </summary>
    public enum ItemType
    {
        Standard,
        Serialized,
        Matrix,
        Kit,
        LotMatrix,
        Gasoline,
        Weighed,
        NonInventory,
        Assembly,
        Voucher,
        Charge,
        LoyaltyReward,
        MixAndMatch,
        ApnRelationship,
        Weight,
    }
}
