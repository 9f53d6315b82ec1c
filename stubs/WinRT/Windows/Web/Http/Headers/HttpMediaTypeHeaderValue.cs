// Part of the stand-in for the Windows Runtime.
using System;
using System.Net.Http.Headers;

namespace Windows.Web.Http.Headers
{
	/// <summary>A Content-Type value: media type, charset and other parameters.</summary>
	public sealed class HttpMediaTypeHeaderValue
	{
		private readonly MediaTypeHeaderValue _value;

		public HttpMediaTypeHeaderValue(string mediaType)
		{
			_value = new MediaTypeHeaderValue(mediaType);
		}

		private HttpMediaTypeHeaderValue(MediaTypeHeaderValue value)
		{
			_value = value;
		}

		/// <summary>
		/// The platform class also has a Parameters list, which this stub leaves out.
		/// </summary>
		public string MediaType
		{
			get => _value.MediaType;
			set => _value.MediaType = value;
		}

		public string CharSet
		{
			get => _value.CharSet;
			set => _value.CharSet = value;
		}

		public static HttpMediaTypeHeaderValue Parse(string input)
			=> new HttpMediaTypeHeaderValue(MediaTypeHeaderValue.Parse(input));

		public static bool TryParse(string input, out HttpMediaTypeHeaderValue mediaTypeHeaderValue)
		{
			mediaTypeHeaderValue = MediaTypeHeaderValue.TryParse(input, out var value) ? new HttpMediaTypeHeaderValue(value) : null;
			return mediaTypeHeaderValue != null;
		}

		public override string ToString() => _value.ToString();
	}
}
