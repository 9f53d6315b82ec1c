// Part of the stand-in for the Windows Runtime.
namespace Windows.Web.Http
{
	/// <summary>A content of the stand-in, which hands its body over to System.Net.Http.</summary>
	internal interface IHttpContentSource
	{
		HttpContentBody Body { get; }
	}
}
