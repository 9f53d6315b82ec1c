// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.Web.Http
{
	/// <summary>An HTTP method; methods with the same name are equal.</summary>
	public sealed class HttpMethod : IEquatable<HttpMethod>
	{
		public HttpMethod(string method)
		{
			if (string.IsNullOrWhiteSpace(method)) throw new ArgumentException("The method cannot be empty.", nameof(method));
			Method = method;
		}

		public static HttpMethod Get { get; } = new HttpMethod("GET");
		public static HttpMethod Post { get; } = new HttpMethod("POST");
		public static HttpMethod Put { get; } = new HttpMethod("PUT");
		public static HttpMethod Delete { get; } = new HttpMethod("DELETE");
		/// <summary>
		/// Unlike the Windows Runtime class, which also offers Options and Patch, this stub gives
		/// only these five.
		/// </summary>
		public static HttpMethod Head { get; } = new HttpMethod("HEAD");

		public string Method { get; }

		public bool Equals(HttpMethod other) => other is object && string.Equals(Method, other.Method, StringComparison.OrdinalIgnoreCase);
		public override bool Equals(object obj) => Equals(obj as HttpMethod);
		public override int GetHashCode() => StringComparer.OrdinalIgnoreCase.GetHashCode(Method);
		public static bool operator ==(HttpMethod a, HttpMethod b) => a is null ? b is null : a.Equals(b);
		public static bool operator !=(HttpMethod a, HttpMethod b) => !(a == b);
		public override string ToString() => Method;
	}
}
