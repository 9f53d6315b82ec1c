// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.UI.Core;
using Windows.UI.Xaml.Navigation;
using Windows.Web;

namespace Windows.UI.Xaml.Controls
{
	/// <summary>
	/// A web view without a renderer: navigating raises NavigationStarting (which may cancel), fetches the
	/// page, then raises LoadCompleted, or NavigationFailed with the web error. No script runs.
	/// </summary>
	public sealed class WebView : FrameworkElement
	{
		private static readonly HttpClient _http = new HttpClient();
		private int _navigation;

		public WebView()
		{
		}

		public static DependencyProperty SourceProperty { get; } = DependencyProperty.Register("Source", typeof(Uri), typeof(WebView), new PropertyMetadata(null, OnSourceChanged));

		public Uri Source { get => (Uri)GetValue(SourceProperty); set => SetValue(SourceProperty, value); }

		public string DocumentTitle { get; private set; } = string.Empty;

		public event TypedEventHandler<WebView, WebViewNavigationStartingEventArgs> NavigationStarting;

		public event TypedEventHandler<WebView, WebViewNavigationCompletedEventArgs> NavigationCompleted;

		public event LoadCompletedEventHandler LoadCompleted;

		public event WebViewNavigationFailedEventHandler NavigationFailed;

		public void Stop() => _navigation++;

		public void Refresh()
		{
			var source = Source;
			if (source != null) StartNavigation(source);
		}

		/// <summary>There is no script engine: the call fails as a missing script function does.</summary>
		public IAsyncOperation<string> InvokeScriptAsync(string scriptName, IEnumerable<string> arguments)
			=> AsyncInfo.FromException<string>(new InvalidOperationException("The web view has no script function '" + scriptName + "' (no script engine in this host)."));

		private static void OnSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			if (e.NewValue is Uri uri) ((WebView)d).StartNavigation(uri);
		}

		private void StartNavigation(Uri uri)
		{
			var id = ++_navigation;
			var starting = new WebViewNavigationStartingEventArgs(uri);
			NavigationStarting?.Invoke(this, starting);
			if (starting.Cancel) return;
			var dispatcher = Dispatcher;
			Task.Run(async () =>
			{
				var ok = false;
				var status = WebErrorStatus.Unknown;
				string title = string.Empty;
				try
				{
					if (uri.Scheme == "http" || uri.Scheme == "https")
					{
						using (var response = await _http.GetAsync(uri).ConfigureAwait(false))
						{
							ok = response.IsSuccessStatusCode;
							status = ok ? WebErrorStatus.Unknown : (WebErrorStatus)(int)response.StatusCode;
							if (ok) title = TitleOf(await response.Content.ReadAsStringAsync().ConfigureAwait(false));
						}
					}
					else if (uri.Scheme == "file")
					{
						ok = File.Exists(uri.LocalPath);
						status = ok ? WebErrorStatus.Unknown : WebErrorStatus.NotFound;
						if (ok) title = TitleOf(File.ReadAllText(uri.LocalPath));
					}
					else
					{
						// Any other scheme fails here with NotFound. That includes ms-appx-web,
						// which the Windows Runtime web view loads from the app package.
						ok = uri.Scheme == "about";
						status = ok ? WebErrorStatus.Unknown : WebErrorStatus.NotFound;
					}
				}
				catch (HttpRequestException)
				{
					status = WebErrorStatus.CannotConnect;
				}
				catch (Exception)
				{
					status = WebErrorStatus.Unknown;
				}
				dispatcher.Post(CoreDispatcherPriority.Normal, () =>
				{
					if (ok) DocumentTitle = title;
					Completed(id, uri, ok, status);
				});
			});
		}

		private void Completed(int id, Uri uri, bool ok, WebErrorStatus status)
		{
			if (id != _navigation) return;
			if (ok) LoadCompleted?.Invoke(this, new NavigationEventArgs(null, null, null, NavigationMode.New) { Uri = uri });
			else NavigationFailed?.Invoke(this, new WebViewNavigationFailedEventArgs(uri, status));
			NavigationCompleted?.Invoke(this, new WebViewNavigationCompletedEventArgs(uri, ok, status));
		}

		private static string TitleOf(string html)
		{
			if (string.IsNullOrEmpty(html)) return string.Empty;
			var start = html.IndexOf("<title>", StringComparison.OrdinalIgnoreCase);
			if (start < 0) return string.Empty;
			start += 7;
			var end = html.IndexOf("</title>", start, StringComparison.OrdinalIgnoreCase);
			return end < 0 ? string.Empty : html.Substring(start, end - start).Trim();
		}
	}
}
