/*
 * Factory helpers create analytics entries stamped with the current UTC time, a log type and a
 * name. The caller adds parameters, then calls Send, which passes the entry to the service's Log
 * and subscribes to the result. Location updates go straight to the service.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;

namespace velneNex.Umbrella.Services.Contract.Analytics
{
	public static class AnalyticsServiceExtensions
	{
		/// <summary>
		/// Entry bound to the service that created it; Send always reports through that stored
		/// service.
		/// </summary>
		internal class AnalyticsEntry : IAnalyticsEntry
		{
			private readonly IAnalyticsService _analytics;

			public DateTime TimestampUtc { get; set; }

            public Exception Error { get; set; }

            public string Name { get; set; }

			public LogTypes Type { get; set; }

		    public Dictionary<string, string> Parameters { get; set; }

			internal AnalyticsEntry(IAnalyticsService analytics, LogTypes type, DateTime timestampUtc, string name, Exception error)
			{
				_analytics = analytics;

				Type = type;
                TimestampUtc = timestampUtc;
			    Name = name;
				Error = error;
			    // Parameters starts empty so the Param helpers can write into it without a null
			    // check.
			    Parameters = new Dictionary<string, string>();
			}

			public void Send()
			{
				// The result is observed on Schedulers.Default, so both handlers run there. The
				// subscription is not kept, so a sent entry cannot be cancelled.
				_analytics
					.Log(this)
                    .ObserveOn(Schedulers.Default)
					.Subscribe(
						_ => {
						},
						e => {
							// An error reported by Log is written to the entry's own logger
							// together with the entry name and is not passed on to the caller of
							// Send.
							this
								.Log()
								.Error("Could not log action: {0}".InvariantCultureFormat(Name), e);
						});
			}
		}

		public static IAnalyticsEntry Log(this IAnalyticsService analytics, LogTypes type, string name)
		{
            // The timestamp is taken at creation, not at Send, so time spent adding parameters
            // does not move it.
            return new AnalyticsEntry(analytics, type, DateTime.UtcNow, name, null);
		}

		public static IAnalyticsEntry LogNavigation(this IAnalyticsService analytics, string name)
		{
            return new AnalyticsEntry(analytics, LogTypes.Navigation, DateTime.UtcNow, name, null);
		}

		public static IAnalyticsEntry LogEvent(this IAnalyticsService analytics, string name)
		{
            return new AnalyticsEntry(analytics, LogTypes.Event, DateTime.UtcNow, name, null);
		}

		public static IAnalyticsEntry LogError(this IAnalyticsService analytics, string name, Exception error)
		{
            // Only LogError sets an exception; the other factories pass null.
            return new AnalyticsEntry(analytics, LogTypes.Error, DateTime.UtcNow, name, error);
		}

        /// <summary>
        /// Subscribing starts the call; any error is observed and dropped, never rethrown.
        /// </summary>
        public static void LogLocation(this IAnalyticsService analytics, double latitude, double longitude, float accuracy)
        {
            analytics.SetLocation(latitude, longitude, accuracy).Subscribe(_ => { }, e => { });
        }
	}
}
