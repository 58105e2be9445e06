using System;
using System.Net.Http;
using System.Text;
using MELDADEX.Communication.Core.Models;

namespace MELDADEX.Communication.Flash.Components
{
    /// <summary>
    /// Another hub, reached over HTTP at its input gateway.
    /// </summary>
    public class MELDADEXFlashServiceProxy
    {
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        public MELDADEXFlashServiceProxy(Destination toDestination, string url)
        {
            ToDestination = toDestination;
            Url = url;
        }

        public Destination ToDestination { get; }

        public string Url { get; }

        /// <summary>
        /// Sends this hub's handshake and returns the other hub's answer, or null when it cannot
        /// be reached or refuses.
        /// </summary>
        public string Handshake(string content)
        {
            return Post("api/hub/handshake", content);
        }

        /// <summary>
        /// Sends this hub's report on a group of business objects; whether the other hub took it.
        /// </summary>
        public bool FeedbackBoGroupStatus(string content)
        {
            return Post("api/hub/feedbackbogroupstatus", content) != null;
        }

        /// <summary>
        /// Sends vault entries to the other hub's vault; whether it took them.
        /// </summary>
        public bool SendJobs(string content)
        {
            return Post("api/hub/jobs", content) != null;
        }

        private string Post(string route, string content)
        {
            try
            {
                var response = client.PostAsync(Url + route, new StringContent(content, Encoding.UTF8, "application/json")).GetAwaiter().GetResult();
                return response.IsSuccessStatusCode ? response.Content.ReadAsStringAsync().GetAwaiter().GetResult() : null;
            }
            catch (Exception ex) when (ex is HttpRequestException || ex is OperationCanceledException)
            {
                return null;
            }
        }
    }
}
