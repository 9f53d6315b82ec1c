/*
 * Navigates a browser to a string or Uri by wrapping the cancellable navigation call in an async
 * value, using the default view size and position.
 */
using System;

namespace velneNex.Umbrella.Utilities.Tasks.Browser
{
    public static class IBrowserExtensions
    {
        public static IAsyncValue<bool> NavigateToAsync(this IBrowser browser, string url)
        {
            // RelativeOrAbsolute lets relative strings through instead of throwing.
            return browser.NavigateToAsync(new Uri(url, UriKind.RelativeOrAbsolute));
        }

        public static IAsyncValue<bool> NavigateToAsync(this IBrowser browser, Uri uri)
        {
            return AsyncValue.FromTask(async ct => await browser.NavigateToAsync(ct, uri, DesiredViewSize.Default, DesiredViewPosition.Default));
        }
    }
}
