/*
 * Three ways to open a form, numbered 0 to 2 in order.
 */
namespace MELDADEX.Central.Models.Enums
{
    public enum OpenFormType
    {
        OpenFormFromICW,
        OpenFormFromLotMatrix,
        Modal
    }
}
