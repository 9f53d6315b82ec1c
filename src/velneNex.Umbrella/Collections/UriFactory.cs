using System;
using System.Collections.Generic;
using System.Linq;

namespace velneNex.Umbrella.Collections
{
	/// <summary>
	/// Builds URIs and URL-encoded parameter strings.
	/// </summary>
	public static class UriFactory
	{
		/// <summary>
		/// Returns the URI with the parameters appended to its query, in the given order.
		/// </summary>
		/// <param name="encoder">Encodes names and values; <see cref="Uri.EscapeDataString"/> when null.</param>
		public static Uri Create(Uri uri, IEnumerable<KeyValuePair<string, string>> parameters, Func<string, string> encoder)
		{
			var query = CreateUrlEncodedParameters(parameters, encoder);
			if (query.Length == 0)
			{
				return uri;
			}

			var text = uri.OriginalString;
			var fragmentIndex = text.IndexOf('#');
			var fragment = fragmentIndex >= 0 ? text.Substring(fragmentIndex) : string.Empty;
			var head = fragmentIndex >= 0 ? text.Substring(0, fragmentIndex) : text;

			var separator = head.Contains("?")
				? (head.EndsWith("?", StringComparison.Ordinal) || head.EndsWith("&", StringComparison.Ordinal) ? string.Empty : "&")
				: "?";

			return new Uri(head + separator + query + fragment, uri.IsAbsoluteUri ? UriKind.Absolute : UriKind.Relative);
		}

		/// <summary>
		/// Returns the parameters as name=value pairs joined by '&amp;', encoded with the encoder.
		/// </summary>
		/// <param name="encoder">Encodes names and values; <see cref="Uri.EscapeDataString"/> when null.</param>
		public static string CreateUrlEncodedParameters(IEnumerable<KeyValuePair<string, string>> parameters, Func<string, string> encoder)
		{
			encoder = encoder ?? Uri.EscapeDataString;

			return string.Join("&", parameters.Select(p => encoder(p.Key ?? string.Empty) + "=" + encoder(p.Value ?? string.Empty)));
		}
	}
}
