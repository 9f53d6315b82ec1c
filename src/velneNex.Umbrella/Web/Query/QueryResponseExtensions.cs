/*
 * Turns query responses into typed values using an ISerializer resolved from a service locator.
 * Responses with status 204 or 205 become an empty value instead of being read. When keepMetadata
 * is set, the response headers are attached to the result through EntityMetadata. Both public
 * Deserialize overloads end in the one taking an explicit serializer, which wraps the read in a
 * performance measure and, when tracing is enabled, in an activity event. DeserializeEntityOnError
 * rewrites selected web errors that carry a payload into ordinary responses, so error bodies can
 * go through the same pipeline.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Reactive;
using System.Reactive.Linq;
using CommonServiceLocator;
using velneNex.Umbrella.Collections;
using velneNex.Umbrella.Diagnostics.Eventing;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Patterns.Serialization;
using velneNex.Umbrella.Services.Diagnostics;
using velneNex.Umbrella.Web.Query;

namespace velneNex.Umbrella.Web.Query
{
    public static class QueryResponseExtensions
    {
        public static class TraceProvider
        {
            /// <summary>
            /// These event ids pair a start event and a stop event around each deserialization in
            /// TryWriteActivityEvent.
            /// </summary>
            public const int DeserializationStart = 0x0001;
            public const int DeserializationStop = 0x0002;

            public static readonly Guid Id = Guid.Parse("{969B40F8-7FBB-4631-8A6B-123D67FBE80A}");
        }

        private static readonly IEventProvider _trace = velneNex.Umbrella.Diagnostics.Eventing.Tracing.Get(TraceProvider.Id);

        #region Deserialize

        /// <summary>
        /// Deserializes the specified <see cref="QueryResponse"/>.
        /// </summary>
        public static IObservable<T> Deserialize<T>(this IObservable<QueryResponse> source, Func<T> emptyResponseSelector = null, bool keepMetadata = true)
        {
            // The serializer is resolved once, when the pipeline is built, from the source's own
            // locator if it provides one, and is reused for every response.
            var serviceLocator = (source is IServiceLocatorProvider) ? ((IServiceLocatorProvider)source).ServiceLocator : ServiceLocator.Current;
            var deserializer = serviceLocator.GetInstance<ISerializer>();

            return source.Select(response => Deserialize<T>(response, deserializer, emptyResponseSelector, keepMetadata));
        }

        /// <summary>
        /// Deserializes the specified <see cref="QueryResponse"/>.
        /// </summary>
        public static T Deserialize<T>(this QueryResponse queryResponse, Func<T> emptyResponseSelector = null, bool keepMetadata = false)
        {
            // Unlike the observable overload, keepMetadata defaults to false here, and the global
            // ServiceLocator.Current is always used.
            var deserializer = ServiceLocator.Current.GetInstance<ISerializer>();
            return Deserialize<T>(queryResponse, deserializer, emptyResponseSelector, keepMetadata);
        }

        /// <summary>
        /// Deserializes the specified <see cref="QueryResponse"/>.
        /// </summary>
        public static T Deserialize<T>(this QueryResponse queryResponse, ISerializer deserializer, Func<T> emptyResponseSelector = null, bool keepMetadata=false)
        {
            // A null response counts as 200 OK, so it skips the empty-body branch.
            var statusCode = queryResponse.SelectOrDefault(r => r.StatusCode, HttpStatusCode.OK);

            // 204 No Content and 205 Reset Content have no body, so the stream is never read; the
            // value comes from emptyResponseSelector or Funcs<T>.Default.
            if ((statusCode == HttpStatusCode.NoContent) || (statusCode == HttpStatusCode.ResetContent))
            {
                var empty = (emptyResponseSelector ?? Funcs<T>.Default)();

                if (keepMetadata)
                {
                    EntityMetadata.SetMetaData(empty, queryResponse);
                }

                return empty;
            }

            return queryResponse.SelectOrDefault(r => r.Stream)
                .SelectOrDefault(s =>
                {
                    // Both the measurement and the optional trace activity span only the
                    // deserializer call; a null from TryWriteActivityEvent is fine because using
                    // skips disposing null.
                    using (Performance.Measure("Deserialization"))
                    using (TryWriteActivityEvent(typeof(T), deserializer))
                    {
                        var data = deserializer.Deserialize<T>(s);

                        if (keepMetadata)
                        {
                            EntityMetadata.SetMetaData(data, queryResponse);
                        }

                        return data;
                    }
                });
        }

        private static IDisposable TryWriteActivityEvent(Type type, ISerializer deserializer)
        {
            if (_trace.IsEnabled)
            {
                // The start and stop events carry the target type name and the serializer's class
                // name.
                return _trace.WriteEventActivity(TraceProvider.DeserializationStart, TraceProvider.DeserializationStop, type.ToString(), deserializer.GetType().Name);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Materialize a query as an entity. For allowing the deserializer to precisely define the type to instantiate, the strongly typed entity must be passed to <see cref="T"/>
        /// </summary>
        public static IQueryEntity<T> ToEntity<T>(this IQuery source, Func<T> emptyResponseSelector = null)
            where T : class
        {
            // Goes through the observable Deserialize overload, so metadata is kept and the
            // query's own locator is preferred.
            return source
                .Deserialize<T>(emptyResponseSelector)
                .AsQueryEntity(source);
        }
        #endregion

        #region DeserializeEntityOnError
        public static IQuery DeserializeEntityOnError(this IQuery source, Func<WebExceptionWithResponse, bool> exceptionWithResponseFilter)
        {
            // Materialize turns an error into a notification so it can be replaced by an OnNext,
            // and Dematerialize turns the notifications back into normal signals.
            var mapped = source
                .Materialize()
                .Select(notif =>
                {
                    switch (notif.Kind)
                    {
                        case System.Reactive.NotificationKind.OnCompleted:
                        case System.Reactive.NotificationKind.OnNext:
                            return notif;

                        case System.Reactive.NotificationKind.OnError:
                            var e = notif.Exception as WebExceptionWithResponse;
                            // Only a WebExceptionWithResponse with a non-blank payload that passes
                            // the filter is rewritten; every other error passes through unchanged.
                            if ((e != null) && !string.IsNullOrWhiteSpace(e.ResponsePayload)
                                && exceptionWithResponseFilter(e))
                            {
                                // Capacity allows two bytes per character plus four, so a
                                // 100-character payload reserves 204 bytes. The writer uses
                                // StreamWriter's default UTF-8 encoding, and it is flushed and the
                                // stream rewound so the deserializer reads from the start.
                                var stream = new MemoryStream(e.ResponsePayload.Length * 2 + 4);
                                var writer = new StreamWriter(stream);
                                writer.Write(e.ResponsePayload);
                                writer.Flush();
                                stream.Position = 0;

                                // These are the headers of the query itself, not of the error
                                // response, grouped so that a repeated name becomes one key with
                                // several values.
                                var headers = source.Headers
                                    .GroupBy(x => x.Key)
                                    .Select(x => new { Key = x.Key, Values = x.Select(v => v.Value) })
                                    .ToDictionary(x => x.Key, x => x.Values);

                                return Notification.CreateOnNext(new QueryResponse(e.StatusCode, headers, stream));
                            }
                            return notif;
                    }

                    // Every NotificationKind is handled above, so this throws only for a kind
                    // outside those three.
                    throw new NotSupportedException(notif.Kind.ToString());
                })
                .Dematerialize();


            // The wrapper lets callers still see the original Uri, Headers and ServiceLocator
            // while subscribing to the rewritten stream.
            return new RunnedQuery(source, mapped);
        }


        private class RunnedQuery : IQuery
        {
            private readonly IQuery _originalQuery;
            private IObservable<QueryResponse> _sourceAdapted;

            public RunnedQuery(IQuery originalQuery, IObservable<QueryResponse> sourceAdapted)
            {
                _originalQuery = originalQuery;
                _sourceAdapted = sourceAdapted;
            }

            public System.Uri Uri
            {
                get { return _originalQuery.Uri; }
            }

            public System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, string>> Headers
            {
                get { return _originalQuery.Headers; }
            }

            public IDisposable Subscribe(IObserver<QueryResponse> observer)
            {
                return _sourceAdapted.Subscribe(observer);
            }

            public IServiceLocator ServiceLocator
            {
                // The cast requires the wrapped query to implement IServiceLocatorProvider,
                // otherwise it throws.
                get { return ((IServiceLocatorProvider)_originalQuery).ServiceLocator; }
            }


        }
        #endregion
    }
}
