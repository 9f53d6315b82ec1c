// Part of the stand-in for the Windows Runtime.
using System.Net.Http.Headers;

namespace Windows.Web.Http.Headers
{
	/// <summary>An Accept value: media type with an optional quality.</summary>
	public sealed class HttpMediaTypeWithQualityHeaderValue
	{
		private readonly MediaTypeWithQualityHeaderValue _value;

		/// <summary>
		/// The platform class also has public constructors and a Quality property; here only
		/// parsing makes one.
		/// </summary>
		private HttpMediaTypeWithQualityHeaderValue(MediaTypeWithQualityHeaderValue value)
		{
			_value = value;
		}

		public string MediaType
		{
			get => _value.MediaType;
			set => _value.MediaType = value;
		}

		public static HttpMediaTypeWithQualityHeaderValue Parse(string input)
			=> new HttpMediaTypeWithQualityHeaderValue(MediaTypeWithQualityHeaderValue.Parse(input));

		public static bool TryParse(string input, out HttpMediaTypeWithQualityHeaderValue mediaTypeWithQualityHeaderValue)
		{
			mediaTypeWithQualityHeaderValue = MediaTypeWithQualityHeaderValue.TryParse(input, out var value)
				? new HttpMediaTypeWithQualityHeaderValue(value)
				: null;
			return mediaTypeWithQualityHeaderValue != null;
		}

		public override string ToString() => _value.ToString();
	}
}
