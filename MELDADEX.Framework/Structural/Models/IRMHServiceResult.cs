/*
 * Exposes a service result read-only: success flag, message and HTTP status.
 */
using System.Net;

namespace MELDADEX.Framework.Structural.Models
{
    public interface IRMHServiceResult
    {
        bool IsSuccess { get; }

        string Message { get; }

        HttpStatusCode StatusCode { get; }
    }
}
