/*
 * Contract between the host and an API extension: the extension is initialized with the shared
 * argument, then handles GET and POST actions by name, and answers each with a
 * MELDADEXHttpResponse.
 */
using System;
using System.Threading.Tasks;
using MELDADEX.Communication.Flash.Arguments;
using MELDADEX.Communication.Flash.Models.Utilities;
using Microsoft.AspNetCore.Http;

namespace MELDADEX.Communication.Flash.Components.Services.Extensions
{
    /// <summary>
    /// An extension served at api/extension/{Name}/{action}.
    /// </summary>
    public interface IRMHFlashApiExtension
    {
        string Name { get; }

        Guid ExtensionGuid { get; }

        void Initialize(MELDADEXFlashExtensionInitArgument argument);

        Task<MELDADEXHttpResponse> ExecuteGetAction(string action, HttpContext context);

        Task<MELDADEXHttpResponse> ExecutePostAction(string action, HttpContext context);
    }
}
