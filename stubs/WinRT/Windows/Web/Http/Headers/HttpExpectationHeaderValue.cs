// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.Web.Http.Headers
{
	/// <summary>An Expect value, e.g. "100-continue" or "name=value".</summary>
	public sealed class HttpExpectationHeaderValue
	{
		public HttpExpectationHeaderValue(string name, string value)
		{
			if (string.IsNullOrWhiteSpace(name)) throw new ArgumentException("The name cannot be empty.", nameof(name));
			Name = name;
			Value = value;
		}

		/// <summary>
		/// The platform class also has a Parameters list. Here, any parameters after '=' stay in
		/// the Value text.
		/// </summary>
		public string Name { get; }
		public string Value { get; set; }

		public static HttpExpectationHeaderValue Parse(string input)
			=> TryParse(input, out var value) ? value : throw new FormatException("Not an expectation: " + input);

		public static bool TryParse(string input, out HttpExpectationHeaderValue expectationHeaderValue)
		{
			expectationHeaderValue = null;
			if (string.IsNullOrWhiteSpace(input) || input.IndexOfAny(new[] { '\r', '\n', ',' }) >= 0) return false;
			var equals = input.IndexOf('=');
			var name = (equals < 0 ? input : input.Substring(0, equals)).Trim();
			if (name.Length == 0 || name.IndexOf(' ') >= 0) return false;
			expectationHeaderValue = new HttpExpectationHeaderValue(name, equals < 0 ? null : input.Substring(equals + 1).Trim());
			return true;
		}

		public override string ToString() => Value == null ? Name : Name + "=" + Value;
	}
}
