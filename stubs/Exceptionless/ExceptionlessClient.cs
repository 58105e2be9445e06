// Stand-in for the Exceptionless error-reporting client. There is no Exceptionless server here: events
// go through the SubmittingEvent handlers as with the real client, wait in the queue, and ProcessQueue
// drops them, as there is nowhere to send them.
using System;
using System.Collections.Concurrent;
using Exceptionless.Models;

namespace Exceptionless
{
    public class ExceptionlessConfiguration
    {
        public string ApiKey { get; set; }
    }

    public class EventSubmittingEventArgs : EventArgs
    {
        public EventSubmittingEventArgs(Event ev, bool isUnhandledError)
        {
            Event = ev;
            IsUnhandledError = isUnhandledError;
        }

        public Event Event { get; }

        public bool IsUnhandledError { get; }

        public bool Cancel { get; set; }
    }

    public class ExceptionlessClient
    {
        private static readonly Lazy<ExceptionlessClient> defaultClient = new Lazy<ExceptionlessClient>(() => new ExceptionlessClient());

        private readonly ConcurrentQueue<Event> queue = new ConcurrentQueue<Event>();

        public ExceptionlessClient()
        {
        }

        public ExceptionlessClient(Action<ExceptionlessConfiguration> configure) : this()
        {
            configure?.Invoke(Configuration);
        }

        public static ExceptionlessClient Default => defaultClient.Value;

        public ExceptionlessConfiguration Configuration { get; } = new ExceptionlessConfiguration();

        public event EventHandler<EventSubmittingEventArgs> SubmittingEvent;

        /// <summary>
        /// Queues the event unless a SubmittingEvent handler cancels it.
        /// </summary>
        public void SubmitEvent(Event ev, bool isUnhandledError = false)
        {
            var args = new EventSubmittingEventArgs(ev, isUnhandledError);
            SubmittingEvent?.Invoke(this, args);
            // This stub queues the event whatever the configuration holds, whereas the
            // Exceptionless client drops events while its configuration is disabled or lacks a
            // valid API key.
            if (!args.Cancel)
                queue.Enqueue(ev);
        }

        public void ProcessQueue()
        {
            while (queue.TryDequeue(out _))
            {
            }
        }
    }

    public class EventBuilder
    {
        private readonly ExceptionlessClient client;

        public EventBuilder(Event ev, ExceptionlessClient client)
        {
            Target = ev;
            this.client = client;
        }

        public Event Target { get; }

        public void Submit()
        {
            client.SubmitEvent(Target);
        }
    }

    public static class ExceptionlessExtensions
    {
        public static EventBuilder ToExceptionless(this Exception exception, ExceptionlessClient client = null)
        {
            return new EventBuilder(Event.FromException(exception), client ?? ExceptionlessClient.Default);
        }

        public static void SubmitFeatureUsage(this ExceptionlessClient client, string feature)
        {
            client.SubmitEvent(new Event { Type = Event.KnownTypes.FeatureUsage, Source = feature });
        }
    }
}
