// Part of the stand-in for the Windows Runtime.
using System.Collections;
using System.Collections.Generic;

namespace Windows.Web.Http
{
	/// <summary>Cookies found for a URI.</summary>
	public sealed class HttpCookieCollection : IReadOnlyList<HttpCookie>
	{
		private readonly List<HttpCookie> _cookies;

		internal HttpCookieCollection(List<HttpCookie> cookies)
		{
			_cookies = cookies;
		}

		public HttpCookie this[int index] => _cookies[index];
		public int Count => _cookies.Count;
		public IEnumerator<HttpCookie> GetEnumerator() => _cookies.GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}
}
