/*
 * Levels 0 to 4 count up from Level0, and Mixed is 5.
 */
namespace MELDADEX.Central.Models.Enums
{
    public enum SchemaDicountLevel
    {
        Level0 = 0,
        Level1,
        Level2,
        Level3,
        Level4,
        Mixed,
    }
}
