using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Reactive.Concurrency;
using System.Reactive.Linq;

namespace velneNex.Umbrella.Extensions
{
	public static class UriExtensions
	{
		private static readonly string[] NetworkSchemes = { "http", "https", "ftp" };
		private static readonly string[] LocalResourceSchemes = { "ms-appx", "ms-appx-web", "ms-appdata", "ms-resource", "isostore", "file" };

		/// <summary>
		/// Whether the address is not on the network: a relative address or any scheme other than
		/// http, https and ftp.
		/// </summary>
		public static bool IsLocal(this Uri uri)
		{
			if (uri == null)
			{
				throw new ArgumentNullException("uri");
			}

			return !uri.IsAbsoluteUri || Array.IndexOf(NetworkSchemes, uri.Scheme.ToLowerInvariant()) < 0;
		}

		/// <summary>
		/// Whether the address is a resource of the application or of the device (a relative
		/// address, ms-appx:, ms-appdata:, ms-resource:, isostore: or file:), which the platform
		/// loads itself.
		/// </summary>
		public static bool IsLocalResource(this Uri uri)
		{
			if (uri == null)
			{
				throw new ArgumentNullException("uri");
			}

			return !uri.IsAbsoluteUri || Array.IndexOf(LocalResourceSchemes, uri.Scheme.ToLowerInvariant()) >= 0;
		}

		/// <summary>
		/// The parameters of the query string ("?a=1&amp;b=2"), with their values as written
		/// (still escaped). Works on relative addresses too; a parameter without '=' has an empty
		/// value, and a parameter given twice keeps its last value.
		/// </summary>
		public static IDictionary<string, string> GetParameters(this Uri uri)
		{
			if (uri == null)
			{
				throw new ArgumentNullException("uri");
			}

			var parameters = new Dictionary<string, string>(StringComparer.Ordinal);
			var text = uri.OriginalString;
			var queryStart = text.IndexOf('?');
			if (queryStart < 0)
			{
				return parameters;
			}

			var query = text.Substring(queryStart + 1);
			var fragmentStart = query.IndexOf('#');
			if (fragmentStart >= 0)
			{
				query = query.Substring(0, fragmentStart);
			}

			foreach (var pair in query.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
			{
				var separator = pair.IndexOf('=');
				if (separator < 0)
				{
					parameters[pair] = string.Empty;
				}
				else
				{
					parameters[pair.Substring(0, separator)] = pair.Substring(separator + 1);
				}
			}

			return parameters;
		}

		/// <summary>
		/// Downloads the resource on <paramref name="scheduler"/> with a request made by
		/// <paramref name="requestProvider"/>; gives the whole content as a stream positioned at
		/// its start, which the subscriber disposes. Disposing the subscription aborts the request.
		/// </summary>
		public static IObservable<Stream> GetStream(this Uri uri, IWebRequestCreate requestProvider, IScheduler scheduler)
		{
			if (uri == null)
			{
				throw new ArgumentNullException("uri");
			}

			if (requestProvider == null)
			{
				throw new ArgumentNullException("requestProvider");
			}

			return Observable.FromAsync(async ct =>
			{
				var request = requestProvider.Create(uri);
				using (ct.Register(request.Abort))
				using (var response = await request.GetResponseAsync())
				using (var responseStream = response.GetResponseStream())
				{
					var content = new MemoryStream();
					await responseStream.CopyToAsync(content, 81920, ct);
					content.Position = 0;
					return (Stream)content;
				}
			}, scheduler ?? Scheduler.Default);
		}
	}
}
