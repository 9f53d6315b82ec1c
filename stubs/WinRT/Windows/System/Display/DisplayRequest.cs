// Part of the stand-in for the Windows Runtime.
namespace Windows.System.Display
{
	/// <summary>Keeps the screen on while requested (counted; the stand-in has no screen to keep on). The namespace is imported by ImageEx.</summary>
	public sealed class DisplayRequest
	{
		private int _count;

		public void RequestActive() => global::System.Threading.Interlocked.Increment(ref _count);

		public void RequestRelease() => global::System.Threading.Interlocked.Decrement(ref _count);
	}
}
