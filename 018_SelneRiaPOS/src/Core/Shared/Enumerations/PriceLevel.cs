namespace SelneRia.POS.Core.Shared.Enumerations
{
    public enum PriceLevel
        {
            /// <summary>
            /// Standard is 0, so an unset level reads Standard.
            /// </summary>
            Standard,
            LevelA,
            LevelB,
            LevelC,
            None
        }
}
