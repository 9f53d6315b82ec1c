/*
 * Finds the app bar that applies to a page by walking from the page up through its parent pages.
 */
#region -   Using Directives   -

using System.Diagnostics.CodeAnalysis;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;

using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Views.Extensions;

using Windows.UI.Xaml.Controls;

#endregion

namespace velneNex.Umbrella.Views.WinRT.Extensions
{
    public static class PageExtensions
    {
        public static AppBar FindTopAppBar(this Page page)
        {
            // Stops at the first page that has a bar set, so a nested page's own bar takes
            // precedence over its parents' bars. Returns null when no page in the chain has one.
            while (page != null)
            {
                if (page.TopAppBar != null)
                {
                    return page.TopAppBar;
                }

                page = page.FindFirstParent<Page>(false);
            }

            return null;
        }

        public static AppBar FindBottomAppBar(this Page page)
        {
            while (page != null)
            {
                if (page.BottomAppBar != null)
                {
                    return page.BottomAppBar;
                }

                // Same climb as FindTopAppBar, but it checks BottomAppBar.
                page = page.FindFirstParent<Page>(false);
            }

            return null;
        }
    }
}
