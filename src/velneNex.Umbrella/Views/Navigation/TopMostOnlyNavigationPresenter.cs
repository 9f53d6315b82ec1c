using System;
using System.Linq;
using velneNex.Umbrella.Presentation;
using velneNex.Umbrella.Presentation.Navigation;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Navigation;

namespace velneNex.Umbrella.Views.Navigation
{
    /// <summary>
    /// Shows only the last page of the navigation stack, swapping it into the root content on the
    /// dispatcher.
    /// </summary>
    public class TopMostOnlyNavigationPresenter : INavigationPresenter
    {
        //WeakReference is used because some platform request to have the whole stack cleared when a dialog
        //is opened. Basicaly this presenter is only aware of the last page since it remplaces the content
        //it need some globale copy of the stack.
        WeakReference _currentPage = new WeakReference(null);
        private readonly Action<FrameworkElement> _contentSetter;
        private readonly IScheduler _scheduler;

        public TopMostOnlyNavigationPresenter(Panel rootPanel) : this(rootPanel, control =>
        {
            // Removes only the first child before adding the new page, so the root panel is
            // expected to hold just the current page.
            if (rootPanel.Children.Count >= 1)
                rootPanel.Children.RemoveAt(0);

            rootPanel.Children.Add(control);
        })
        {
        }

        public TopMostOnlyNavigationPresenter(FrameworkElement layoutRoot, Action<FrameworkElement> contentSetter)
        {
            if (layoutRoot == null)
            {
                throw new ArgumentNullException("layoutRoot", "layoutRoot is required to ensure that DataContext inheritance is broken for the NavigationController's context.");
            }

            layoutRoot.DataContext = null; // Ensures that breaks any DataContext inheritance from the container of the context root.
            _contentSetter = contentSetter;
            // Page swaps run on the root's UI dispatcher.
            _scheduler = new CoreDispatcherScheduler(layoutRoot.Dispatcher);
        }

        public IAsyncValue<Unit> StackPage(FrameworkElement page, Func<FrameworkElement[]> getWholeStack)
        {
            // We defer update to the current page to be aligned with RemovePage.
            return AsyncValue.DeferredStart(() => SetPage(getWholeStack().Last()), _scheduler);
        }

        public IAsyncValue<Unit> RemovePage(FrameworkElement page, Func<FrameworkElement[]> getWholeStack)
        {
            // Like StackPage, this shows whatever page is now last in the whole stack, not the
            // page passed in.
            return AsyncValue.DeferredStart(() => SetPage(getWholeStack().Last()), _scheduler);
        }

        // Bellow code manage the content of a control (cf. ContentSetter)
        private void SetPage(FrameworkElement page)
        {
            // Skips the content swap when the top page is unchanged, e.g. after removing a page
            // that was not on top.
            if (_currentPage.Target == page)
            {
                return;
            }

            _currentPage = new WeakReference(page);
            _contentSetter(page);
        }
    }
}
