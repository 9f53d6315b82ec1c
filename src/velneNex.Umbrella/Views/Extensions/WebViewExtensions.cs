/*
 * Lets script calls on a WebView be awaited with cancellation by converting the WinRT async
 * operation to a Task bound to the given token.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;

using velneNex.Umbrella;
using Windows.Foundation;
using Windows.UI.Xaml.Controls;

namespace velneNex.Umbrella.Views.Extensions
{
    public static class WebViewExtensions
    {
        #region Public static Task<string> InvokeScriptAsync(this WebView webView, CancellationToken ct, string script, string[] arguments) method

        public static async Task<string> InvokeScriptAsync(this WebView webView, System.Threading.CancellationToken ct, string script, string[] arguments)
        {
            // Cancelling the token makes the awaited task end as canceled.
            return await webView.InvokeScriptAsync(script, arguments).AsTask(ct );
        }

        #endregion

    }
}
