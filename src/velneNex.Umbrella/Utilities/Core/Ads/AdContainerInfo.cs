/*
 * Carries what an ad needs to be shown: the hosting FrameworkElement, an untyped configuration
 * object and a scheduler, all fixed at construction and read-only afterwards.
 */
using Windows.UI.Xaml;
using System.Reactive.Concurrency;

namespace velneNex.Umbrella.Utilities.Core.Ads
{
    public class AdContainerInfo
    {
		public AdContainerInfo(FrameworkElement container, object configuration, IScheduler dispatcher)
        {
            Container = container;
            Configuration = configuration;
            Dispatcher = dispatcher;
        }

        public object Configuration { get; private set; }
        public IScheduler Dispatcher { get; private set; }
		public FrameworkElement Container { get; private set; }
    }
}
