using System.Reactive.Concurrency;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Messaging;
using velneNex.Umbrella.Services.Contract.Diagnostics;
using velneNex.Umbrella.Services.Messaging;

namespace velneNex.Umbrella.WinRT.Utilities.Status
{
    public partial class StatusAggregatorViewModel
    {
        /// <summary>
        /// With <paramref name="enableMessageDisplay"/>, the errors that the aggregator reports to
        /// the user (the first of each display window, see AddBehavior) are shown as a message
        /// with an OK button through the <see cref="IAsyncMessagingService"/> of
        /// <see cref="ServiceLocator"/>, which must be set by then; without it, errors are only
        /// published on Errors and logged.
        /// </summary>
        public StatusAggregatorViewModel(IScheduler dispatcher,
            ISchedulers schedulers,
            IPerformanceCountersService performanceCounters,
            bool enableMessageDisplay,
            IScheduler registerSourceScheduler = null,
            bool autoRegistrationsEnabled = true)
            : this(dispatcher, schedulers, performanceCounters, registerSourceScheduler, autoRegistrationsEnabled)
        {
            if (enableMessageDisplay)
            {
                _errorOutputHandler = (message, title) => ServiceLocator
                    .GetInstance<IAsyncMessagingService>()
                    .Show(ServiceLocator, title, message, MessagingButton.Ok)
                    .SelectUnit();
                _registerSourceScheduler.Schedule(() => SubscribeToErrors());
            }
        }
    }
}
