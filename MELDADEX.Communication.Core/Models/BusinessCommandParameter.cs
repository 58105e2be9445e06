namespace MELDADEX.Communication.Core.Models
{
    /// <summary>
    /// Base of the parameters of a business command: a named action, rather than rows, sent to
    /// another hub.
    /// </summary>
    public class BusinessCommandParameter
    {
    }
}
