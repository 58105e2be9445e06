/*
 * Declares a number series contract with a code, a name, an inactive flag, a prefix, a digit count
 * in NoofDigit, and a LastUsed integer.
 */
namespace MELDADEX.Central.Manager.ViewModels
{
    public interface INumberSeriesDetailViewModel
    {
        string Code { get; set; }
        string Name { get; set; }
        bool Inactive { get; set; }
        string Prefix { get; set; }
        int NoofDigit { get; set; }
        int LastUsed { get; set; }
    }
}
