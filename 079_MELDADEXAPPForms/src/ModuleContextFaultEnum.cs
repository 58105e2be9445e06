/*
 * Three values, Init 0, Load 1 and Other 2, numbered in declaration order.
 */
namespace MELDADEX.APP.Forms
{
    public enum ModuleContextFaultEnum
    {
        Init,
        Load,
        Other,
    }
}
