// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.Web.Http
{
	/// <summary>A cookie: name, domain, path, value and flags.</summary>
	public sealed class HttpCookie
	{
		public HttpCookie(string name, string domain, string path)
		{
			if (string.IsNullOrEmpty(name)) throw new ArgumentException("The name cannot be empty.", nameof(name));
			Name = name;
			Domain = domain;
			Path = string.IsNullOrEmpty(path) ? "/" : path;
		}

		public string Name { get; }
		public string Domain { get; }
		public string Path { get; }
		public string Value { get; set; }
		public DateTimeOffset? Expires { get; set; }
		public bool HttpOnly { get; set; }
		public bool Secure { get; set; }

		public override string ToString() => Name + "=" + Value;
	}
}
