// Part of the stand-in for the Windows Runtime.
namespace Windows.Web.Http
{
	/// <summary>How far an HTTP request has come.</summary>
	public struct HttpProgress
	{
		public ulong BytesReceived;
		public ulong? TotalBytesToReceive;
	}
}
