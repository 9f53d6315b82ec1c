/*
 * Keeps screen properties in step with page navigation. Each navigated event from the controller
 * is moved onto the dispatcher scheduler and handled one at a time, in arrival order. New or
 * forward navigation applies the values attached to the destination content, then pushes the
 * resulting current values, tagged with source and destination page, onto a stack. Back navigation
 * reapplies the stack entry for the page being returned to. Nothing happens until Start is called,
 * and disposing its result stops the updates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Windows.ApplicationModel.Core;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Navigation;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Navigation;
using velneNex.Umbrella.Views.Behaviors;
using velneNex.Umbrella.Views.Contracts;
using System.Reactive.Linq;
using System.Reactive.Concurrency;
using System.Reactive;
using velneNex.Umbrella.Logging;

namespace velneNex.Umbrella.Views.Services
{
	public class NavigationScreenPropertiesService<TPage> : IScreenPropertiesService
    {
		private readonly INavigationController<TPage> _controller;
		private readonly IScheduler _dispatcherScheduler;

		/// <summary>
		/// Entries are pushed in navigation order, so the top belongs to the most recently shown
		/// page that had content.
		/// </summary>
		private Stack<NavigationScreenPropertyValues> _values = new Stack<NavigationScreenPropertyValues> ();

        #region Constructor

        public NavigationScreenPropertiesService(
            INavigationController<TPage> navigationController,
            IScheduler dispatcherScheduler)
        {
            this._controller = navigationController.Validation().NotNull("navigationController");
            this._dispatcherScheduler = dispatcherScheduler.Validation().NotNull("dispatcherScheduler");
        }

        #endregion

        #region Start/Stop
        public IDisposable Start()
		{
            // Concat waits for each update to finish before starting the next, so stack pushes and
            // pops never interleave. An error ends the subscription after it is logged, and no
            // further updates happen.
            return _controller
                .ObserveNavigated
                .ObserveOn(_dispatcherScheduler)
                .Select(args => Observable.FromAsync(ct => this.UpdateScreenProperties(ct, args)).SubscribeOn(_dispatcherScheduler))
                .Concat()
                .Subscribe(
                    _ => { },
                    error => this.Log().Error("Observing navigated for status bar update.", error)
                );
        }
        #endregion

        #region Utilities

        /// <summary>
        /// The Unit result only signals completion to the observable pipeline.
        /// </summary>
        private async Task<Unit> UpdateScreenProperties(CancellationToken token, NavigatedToEventArgs<TPage> args)
        {
            switch (args.NavigationMode)
            {
                case NavigationMode.New:
                case NavigationMode.Forward:
                    await this.UpdateScreenProperties(token, args.Content as FrameworkElement, args.Source, args.Page);
                    break;
                case NavigationMode.Back:
                    await this.UpdateScreenPropertiesOnBack(token, args.Source, args.Page);
                    break;
                case NavigationMode.Refresh:
                    // Refresh does not provide a way to know the previous effects, so cannot support.
                    break;
                default:
                    this.Log().Warn("Unsupported navigation mode while monitoring for status bar settings.");
                    break;
            }

            return Unit.Default;
        }

        private async Task UpdateScreenProperties(CancellationToken token, FrameworkElement element, TPage source, TPage page)
        {
            // Content that is not a FrameworkElement also arrives here as null through the as
            // cast. Nothing is applied or pushed, so a later back navigation to this page finds no
            // entry for it.
            if (element == null)
            {
                this.Log().Error("New navigation without content. Cannot update status bar.", (Exception)null);
            }
            else
            {
                // Apply the values attached to the page that was navigated to
                var values = ScreenProperties.GetAttachedValues<NavigationScreenPropertyValues>(element);
                await ScreenProperties.UpdateCurrent(token, values, this._dispatcherScheduler);

                // Store the applied values so that they can be restored on back navigation,
                // since the back navigation event comes after the page navigation has
                // already occurred
                var newValues = ScreenProperties.GetCurrentValues<NavigationScreenPropertyValues>();
                // Page is the key that back navigation compares against; Source is stored
                // alongside it.
                newValues.Source = source;
                newValues.Page = page;
                this._values.Push(newValues);
            }
        }

        private async Task UpdateScreenPropertiesOnBack(CancellationToken token, TPage source, TPage page)
        {
            // Given a stack of A, B, C with C on top, going back to B pops C, reapplies B and
            // leaves B on the stack for later back navigations. If no entry matches, the stack is
            // emptied.
            while(this._values.Count > 0)
            {
                var values = this._values.Peek();
                var storedPage = values.Page;

                if (storedPage.Equals(page))
                {
                    await ScreenProperties.UpdateCurrent(token, values, this._dispatcherScheduler);
                    break;
                }
                else
                {
                    this._values.Pop();
                }
            }

            // The stack is only empty here when no stored entry matched the page.
            if (this._values.Count <= 0)
            {
                this.Log().Error("Previous page values not found on back navigation. Status bar options won't be set.");
            }
        }
        #endregion

        private class NavigationScreenPropertyValues : ScreenPropertyValues
        {
            public TPage Page { get; set; }
            public TPage Source { get; set; }
        }
    }
}
