/*
 * Supplies a fixed default scheduler and, for each thread, a record of whether that thread has a
 * UI window and which dispatcher scheduler belongs to it. The record is built on the first
 * GetCurrentSchedulerInfo call on a thread and reused for that thread afterwards.
 */
using System;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Logging;
using System.Reactive.Concurrency;
using CommonServiceLocator;


namespace velneNex.Umbrella.Concurrency
{
    public class DefaultSchedulersProvider : ISchedulersProvider
    {
        private readonly IScheduler _defaultScheduler;

        private class SchedulerInfo : ISchedulerInfo
        {
            private readonly IScheduler _dispatcher;


            /// <summary>
            /// Shared instance for threads without a window: IsOnDispatcher is false, and
            /// DispatcherThreadId and GetDispatcher both yield null.
            /// </summary>
            internal static readonly SchedulerInfo Default = new SchedulerInfo(false);

            internal SchedulerInfo(bool isDispatcher)
            {
                IsOnDispatcher = isDispatcher;
                if (isDispatcher)
                {
                    _dispatcher = CoreDispatcherScheduler.Current;
                    DispatcherThreadId = Environment.CurrentManagedThreadId;
                }
            }

            public bool IsOnDispatcher { get; }

            public int? DispatcherThreadId { get; }

            public IScheduler GetDispatcher()
            {
                return _dispatcher;
            }
        }

        /// <summary>
        /// Holds one cached value per thread, so each thread's answer is computed once and then
        /// kept.
        /// </summary>
        [ThreadStatic]
        static SchedulerInfo _schedulerInfo;

        public DefaultSchedulersProvider(IScheduler defaultScheduler)
        {
            _defaultScheduler = defaultScheduler;
        }

        IScheduler ISchedulersProvider.Default => _defaultScheduler;

        public ISchedulerInfo GetCurrentSchedulerInfo()
        {
            var info = _schedulerInfo;
            if (info == null)
            {
                info = Windows.UI.Xaml.Window.Current != null ? new SchedulerInfo(isDispatcher: true) : SchedulerInfo.Default;

                _schedulerInfo = info;
            }

            return info;
        }
    }
}
