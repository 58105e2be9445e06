/*
 * Implements IRMHServiceResult with public setters so ServiceResults can fill it in.
 */
using System.Net;

namespace MELDADEX.Framework.Structural.Models
{
    public class MELDADEXServiceResult : IRMHServiceResult
    {
        public bool IsSuccess { get; set; }

        public string Message { get; set; }

        public HttpStatusCode StatusCode { get; set; }
    }
}
