// Part of the stand-in for the Windows Runtime.
namespace Windows.Web.Http
{
	public enum HttpCompletionOption
	{
		/// <summary>The operation completes once the whole response body has been read.</summary>
		ResponseContentRead = 0,
	}
}
