/*
 * Three values, Default 0, OnExit 1 and OnChange 2, numbered in declaration order.
 */
namespace MELDADEX.APP.Forms
{
    public enum rrGridFilterEval
    {
        Default,
        OnExit,
        OnChange,
    }
}
