/*
 * Both factories return a new MELDADEXServiceResult typed as IRMHServiceResult.
 */
using System.Net;
using MELDADEX.Framework.Structural.Models;

namespace MELDADEX.Framework.Helpers
{
    /// <summary>
    /// Builds the results a service hands back to its caller.
    /// </summary>
    public static class ServiceResults
    {
        public static IRMHServiceResult Success(string message = null)
        {
            return new MELDADEXServiceResult { IsSuccess = true, Message = message, StatusCode = HttpStatusCode.OK };
        }

        /// <summary>
        /// IsSuccess is always false here, whatever status is passed; the status defaults to 500.
        /// </summary>
        public static IRMHServiceResult ServerError(string message, HttpStatusCode statusCode = HttpStatusCode.InternalServerError)
        {
            return new MELDADEXServiceResult { IsSuccess = false, Message = message, StatusCode = statusCode };
        }
    }
}
