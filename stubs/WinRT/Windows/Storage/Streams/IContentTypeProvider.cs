// Part of the stand-in for the Windows Runtime.
namespace Windows.Storage.Streams
{
	public interface IContentTypeProvider
	{
		string ContentType { get; }
	}
}
