/*
 * Gives API extensions a fixed entry point. The public Initialize and Execute methods store the
 * argument or pass the call on, and subclasses override the protected On methods. The helpers
 * build MELDADEXHttpResponse values with a numeric status code, expose the query string as
 * name-value pairs, and read the request body with its enclosing quotes removed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using MELDADEX.Communication.Flash.Arguments;
using MELDADEX.Communication.Flash.Components.Services.Extensions;
using MELDADEX.Communication.Flash.Models.Utilities;
using MELDADEX.Framework.Logger;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Primitives;

namespace MELDADEX.Communication.Flash.Components.BaseClasses
{
    /// <summary>
    /// Base of the API extensions: the host gives it the central database and the logger; an
    /// action it does not handle answers 404 Not Found.
    /// </summary>
    public abstract class MELDADEXFlashApiExtensionBase : IRMHFlashApiExtension
    {
        public abstract string Name { get; }

        public abstract Guid ExtensionGuid { get; }

        public string ConnectionString { get; private set; }

        public IRMHLogger Logger { get; private set; }

        public void Initialize(MELDADEXFlashExtensionInitArgument argument)
        {
            // Stored before OnInitialize runs, so an override can already use ConnectionString and
            // Logger.
            ConnectionString = argument.ConnectionString;
            Logger = argument.Logger;
            OnInitialize(argument);
        }

        public Task<MELDADEXHttpResponse> ExecuteGetAction(string action, HttpContext context)
        {
            return OnExecuteGetAction(action, context);
        }

        public Task<MELDADEXHttpResponse> ExecutePostAction(string action, HttpContext context)
        {
            return OnExecutePostAction(action, context);
        }

        protected virtual void OnInitialize(MELDADEXFlashExtensionInitArgument argument)
        {
        }

        protected virtual Task<MELDADEXHttpResponse> OnExecuteGetAction(string action, HttpContext context)
        {
            return Task.FromResult(CreateResponse(HttpStatusCode.NotFound));
        }

        protected virtual Task<MELDADEXHttpResponse> OnExecutePostAction(string action, HttpContext context)
        {
            return Task.FromResult(CreateResponse(HttpStatusCode.NotFound));
        }

        protected MELDADEXHttpResponse CreateResponse(string result)
        {
            return CreateResponse(HttpStatusCode.OK, result);
        }

        protected MELDADEXHttpResponse CreateResponse(HttpStatusCode statusCode, string result = null)
        {
            // The status goes out as its number, for example NotFound as 404; Result stays null
            // unless one is given.
            return new MELDADEXHttpResponse { HttpStatusCode = (int)statusCode, Result = result };
        }

        protected IEnumerable<KeyValuePair<string, StringValues>> GetQueryNameValuePairs(HttpRequest request)
        {
            // A key repeated in the query keeps all its values in one StringValues.
            return request.Query;
        }

        protected async Task<string> GetBodyContent(HttpContext context)
        {
            // Disposing the reader also disposes the request body stream, so the body can be read
            // only once per request this way.
            using (var reader = new StreamReader(context.Request.Body))
            {
                // The POS posts its payload in quotes (ApiConsumerHelper.PostApiAndReturnResult); the
                // content is what stands between them.
                var body = await reader.ReadToEndAsync();
                // Example: a body of abc wrapped in quotes gives abc, and two quotes alone give an
                // empty string. A single quote or unquoted text comes back unchanged, and escaped
                // characters inside are not decoded.
                return body.Length > 1 && body[0] == '"' && body[body.Length - 1] == '"' ? body.Substring(1, body.Length - 2) : body;
            }
        }
    }
}
