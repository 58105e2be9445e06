// Stand-in for the Exceptionless error-reporting client: the event and error models.
using System;
using System.Collections.Generic;
using ErrorModel = Exceptionless.Models.Data.Error;

namespace Exceptionless.Models
{
    public class Event
    {
        public static class KnownTypes
        {
            public const string Error = "error";
            public const string FeatureUsage = "usage";
            public const string NotFound = "404";
        }

        public string Type { get; set; }

        public string Source { get; set; }

        public string Message { get; set; }

        public IDictionary<string, object> Data { get; } = new Dictionary<string, object>();

        internal static Event FromException(Exception exception)
        {
            var ev = new Event { Type = KnownTypes.Error, Message = exception.Message };
            ev.Data["@error"] = ErrorModel.FromException(exception);
            return ev;
        }

        public bool IsNotFound()
        {
            return Type == KnownTypes.NotFound;
        }

        public ErrorModel GetError()
        {
            return Data.TryGetValue("@error", out object error) ? error as ErrorModel : null;
        }

        /// <summary>
        /// Adds the object under the name; maxDepth only limits how deep a sender would serialize it.
        /// </summary>
        public void AddObject(object data, string name = null, int? maxDepth = null)
        {
            if (data == null)
                return;
            Data[name ?? data.GetType().Name] = data;
        }
    }
}

namespace Exceptionless.Models.Data
{
    public class Error
    {
        public string Message { get; set; }

        public string Type { get; set; }

        public string Code { get; set; }

        /// <summary>
        /// In this stub StackTrace is the exception's raw stack text; in the Exceptionless client
        /// an error's StackTrace is a collection of parsed stack frames.
        /// </summary>
        public string StackTrace { get; set; }

        public Error Inner { get; set; }

        internal static Error FromException(Exception exception)
        {
            if (exception == null)
                return null;
            return new Error
            {
                Message = exception.Message,
                Type = exception.GetType().FullName,
                Code = exception.HResult.ToString(),
                StackTrace = exception.StackTrace,
                Inner = FromException(exception.InnerException)
            };
        }
    }
}
