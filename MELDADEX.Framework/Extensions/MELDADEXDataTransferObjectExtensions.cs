using Newtonsoft.Json;

namespace MELDADEX.Framework.Extensions
{
    public static class MELDADEXDataTransferObjectExtensions
    {
        /// <summary>
        /// Reads a data transfer object from the JSON a request carries; empty content gives null.
        /// </summary>
        public static T DeserializeDTOParam<T>(string content) where T : class
        {
            if (string.IsNullOrWhiteSpace(content))
            {
                return null;
            }
            return JsonConvert.DeserializeObject<T>(content);
        }
    }
}
