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
            try
            {
                var response = client.PostAsync(Url + "api/hub/handshake", new StringContent(content, Encoding.UTF8, "application/json")).GetAwaiter().GetResult();
                return response.IsSuccessStatusCode ? response.Content.ReadAsStringAsync().GetAwaiter().GetResult() : null;
            }
            catch (Exception ex) when (ex is HttpRequestException || ex is OperationCanceledException)
            {
                return null;
            }
        }
    }
}
