// Part of the stand-in for the Windows Runtime.
namespace Windows.Storage.Streams
{
	/// <summary>A block of bytes: how many it can hold and how many are in use.</summary>
	public interface IBuffer
	{
		uint Capacity { get; }
		uint Length { get; set; }
	}
}
