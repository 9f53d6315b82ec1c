// Part of the stand-in for the Windows Runtime.
using System;
using System.Linq;
using System.Net;

namespace Windows.Web.Http
{
	/// <summary>
	/// The app's cookies: one jar for the whole process, shared by every <see cref="Filters.HttpBaseProtocolFilter"/>,
	/// and kept on disk across runs (<see cref="CookieStore"/>), as on the platform.
	/// </summary>
	public sealed class HttpCookieManager
	{
		internal static readonly CookieContainer Jar = CookieStore.Load();

		internal HttpCookieManager()
		{
		}

		public HttpCookieCollection GetCookies(Uri uri)
		{
			if (uri == null) throw new ArgumentNullException(nameof(uri));
			lock (Jar)
			{
				return new HttpCookieCollection(Jar.GetCookies(uri).Cast<Cookie>().Where(c => !c.Expired).Select(ToCookie).ToList());
			}
		}

		public void DeleteCookie(HttpCookie cookie)
		{
			if (cookie == null) throw new ArgumentNullException(nameof(cookie));
			lock (Jar)
			{
				var stored = Find(cookie);
				if (stored == null) return;
				stored.Expired = true;
				CookieStore.Save(Jar);
			}
		}

		private static Cookie Find(HttpCookie cookie)
			=> Jar.GetAllCookies().Cast<Cookie>().FirstOrDefault(c =>
				!c.Expired
				&& string.Equals(c.Name, cookie.Name, StringComparison.Ordinal)
				&& string.Equals(c.Domain.TrimStart('.'), (cookie.Domain ?? string.Empty).TrimStart('.'), StringComparison.OrdinalIgnoreCase)
				&& string.Equals(c.Path, cookie.Path, StringComparison.Ordinal));

		private static HttpCookie ToCookie(Cookie cookie)
			=> new HttpCookie(cookie.Name, cookie.Domain, cookie.Path)
			{
				Value = cookie.Value,
				Expires = cookie.Expires == DateTime.MinValue ? (DateTimeOffset?)null : new DateTimeOffset(cookie.Expires.ToUniversalTime(), TimeSpan.Zero),
				HttpOnly = cookie.HttpOnly,
				Secure = cookie.Secure,
			};
	}
}
