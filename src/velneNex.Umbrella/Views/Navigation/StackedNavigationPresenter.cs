using System;
using System.Linq;
using velneNex.Umbrella.Presentation.Navigation;
using System.Reactive;
using System.Reactive.Concurrency;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace velneNex.Umbrella.Views.Navigation
{
    /// <summary>
    /// Keeps every page of the navigation stack in the root panel, in stack order, and shows only
    /// the last one: the pages below it stay in the tree, collapsed, so going back shows them as
    /// they were left.
    /// </summary>
    public class StackedNavigationPresenter : INavigationPresenter
    {
        private readonly Panel _rootPanel;
        private readonly IScheduler _scheduler;

        public StackedNavigationPresenter(Panel rootPanel)
        {
            if (rootPanel == null)
            {
                throw new ArgumentNullException("rootPanel", "rootPanel is required to ensure that DataContext inheritance is broken for the NavigationController's context.");
            }

            rootPanel.DataContext = null; // Ensures that breaks any DataContext inheritance from the container of the context root.
            _rootPanel = rootPanel;
            // Page changes run on the root's UI dispatcher.
            _scheduler = new CoreDispatcherScheduler(rootPanel.Dispatcher);
        }

        public IAsyncValue<Unit> StackPage(FrameworkElement page, Func<FrameworkElement[]> getWholeStack)
        {
            return AsyncValue.DeferredStart(() => SetStack(getWholeStack()), _scheduler);
        }

        public IAsyncValue<Unit> RemovePage(FrameworkElement page, Func<FrameworkElement[]> getWholeStack)
        {
            return AsyncValue.DeferredStart(() => SetStack(getWholeStack()), _scheduler);
        }

        /// <summary>
        /// Drops every page, so that the presenter keeps none of them alive.
        /// </summary>
        public void Clear()
        {
            _rootPanel.Children.Clear();
        }

        private void SetStack(FrameworkElement[] stack)
        {
            stack = stack ?? new FrameworkElement[0];

            // Pages that left the stack leave the panel.
            foreach (var removed in _rootPanel.Children.OfType<FrameworkElement>().Except(stack).ToArray())
            {
                _rootPanel.Children.Remove(removed);
            }

            // The panel follows the order of the stack, the top page last.
            for (var i = 0; i < stack.Length; i++)
            {
                var page = stack[i];
                var index = _rootPanel.Children.IndexOf(page);
                if (index != i)
                {
                    if (index >= 0)
                    {
                        _rootPanel.Children.RemoveAt(index);
                    }
                    _rootPanel.Children.Insert(i, page);
                }

                page.Visibility = i == stack.Length - 1 ? Visibility.Visible : Visibility.Collapsed;
            }
        }
    }
}
