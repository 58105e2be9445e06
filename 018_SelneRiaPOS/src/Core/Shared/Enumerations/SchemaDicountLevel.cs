/*
 * Lists levels numbered implicitly from 0, so Mixed is 5 and Schema5 is 8.
 */
namespace SelneRia.POS.Core.Shared.Enumerations
{
    public enum SchemaDicountLevel
    {
        Level0 = 0,
        Level1,
        Level2,
        Level3,
        Level4,
        Mixed,
        None,
        Regular,
        Schema5
    }
}
