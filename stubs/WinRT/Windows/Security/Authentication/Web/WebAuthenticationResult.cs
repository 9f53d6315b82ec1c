// Part of the stand-in for the Windows Runtime.
namespace Windows.Security.Authentication.Web
{
	/// <summary>How a web sign-in ended: the status, the final URI or data, and the HTTP error if any.</summary>
	public sealed class WebAuthenticationResult
	{
		internal WebAuthenticationResult(WebAuthenticationStatus responseStatus, string responseData, uint responseErrorDetail)
		{
			ResponseStatus = responseStatus;
			ResponseData = responseData;
			ResponseErrorDetail = responseErrorDetail;
		}

		public WebAuthenticationStatus ResponseStatus { get; }
		public string ResponseData { get; }
		public uint ResponseErrorDetail { get; }
	}
}
