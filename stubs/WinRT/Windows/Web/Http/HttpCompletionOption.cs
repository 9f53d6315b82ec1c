// Part of the stand-in for the Windows Runtime.
namespace Windows.Web.Http
{
	public enum HttpCompletionOption
	{
		/// <summary>The operation completes once the whole response body has been read.</summary>
		ResponseContentRead = 0,

		/// <summary>The operation completes once the headers have been read; the body is read from the content.</summary>
		ResponseHeadersRead = 1,
	}
}
