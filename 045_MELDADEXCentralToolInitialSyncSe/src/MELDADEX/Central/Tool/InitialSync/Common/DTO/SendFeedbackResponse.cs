/*
 * An empty response for sending feedback; it holds no values.
 */
namespace MELDADEX.Central.Tool.InitialSync.Common.DTO
{
    public class SendFeedbackResponse
    {
    }
}
