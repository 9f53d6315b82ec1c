/*
 * Reports when a story starts or stops being read by sending events to a remote endpoint, and
 * keeps events that fail to send in a locally persisted queue. Each notify call builds one event,
 * merges it with any queued events into a timestamped batch, and sends that batch. The queue is
 * emptied when a batch is built. The whole batch is saved back if the send throws or returns a
 * code other than 200. Each event carries a numeric user id, a device id from settings, and the
 * story, part and position.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Patterns.Persistence;
using velneNex.Umbrella.Patterns.Serialization;
using velneNex.Umbrella.Services.Contract.Settings;
using Solridex.Business.Contracts;
using Solridex.Business.Entities;
using Solridex.Business.Extensions;
using Solridex.Business.Repositories;

using velneNex.Umbrella;
using velneNex.Umbrella.Extensions;

namespace Solridex.Business.Services
{
    public class PrometheusService : IPrometheusService
    {
        private readonly IRepositoryProvider _repositoryProvider;
        private readonly IAuthenticationService _authenticationService;
        private readonly ISettingsService<string> _settingsService;
        private IDataPersister<PrometheusEvent[]> _eventQueue;

        public PrometheusService(IRepositoryProvider repositoryProvider, IAuthenticationService authenticationService, ISettingsService<string> settingsService, ISerializer serializer)
        {
            _repositoryProvider = repositoryProvider.Validation().NotNull("repositoryProvider");
            _authenticationService = authenticationService.Validation().NotNull("authenticationService");
            _settingsService = settingsService.Validation().NotNull("settingsService");

            // The failed-event queue is persisted under the name "prometheus" in the application's
            // local storage folder.
            _eventQueue = new StorageDataPersister<PrometheusEvent[]>(serializer, "prometheus", async ct => Windows.Storage.ApplicationData.Current.LocalFolder, 3, true);
        }

        public async Task NotifyStartedReading(CancellationToken ct, StoryData story)
        {
            var prometheusEvent = await this.BuildStartReadingEvent(ct, story);
            // Any previously failed events ride along in this batch, so a successful send also
            // clears the backlog.
            var batch = await this.GetBatch(ct, prometheusEvent);
            await this.SendBatch(ct, batch);
        }

        public async Task NotifyStoppedReading(CancellationToken ct, string storyId, int partId, double readingPosition)
        {
            // The part number is formatted with the invariant culture, so it matches the string
            // ids used for start events.
            var prometheusEvent = await this.BuildStopReadingEvent(ct, storyId, partId.ToStringInvariant(), readingPosition);
            var batch = await this.GetBatch(ct, prometheusEvent);
            await this.SendBatch(ct, batch);
        }

        private async Task<PrometheusEventBatch> GetBatch(CancellationToken ct, PrometheusEvent prometheusEvent)
        {
            var loadedEvents = await this._eventQueue.Load(ct);
            // With two queued events and a new one, the batch holds three events: the queued ones
            // first, then the new one last.
            if (loadedEvents.Safe().Any())
            {
                // The queue is emptied before the send. If the send then fails, QueueEvents saves
                // the whole batch, which still contains these earlier events.
                await this._eventQueue.Update(ct, (events) => { return new PrometheusEvent[0]; });
                return new PrometheusEventBatch(this.GetTimeStamp(), loadedEvents.Safe().Concat(prometheusEvent).ToArray());
            }
            else
            {
                return new PrometheusEventBatch(this.GetTimeStamp(), new PrometheusEvent[] { prometheusEvent });
            }
        }

        private async Task SendBatch(CancellationToken ct, PrometheusEventBatch batch)
        {
            bool failedUpload = false;
            try
            {
                Solridex.Business.Contracts.PrometheusResponseData response = await this._repositoryProvider.SendPrometheusEvents(ct, batch);
                // A response that arrives with any code other than 200 is handled like an
                // exception: the batch is kept for the next notification.
                if (response.GetCode() != 200)
                {
                    await this.QueueEvents(ct, batch);
                }
            }
            catch (Exception)
            {
                failedUpload = true;
            }

            // The save runs after the try block, so an exception thrown while saving here is not
            // swallowed and reaches the caller.
            if (failedUpload == true)
            {
                await this.QueueEvents(ct, batch);
            }
        }

        private async Task QueueEvents(CancellationToken ct, PrometheusEventBatch batch)
        {
            if (LogExtensionPoint.Log(this).IsDebugEnabled)
            {
                LogExtensionPoint.Log(this).Debug("Prometheus event failed. Queueing");
            }

            await this._eventQueue.Save(ct, batch.Events);
        }

        private async Task<PrometheusEvent> BuildStartReadingEvent(CancellationToken ct, StoryData story)
        {
            string partId = "";
            double position = 0.0;

            // Without a saved reading position, the position is reported as 0 and the part id is
            // taken from the story itself.
            if (story.ReadingPosition == null)
            {
                partId = GetPartId(story);
            }
            else
            {
                partId = story.ReadingPosition.PartId.ToStringInvariant();
                position = story.ReadingPosition.Position;
            }

            return await this.BuildReadingEvent(ct, "start", story.Id, partId, position);
        }

        private static string GetPartId(StoryData story)
        {
            // The part id comes from FirstPartId when it is present. Otherwise it is the id of the
            // first entry in Parts, or an empty string when there are no parts.
            return story.FirstPartId.SelectOrDefault((firstPartId) => { return firstPartId.ToString(); }, story.Parts.Safe().FirstOrDefault().SelectOrDefault(part => part.Id.ToStringInvariant(), string.Empty));
        }

        private async Task<PrometheusEvent> BuildStopReadingEvent(CancellationToken ct, string storyId, string partId, double position)
        {
            return await this.BuildReadingEvent(ct, "stop", storyId, partId, position);
        }

        private async Task<PrometheusEvent> BuildReadingEvent(CancellationToken ct, string action, string storyId, string partId, double position)
        {
            var userId = await this.GetCurrentUserId(ct);
            // The device id is read from the "Uuid" setting, and a new GUID is supplied as the
            // default value when that setting has none.
            var udid = await _settingsService.GetValue("Uuid", () => { return Guid.NewGuid().ToString(); }).FirstAsync(ct);

            // For example, an action of "stop" gives the event name
            // "windows:reading::progress:stop". The event time is in whole seconds since the Unix
            // epoch.
            return new PrometheusEvent("windows:reading::progress:{0}".InvariantCultureFormat(action), udid, userId, DateTimeOffset.UtcNow.ToUnixTimeSeconds(), this.GetReadingEventDetails(storyId, partId, position));
        }

        private async Task<int> GetCurrentUserId(CancellationToken ct)
        {
            string userId = await _authenticationService.GetCurrentUserId(ct);
            int parsedUserId;
            // NumberStyles.Any accepts surrounding whitespace, signs and invariant thousands
            // separators, so " 1,234 " parses to 1234. An id that cannot be parsed becomes -1.
            if (Int32.TryParse(userId, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out parsedUserId))
            {
                return parsedUserId;
            }
            else
            {
                return -1;
            }
        }

        private Dictionary<string, string> GetReadingEventDetails(string storyId, string partId, double position)
        {
            // All detail values are strings. The position uses the invariant culture, so 0.75 is
            // sent as "0.75" whatever the device locale.
            return new Dictionary<string, string>()
            {
                { "app_version", typeof(PrometheusService).GetAssembly().GetVersionNumber().ToString() },
                { "storyid", storyId },
                { "partid", partId },
                { "read_percent", position.ToStringInvariant() }
            };
        }

        /// <summary>
        /// The batch gets its own send-time timestamp, separate from each event's creation time.
        /// </summary>
        private long GetTimeStamp()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }
    }
}
