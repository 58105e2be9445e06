using System.Net.Http;

namespace MELDADEX.Central.Communications.Common.Extensions
{
    /// <summary>
    /// A Web API extension of the classic central server, found by MEF (Export of this type) in its
    /// extension folder and called with the requests to its name.
    /// </summary>
    public interface IRMHCServerExtension
    {
        string Name { get; }

        HttpResponseMessage ExecuteAction(HttpRequestMessage request, string action);

        HttpResponseMessage ExecutePostAction(HttpRequestMessage request, string action, string jsonJob);
    }
}
