/*
 * Keeps screen-wide properties and, optionally, page app bars in step with the activities
 * currently visible. Start watches the controller's activity stack and, for each stack, combines
 * the latest content of every globally visible activity's view into one list. Non-empty lists are
 * reversed, so the element that came last is handled as the top one. Each list then drives two
 * async updates on the dispatcher scheduler: one reapplies attached screen property values, and
 * one hides or restores app bars. The two dictionaries carry removed app bars from one update to
 * the next.
 */
#region -   Using Directives   -

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Activities.ViewActivities;
using velneNex.Umbrella.Views.Behaviors;
using velneNex.Umbrella.Views.Contracts;
using velneNex.Umbrella.Views.Extensions;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

#endregion

namespace velneNex.Umbrella.Views.Services
{
    public class ActivityScreenPropertiesService : IScreenPropertiesService
    {
        private readonly IViewActivitiesController _controller;
        private readonly IScheduler _dispatcherScheduler;
        private readonly bool _preventMultipleAppBars;

        /// <summary>
        /// Holds top app bars taken off covered pages so they can be put back later; each entry
        /// keeps its page referenced until restored or cleared.
        /// </summary>
        private readonly Dictionary<Page, Windows.UI.Xaml.Controls.AppBar> _pagesWithRemovedTopBars = new Dictionary<Page, Windows.UI.Xaml.Controls.AppBar>();
        private readonly Dictionary<Page, Windows.UI.Xaml.Controls.AppBar> _pagesWithRemovedBottomBars = new Dictionary<Page, Windows.UI.Xaml.Controls.AppBar>();

        public ActivityScreenPropertiesService(IViewActivitiesController activitiesController, IScheduler dispatcherScheduler, bool preventMultipleAppBars = false)
        {
            _controller = activitiesController.NotNull("activitiesController");
            _dispatcherScheduler = dispatcherScheduler.NotNull("dispatcherScheduler");
            _preventMultipleAppBars = preventMultipleAppBars;
        }

        public IDisposable Start()
        {
            // An empty or null list of contents is dropped, so neither update runs when no visible
            // view has content.
            var refreshProperties = _controller.GetAndObserveStack()
                                               .SelectManyDisposePrevious(stack => stack.GlobalVisibles.Select(active => active.GetAndObserveView().Trim().Select(view => view.Content))
                                                                                        .CombineLatest())
                                               .Where(elements => elements?.Count > 0)
                                               .Select(elements => elements.Reverse().ToArray())
                                               .SelectManyDisposePrevious(elements => Observable.Merge(_dispatcherScheduler, Observable.FromAsync(ct => UpdateScreenProperties(ct, elements)), Observable.FromAsync(ct => UpdatePageAppBars(ct, elements))));

            // The result of each update is ignored; only errors are logged. Disposing the returned
            // subscription stops all further updates.
            return refreshProperties.Subscribe(_ => {}, error => this.Log().Error("Observing visible views for screen property updates.", error));
        }

        private async Task UpdateScreenProperties(CancellationToken ct, IList<FrameworkElement> activeElements)
        {
            // Attached values are read on the dispatcher because they come from UI elements, and
            // only then handed to UpdateCurrent.
            var attachedValues = await _dispatcherScheduler.Run(ct2 => Task.FromResult(ScreenProperties.GetAttachedValues<ScreenPropertyValues>(activeElements)), ct);
            await ScreenProperties.UpdateCurrent(ct, attachedValues, _dispatcherScheduler);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Validated by control flow.")]
        private async Task UpdatePageAppBars(CancellationToken ct, IList<FrameworkElement> activeElements)
        {
            // With the flag off, app bars are left untouched and both dictionaries stay empty.
            if (_preventMultipleAppBars)
            {
                var pages = activeElements.OfType<Page>().ToArray();

                HandleAppBarsVisibility(pages, _pagesWithRemovedTopBars, page => page.TopAppBar, (page, appBar) => page.TopAppBar = appBar);
                HandleAppBarsVisibility(pages, _pagesWithRemovedBottomBars, page => page.BottomAppBar, (page, appBar) => page.BottomAppBar = appBar);
            }
        }

        /// <summary>
        /// Works for either bar through the selector and setter, so top and bottom bars each keep
        /// their own dictionary.
        /// </summary>
        private void HandleAppBarsVisibility(Page[] pages, IDictionary<Page, Windows.UI.Xaml.Controls.AppBar> pagesWithRemovedBars, Func<Page, Windows.UI.Xaml.Controls.AppBar> appBarSelector, Action<Page, Windows.UI.Xaml.Controls.AppBar> appBarSetter)
        {
            // Only the first page is treated as the top page; elements that are not pages were
            // filtered out before this call.
            var firstActivePage = pages?.FirstOrDefault();

            if (firstActivePage != null)
            {
                var appBarOnTop = appBarSelector(firstActivePage);

                // There is no app bar on the top page (non-overlay activities can have modal activities over them and this is the case).
                if (appBarOnTop == null)
                {
                    Windows.UI.Xaml.Controls.AppBar removedBar;

                    // Except that an app bar was removed earlier from the top page.
                    if (pagesWithRemovedBars.TryGetValue(firstActivePage, out removedBar))
                    {
                        // Put it back.
                        pagesWithRemovedBars.Remove(firstActivePage);
                        // Only the top page's own bar is restored here; bars stored for pages
                        // below stay in the dictionary until those pages reach the top or the page
                        // list is empty.
                        appBarSetter(firstActivePage, removedBar);
                    }
                    else
                    {
                        // Remove all the other app bars from pages under the current one.
                        foreach (var page in pages.Skip(1))
                        {
                            var appBar = appBarSelector(page);

                            if (appBar != null)
                            {
                                pagesWithRemovedBars[page] = appBar;
                                appBarSetter(page, null);
                            }
                        }
                    }
                }
            }
            else
            {
                // With no pages, stored bars are forgotten, not put back onto their pages.
                pagesWithRemovedBars.Clear();
            }
        }
    }
}
