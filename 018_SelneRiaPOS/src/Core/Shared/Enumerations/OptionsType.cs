/*
 * Options through Options4, numbered 0 to 3 by position.
 */
namespace SelneRia.POS.Core.Shared.Enumerations
{
    public enum OptionsType
    {
        Options,
        Options2,
        Options3,
        Options4
    }
}
