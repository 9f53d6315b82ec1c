// Part of the stand-in for the Windows Runtime.
namespace Windows.System.Threading
{
	public delegate void TimerElapsedHandler(ThreadPoolTimer timer);
}
