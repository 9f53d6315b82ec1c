/*
 * Mirrors a status aggregator view model's IsBusy flag onto the current view's status bar progress
 * indicator. Attach watches IsBusy on the dispatcher scheduler, reads the flag on each
 * notification and shows or hides the indicator through UpdateStatusBarProgress. Assigning
 * StatusAggregator calls ReAttach, and disposing the returned CompositeDisposable ends the watch
 * and hides the indicator.
 */
using System;
using System.Reactive.Linq;
using Windows.UI.Xaml;
using System.Reactive;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.WinRT.Utilities.Status;
using System.Threading;
using System.Threading.Tasks;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using Windows.ApplicationModel.Core;
using Windows.UI.ViewManagement;
using System.Runtime.InteropServices;
using Windows.UI.Core;

namespace velneNex.Umbrella.Views.Behaviors
{
	public class LocalStatusAggregatorBehavior : BehaviorBase<FrameworkElement>
	{
        /// <summary>
        /// Typed as object for binding; Attach casts it with as, so a value of any other type is
        /// treated as null.
        /// </summary>
        public static readonly DependencyProperty StatusAggregatorProperty = DependencyProperty.Register("StatusAggregator", typeof(object), typeof(LocalStatusAggregatorBehavior), new PropertyMetadata(null, OnStatusAggregatorChanged));
        public object StatusAggregator
        {
            get { return GetValue(StatusAggregatorProperty); }
            set { SetValue(StatusAggregatorProperty, value); }
        }

        private static void OnStatusAggregatorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as LocalStatusAggregatorBehavior).Maybe(self => self.ReAttach());
        }

        protected override IDisposable Attach()
        {
            var aggregator = StatusAggregator as StatusAggregatorViewModel;
            var disposable = new CompositeDisposable();
            aggregator
                .Maybe(value =>
                {
                    value
                        .ObservePropertyWithInitialValue("IsBusy", DispatcherScheduler)
                        .Select(_ => aggregator.IsBusy)
                        .SelectManyDisposePrevious((isBusy, ct) => UpdateStatusBarProgress(ct, isBusy))
                        .Subscribe(
                            _ => { }, 
                            error => this.Log().Error("Observing IStatusAggregator's IsBusy for local progress.", error), 
                            () => this.Log().Debug("Completed observing IStatusAggregator"))
                        .DisposeWith(disposable);
                });

            // Added outside the aggregator branch, so disposing hides the indicator even when no
            // aggregator was set; CancellationToken.None keeps that hide from being cancelled.
            disposable.Add(Disposable.Create(() => UpdateStatusBarProgress(CancellationToken.None, false)));

            return disposable;
        }

        private Task UpdateStatusBarProgress(CancellationToken ct, bool isBusy)
        {
            return DispatcherScheduler.Run(async ct2 =>
            {
                // Looked up inside the dispatcher run, so the current view's bar is fetched on the
                // scheduler's thread, not the caller's.
                var bar = StatusBar.GetForCurrentView();

                if (isBusy)
                {
                    await bar.ProgressIndicator.ShowAsync().AsTask(ct2);
                }
                else
                {
                    await bar.ProgressIndicator.HideAsync().AsTask(ct2);
                }
            }, ct);
        }
	}
}
